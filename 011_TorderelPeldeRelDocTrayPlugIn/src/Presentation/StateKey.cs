/*
 * Keys for values kept in shared state. Every value is
 * PeldeRel.Dokumentekorb.Presentation.StateKey. followed by exactly the constant's name, so the
 * name can be read off the value, and two constants with different names cannot share a value.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class StateKey
    {
        #region Constants

        /// <summary>
        /// There are three presentation keys, one each for the index, company and association
        /// forms.
        /// </summary>
        public const string IndexMaskPresentation =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation";

        public const string CompanyMaskPresentation =
           "PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation";

        public const string AssociationMaskPresentation =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation";

        public const string ValidationResults =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults";

        public const string ShowClientDataDifference =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference";

        /// <summary>
        /// The missing-mapping flag and the document type name for that case are kept under two
        /// separate keys.
        /// </summary>
        public const string ShowMissingDocTypeMapping =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping";

        public const string ShowMissingDocTypeMappingDocumentTypeName =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMappingDocumentTypeName";

        public const string VgsMessage = "PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage";

        public const string VgsAvailable =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable";

        public const string IsAutomationEnabled =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.IsAutomationEnabled";

        public const string BusinessPartnerBinding =
            "PeldeRel.Dokumentekorb.Presentation.StateKey.BusinessPartnerBinding";

        #endregion Constants
    }
}
