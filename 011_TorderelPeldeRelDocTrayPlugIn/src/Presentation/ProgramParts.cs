/*
 * Names of program parts for the document basket and for the company and association areas, kept
 * as const strings. The four document basket values carry no prefix, while all the others start
 * with ProgramPart., so code that splits or filters these names by prefix has to handle both
 * forms.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class ProgramParts
    {
        /// <summary>
        /// The value drops the Office part of the constant's name.
        /// </summary>
        public const string OfficeDocumentBasketArchiveData = "DocumentBasketArchiveData";

        public const string OfficeDocumentBasketInboundCommunication = "DocumentBasketInboundCommunication";

        public const string OfficeDocumentBasketOutboundCommunication = "DocumentBasketOutboundCommunication";

        public const string OfficeDocumentBasketPeriod = "DocumentBasketPeriod";

        /// <summary>
        /// From here on, every value is the constant's name prefixed with ProgramPart.
        /// </summary>
        public const string CompanyArchive = "ProgramPart.CompanyArchive";

        public const string CompanyAccounting = "ProgramPart.CompanyAccounting";

        public const string CompanyControlProcess = "ProgramPart.CompanyControlProcess";

        public const string CompanyHumanResources = "ProgramPart.CompanyHumanResources";

        public const string CompanyContracts = "ProgramPart.CompanyContracts";

        public const string CompanyProducts = "ProgramPart.CompanyProducts";

        public const string CompanyOrderRecords = "ProgramPart.CompanyOrderRecords";

        public const string CompanyOrderManagement = "ProgramPart.CompanyOrderManagement";

        public const string CompanyOrderProcessing = "ProgramPart.CompanyOrderProcessing";

        public const string CustomFields = "ProgramPart.CustomFields";

        public const string AssociationArchive = "ProgramPart.AssociationArchive";

        public const string AssociationMultiIndexingData = "ProgramPart.AssociationMultiIndexingData";
    }
}
