/*
 * One Office document while a use case works on it: its adapters, the use case and profile, the
 * DMS document it is filed as, and the data the use-case steps hand on to each other.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    using System.Collections.Generic;
    using AppComponents.Interfaces.OfficeIntegration;
    using AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
    using Shared.Interfaces.DomainModel;

    /// <summary>
    /// The constructor creates all three data holders, so UseCaseData, OutlookData and LawyerData
    /// are never null on a new instance; their setters are private, so outside the constructor only
    /// Clone replaces them.
    /// </summary>
    public class OiDocument
    {
        /// <summary>
        /// Set only through the ApplicationAdapter setter; while it is null the getter falls back
        /// to the document adapter's own application adapter.
        /// </summary>
        private IOfficeApplicationAdapter _applicationAdapter;

        public OiDocument(IOfficeDocumentAdapter documentAdapter, OiUseCase useCase)
        {
            DocumentAdapter = documentAdapter;
            UseCase = useCase;
            UseCaseData = new OiUseCaseData();
            OutlookData = new OiOutlookData();
            LawyerData = new OiLawyerData();
        }

        public IOfficeDocumentAdapter DocumentAdapter { get; set; }

        public IOfficeApplicationAdapter ApplicationAdapter
        {
            // An explicitly set adapter wins over the document adapter's; QueryDocument relies on
            // this, because it builds the document with no document adapter. The getter returns
            // null when neither exists.
            get { return _applicationAdapter ?? DocumentAdapter?.ApplicationAdapter; }
            set { _applicationAdapter = value; }
        }

        public OiUseCase UseCase { get; set; }

        public OiProfileBase Profile { get; set; }

        public IDmsDocument DmsDocument { get; set; }

        public OiUseCaseData UseCaseData { get; private set; }

        public OiOutlookData OutlookData { get; private set; }

        public OiLawyerData LawyerData { get; private set; }

        public OiDocument Clone()
        {
            // MemberwiseClone copies the adapters, use case, profile and DMS document by
            // reference, so clone and original share them; only the three data holders are
            // replaced below.
            var clone = (OiDocument)MemberwiseClone();
            // UseCaseData is itself copied member by member: its strings and flags become
            // independent, but the leaf documents and the property and link collections stay
            // shared.
            clone.UseCaseData = (OiUseCaseData)UseCaseData.Clone();
            // New lists keep a file name added to the clone's SavedFullNames out of the
            // original's, while the attachment adapters inside stay shared. Both source lists must
            // be non-null, because the List constructor throws on a null source.
            clone.OutlookData = new OiOutlookData
            {
                Attachments = new List<IOfficeAttachmentAdapter>(OutlookData.Attachments),
                SavedFullNames = new List<string>(OutlookData.SavedFullNames)
            };
            clone.LawyerData = new OiLawyerData { IsLawyerContext = LawyerData.IsLawyerContext, OriginalDocumentName = LawyerData.OriginalDocumentName };
            return clone;
        }
    }

    public class OiUseCaseData
    {
        public string OriginalDocumentFullName { get; set; }

        public string SaveAsFullName { get; set; }

        public bool NativeSaved { get; set; }

        public string CurrentDdcName { get; set; }

        public IDmsDocument LeafDocument { get; set; }

        public IDmsDocument LeafParentDocument { get; set; }

        public bool DmsDocumentPropertiesProvided { get; set; }

        public IReadOnlyDictionary<string, OiDocumentProperty> OiDocumentProperties { get; set; }

        public IReadOnlyList<IOfficeDocumentLinkAdapter> OiDocumentLegacyLinks { get; set; }

        /// <summary>
        /// Returns object, so callers cast it, as OiDocument.Clone does.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class OiOutlookData
    {
        public OiOutlookData()
        {
            Attachments = new List<IOfficeAttachmentAdapter>();
            SavedFullNames = new List<string>();
        }

        public IReadOnlyList<IOfficeAttachmentAdapter> Attachments { get; set; }

        /// <summary>
        /// Unlike the read-only Attachments this list can be changed in place; ArchiveDocument
        /// appends the saved file of each bulk item to it.
        /// </summary>
        public IList<string> SavedFullNames { get; set; }
    }

    public class OiLawyerData
    {
        public bool IsLawyerContext { get; set; }

        public string OriginalDocumentName { get; set; }
    }
}
