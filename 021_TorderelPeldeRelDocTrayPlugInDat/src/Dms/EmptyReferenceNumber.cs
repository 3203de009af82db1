/*
 * Implements IAktenzeichen and IIdentifier as a blank record: every property, including the
 * default register, folder, area and person fields, returns an empty string. Any code that copies
 * defaults from this object therefore receives only empty strings and nothing is preset. The ID
 * setter exists only to satisfy IIdentifier and stores nothing, so the instance stays blank
 * whatever callers assign.
 */
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.ServiceModel;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Sdd.UI.ClientInterfaces;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Has no fields, so every instance is interchangeable and reading any member has no side
    /// effect.
    /// </summary>
    internal class EmptyReferenceNumber : IAktenzeichen, IIdentifier
    {
        /// <summary>
        /// This is a null reference number.
        /// </summary>
        #region IAktenzeichen Member

        public string ID
        {
            get
            {
                return string.Empty;
            }
            // Assignment is accepted and ignored, so the getter above keeps returning an empty
            // string.
            set
            {
            }
        }
        
        /// <summary>
        /// Bereich
        /// </summary>
        public string Area
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Areanummer
        /// </summary>
        public string AreaNumber
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Aktenzeichen
        /// Das Aktenzeichen
        /// </summary>
        public string ReferenceNumber
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// ZusatzInfo
        /// </summary>
        public string AdditionalInformation
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Beschreibung
        /// Die Beschreibung des Eintrags
        /// </summary>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Das Jahr
        /// </summary>
        public string Year
        {
            get
            {
                // Year is a string, so the blank value is an empty string rather than zero or some
                // sentinel year.
                return string.Empty;
            }
        }

        /// <summary>
        /// Sachbearbeiter
        /// Der Sachbearbeiter des Aktenzeichens 
        /// </summary>
        public string Responsible
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// StandardReg
        /// Default Sachposten aus dem Aktenzeichen
        /// </summary>
        public string DefaultRegister
        {
            // DefaultRegister, DefaultOrdner and DefaultBereich all return empty strings, so this
            // record offers no default register, folder or area.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// StandardOrd
        /// Default Akte aus dem Aktenzeichen
        /// </summary>
        public string DefaultOrdner
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// StandardBer
        /// Default Ablage aus dem Aktenzeichen
        /// </summary>
        public string DefaultBereich
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// StandardPerson unique ID
        /// </summary>
        public string DefaultPersonId
        {
            // DefaultPersonId, DefaultPersonNumber and DefaultPersonShortname are all empty as
            // well, leaving no default person to take over.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// StandardPerson number
        /// </summary>
        public string DefaultPersonNumber
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// StandardPerson kurzname
        /// </summary>
        public string DefaultPersonShortname
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// LetztKz. Erledigt-kz (status_aw)
        /// </summary>
        public string CompletedKz
        {
            // CompletedKz is empty too, so the placeholder carries no completion marker of either
            // kind.
            get { return string.Empty; }
        }
        #endregion IAktenzeichen Member
    }
}
