/*
 * Implements the lookup interfaces used by the data layer with objects that carry no data: every
 * member answers with string.Empty and no class keeps fields, so all instances of one class behave
 * the same and can be created freely with new. Several classes also implement IDmsBaseField next
 * to their own interface. Being internal, the classes are met outside this assembly only through
 * their interfaces.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    using System;
    using Torderel.Sdd.BusinessCore.Interfaces.DataObjects;

    /// <summary>
    /// Answers IDocumentStatus with empty Description and ID; EmptyBelegStatus and
    /// EmptyBusinessPartnerType repeat this shape for their own interfaces.
    /// </summary>
    internal class EmptyDocumentStatus : IDocumentStatus
    {
        public string Description
        {
            get
            {
                // string.Empty rather than null, so callers can format or compare the text without
                // a null check; every getter in this file keeps that rule.
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Same members as EmptyDocumentStatus but for IBelegStatus, so the two differ only by type.
    /// </summary>
    internal class EmptyBelegStatus : IBelegStatus
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Unlike the other status classes, IVertragStatus is met with Description alone; no ID member
    /// is declared.
    /// </summary>
    internal class EmptyVertragStatus : IVertragStatus
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Besides Description and ID, IBereich needs Description_Dms, which is empty as well.
    /// </summary>
    internal class EmptyBereich : IBereich
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Description_Dms
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// The link members Link_Description and Link_ID answer with empty text like the rest.
    /// </summary>
    internal class EmptyOrdner : IOrdner
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Link_Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string Link_ID
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Bereich_Link_ID and Ordner_Link_ID are empty, so comparing them with EmptyBereich.ID or
    /// EmptyOrdner.ID gives equality, since all are string.Empty.
    /// </summary>
    internal class EmptyRegister : IRegister
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Bereich_Link_ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Ordner_Link_ID
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// IAuftrag adds Mandant, Responsibility and DisplayName; a caller showing DisplayName gets
    /// blank text.
    /// </summary>
    internal class EmptyAuftrag : IAuftrag
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Mandant
        {
            get
            {
                return string.Empty;
            }
        }

        public string Responsibility
        {
            get
            {
                return string.Empty;
            }
        }

        public string DisplayName
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Number and Responsibility are empty strings like Description and ID.
    /// </summary>
    internal class EmptyMandant : IMandant
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string Responsibility
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Serves IBusinessPartner and IDmsBaseField; next to Number and MandantNr it answers
    /// VariantNumber with empty text, and it is the only class here with a writable member.
    /// </summary>
    internal class EmptyBusinessPartner : IBusinessPartner, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string MandantNr
        {
            get
            {
                return string.Empty;
            }
        }

        public string VariantNumber
        {
            get
            {
                return string.Empty;
            }
        }

        public string Satzart
        {
            get
            {
                return string.Empty;
            }
            // The assigned value is discarded, so Satzart reads back as empty whatever was set.
            set
            {
            }
        }
    }

    /// <summary>
    /// Mirrors EmptyDocumentStatus for IBusinessPartnerType: Description and ID only.
    /// </summary>
    internal class EmptyBusinessPartnerType : IBusinessPartnerType
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Combines ISachkonto with IDmsBaseField through Description, ID, Number and MandantNr, the
    /// four members that EmptyArtikel, EmptyKost, EmptyVorgang and EmptyAuftragsakte repeat for
    /// their own interfaces.
    /// </summary>
    internal class EmptySachkonto : ISachkonto, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string MandantNr
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Same four empty members as EmptySachkonto, here for IArtikel and IDmsBaseField.
    /// </summary>
    internal class EmptyArtikel : IArtikel, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string MandantNr
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Serves IKost with the same four empty members and can also be passed wherever IDmsBaseField
    /// is expected.
    /// </summary>
    internal class EmptyKost : IKost, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string MandantNr
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Serves IVorgang together with IDmsBaseField through the same four empty members.
    /// </summary>
    internal class EmptyVorgang : IVorgang, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string MandantNr
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Has the four common members plus Guid, which is declared as string and yields empty text,
    /// not a System.Guid value.
    /// </summary>
    internal class EmptyProjekt : IProjekt, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string MandantNr
        {
            get
            {
                return string.Empty;
            }
        }

        public string Guid
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Serves IAuftragsakte and IDmsBaseField with the same four empty members as the other
    /// IDmsBaseField classes above.
    /// </summary>
    internal class EmptyAuftragsakte : IAuftragsakte, Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string MandantNr
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
