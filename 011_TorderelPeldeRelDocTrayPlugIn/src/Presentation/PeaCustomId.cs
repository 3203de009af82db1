/*
 * Custom ids for form and DMS fields in two dotted families: IndexMask.* for index form controls
 * and Dms.TopicRules.* for document type values. Topic maps to the TopicRules control text, not to
 * a field called Topic.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class PeaCustomId
    {
        #region Constants

        public const string Client = "IndexMask.Client";

        public const string Topic = "IndexMask.TopicRules";

        public const string DocumentDate = "IndexMask.DocumentDate";

        public const string YearOfAssessment = "IndexMask.YearOfAssessment";

        public const string DocumentTypeAssociatedDmsId = "Dms.TopicRules.DmsId";

        public const string BaseType = "Dms.TopicRules.IsBaseType";

        public const string DocumentType = "Dms.TopicRules.Type";

        #endregion Constants
    }
}
