/*
 * Central names of mask fields grouped by domain area, plus XML node names for field definitions
 * and the names of temporary mask fields. The mask semantic code reads and writes fields only
 * through these names, so a changed value here changes which field is accessed.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    public static class MaskConstants
    {
        public static class FieldNames
        {
            public static class Branch
            {
                /// <summary>
                /// Branch, Company, CostCentre and SubjectGroup follow the same Id/Number/Name
                /// pattern, each with a KZL_ prefix.
                /// </summary>
                public const string Id = "KZL_NL_ID"; 
                public const string Number = "KZL_NL_NR";
                public const string Name = "KZL_NL_BEZ";
            }

            public static class Client
            {
                public const string Id = "MANDANT_ID"; 
                public const string Number = "MANDANT_NR";
                public const string Name = "MANDANT_BEZ";
                public const string Group = "MANDANT_GRUPPE";
            }

            public static class Company
            {
                public const string Id = "KZL_UNT_ID"; 
                public const string Number = "KZL_UNT_NR";
                public const string Name = "KZL_UNTERNEHMEN_BEZ";
            }

            public static class CostCentre
            {
                public const string Id = "KZL_KST_ID"; 
                public const string Number = "KZL_KST_NR";
                public const string Name = "KZL_KST_BEZ";
            }

            public static class ExtendedTopic
            {
                /// <summary>
                /// InitializeTemporaryTopic builds a subject only when this field is non-empty, and
                /// its value is matched against topic record names.
                /// </summary>
                public const string Name = "BETREFF_EXT";
                /// <summary>
                /// Placed last in the new fallback rule and before the year/month pair in the old
                /// one.
                /// </summary>
                public const string Extension = "WI_BEZ";
                public const string Topic = "BETREFF";
                public const string FormatRule = "FORMATREGEL";
            }

            public static class FilingSystem
            {
                public static class Area
                {
                    public const string Id = "ARP_BEREICH_ID";
                    public const string Description = "ARP_BEREICH_BEZ";
                }

                public static class Folder
                {
                    public const string Id = "ARP_ORDNER_ID";
                    public const string Description = "ARP_ORDNER_BEZ";
                }

                public static class Register
                {
                    public const string Id = "ARP_REGISTER_ID";
                    public const string Description = "ARP_REGISTER_BEZ";
                }
            }

            public static class InboundCommunication
            {
                /// <summary>
                /// The inbound and outbound groups mirror each other, using PE_ and PA_ prefixes.
                /// </summary>
                public const string Id = "PE_DOKUART_NR"; 
                public const string Name = "PE_DOKUART_BEZ";
                public const string RecipientType = "PE_ART_BEZ";
                public const string Recipient = "PE_ABSENDER_BEZ";
                public const string Status = "PE_CHECK";
                public const string Date = "PE_DATUM";
            }

            public static class LawFile
            {
                public const string Number = "RA_AKTEN_NR";
                public const string ProjektNumber = "RA_PROJEK_NR";
                public const string Rumbrum = "RA_RUBRUM";
                public const string SbName = "RA_SB";
                public const string Partner = "RA_PARTNER";
                public const string ReferencFile = "HANDAKTE_CHECK";
                public const string RegisterNumber = "RA_REGISTER_NR";
                public const string Guid = "RA_AKTEN_GUID";
            }

            public static class Miscellaneous
            {
                public const string DocumentDate = "DOKU_DATUM";
                public const string WorkerNumber = "PERSONAL_NR";
                public const string WorkerName = "PERSONAL_NAME";
            }

            public static class Order
            {
                public const string Id = "AUFTRAG_AJ_NR"; 
                public const string Name = "AUFTRAG_BEZ";
                /// <summary>
                /// These must stay VJ and VM, because the fallback rules, the year/month regex and
                /// ClearValues use the literal texts rather than these constants.
                /// </summary>
                public const string YearOfAssessment = "VJ";
                public const string MonthOfAssessment = "VM";
            }

            public static class OutboundCommunication
            {
                public const string Id = "PA_DOKUART_NR"; 
                public const string Name = "PA_DOKUART_BEZ";
                public const string AdresseeType = "PA_ART_BEZ";
                public const string Adressee = "PA_EMPFAENGER_BEZ";
                public const string Status = "PA_CHECK";
                public const string Date = "PA_DATUM";
            }

            public static class ResponsibleEmployee
            {
                public const string Name = "ERLEDIGUNG_BEZ";
            }

            public static class SubjectGroup
            {
                public const string Id = "KZL_SG_ID"; 
                public const string Number = "KZL_SG_NR";
                public const string Name = "KZL_SACHGEBIET_BEZ";
            }
        }

        public static class SaperionXmlNodeNames
        {
            public const string DefaultPreset = "UFeldDefault";

            public const string FieldRoot = "NewFeld";

            public const string FieldName = "fName";
        }

        public static class TemporaryFieldNames
        {
            public const string ClientResponsibility = "MANDANT_VERANTW";

            public const string OrderResponsibility = "AUFTRAG_VERANTW";

            /// <summary>
            /// ClientId, OrderId and LawfileNumber are the permanent field names with a TMP_ prefix
            /// added.
            /// </summary>
            public const string ClientId = "TMP_MANDANT_ID";

            public const string OrderId = "TMP_AUFTRAG_AJ_NR";

            public const string LawfileNumber = "TMP_RA_AKTEN_NR";

            /// <summary>
            /// Receives the built subject, which is only written when this field is blank or reads
            /// TRUE/FALSE.
            /// </summary>
            public const string ExtendedTopic = "TMP_BETREFF_SAVED";
        }
    }
}
