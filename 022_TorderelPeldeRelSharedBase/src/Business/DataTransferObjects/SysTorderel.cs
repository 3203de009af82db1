namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents an application system.
    /// </summary>
    [DmsDto(typeof(ISysTorderel))]
    [DmsDataModelTableName("SYS_TORDEREL")]
    public class SysTorderel : DmsBaseDto, ISysTorderel
    {
        /// <summary>
        /// Gets or sets the pocket.
        /// </summary>
        /// <value>
        /// The pocket.
        /// </value>
        [DmsDataModelMapping("FACH")]
        public bool Pocket { get; set; }

        /// <summary>
        /// Gets or sets the master data system.
        /// </summary>
        /// <value>
        /// The master data system.
        /// </value>
        [DmsDataModelMapping("STAMMDATEN")]
        public MasterDataSystems MasterDataSystem { get; set; }

        /// <summary>
        /// Gets or sets the archive mask ddma.
        /// </summary>
        /// <value>
        /// The archive mask ddma.
        /// </value>
        [DmsDataModelMapping("DDMA_ABLAGEMASKE")]
        public string DdmaArchiveMask { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [DmsDataModelMapping("TORDEREL_VERSION")]
        public string DmsModelVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [in out bound].
        /// </summary>
        /// <value>
        /// <c>true</c> if [in out bound]; otherwise, <c>false</c>.
        /// </value>
        [DmsDataModelMapping("FUB_POSTAUS_CHECK")]
        public bool UseOutbound { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [straight in bound].
        /// </summary>
        /// <value>
        /// <c>true</c> if [straight in bound]; otherwise, <c>false</c>.
        /// </value>
        [DmsDataModelMapping("FUB_POSTEIN_CHECK")]
        public bool UseInbound { get; set; }

        /// <summary>
        /// Gets or sets the build.
        /// </summary>
        /// <value>
        /// The build.
        /// </value>
        [DmsDataModelMapping("BUILD")]
        public string Build { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [outbound readonly].
        /// </summary>
        /// <value>
        /// <c>true</c> if [outbound readonly]; otherwise, <c>false</c>.
        /// </value>
        [DmsDataModelMapping("PA_READONLY_CHECK")]
        public bool OutboundReadonly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [straight outbound].
        /// </summary>
        /// <value>
        /// <c>true</c> if [straight outbound]; otherwise, <c>false</c>.
        /// </value>
        [DmsDataModelMapping("PA_ZENTRAL_CHECK")]
        public bool OutboundCentral { get; set; }

        /// <summary>
        /// Gets or sets the default cost centre.
        /// </summary>
        /// <value>
        /// The default cost centre.
        /// </value>
        [DmsDataModelMapping("STANDARD_KST")]
        public string DefaultCostCentre { get; set; }

        /// <summary>
        /// Gets or sets the default branch.
        /// </summary>
        /// <value>
        /// The default branch.
        /// </value>
        [DmsDataModelMapping("STANDARD_NL")]
        public string DefaultBranch { get; set; }

        /// <summary>
        /// Gets or sets the default subject group.
        /// </summary>
        /// <value>
        /// The default subject group.
        /// </value>
        [DmsDataModelMapping("STANDARD_SACHGEBIET")]
        public string DefaultSubjectGroup { get; set; }

        /// <summary>
        /// Gets or sets the default company.
        /// </summary>
        /// <value>
        /// The default company.
        /// </value>
        [DmsDataModelMapping("STANDARD_UNTERNEHMEN")]
        public string DefaultCompany { get; set; }

        /// <summary>
        /// Gets or sets the ma auftrag.
        /// </summary>
        /// <value>
        /// The ma auftrag.
        /// </value>
        [DmsDataModelMapping("ORDER_MA")]
        public string EmployeeOrder { get; set; }

        /// <summary>
        /// Gets or sets the date for the akten infotransfer.
        /// </summary>
        /// <value>
        /// The date for the akten infotransfer.
        /// </value>
        [DmsDataModelMapping("PHX_UEBERNAHME_DATUM")]
        public System.DateTime? CaseFileSyncDate { get; set; }

        /// <summary>
        /// Gets or sets the scheme.
        /// </summary>
        /// <value>
        /// The scheme.
        /// </value>
        [DmsDataModelMapping("SCHEME")]
        public string Scheme { get; set; }

        /// <summary>
        /// Gets or sets the placeholder client identifier.
        /// </summary>
        /// <value>
        /// The placeholder client identifier.
        /// </value>
        [DmsDataModelMapping("PH_MANDANT_ID")]
        public string PlaceholderClientIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the placeholder client number.
        /// </summary>
        /// <value>
        /// The placeholder client number.
        /// </value>
        [DmsDataModelMapping("PH_MANDANT_NR")]
        public string PlaceholderClientNumber { get; set; }

        /// <summary>
        /// Gets or sets the placeholder client name.
        /// </summary>
        /// <value>
        /// The placeholder client name.
        /// </value>
        [DmsDataModelMapping("PH_MANDANT_BEZ")]
        public string PlaceholderClientName { get; set; }

        /// <summary>
        /// Gets or sets the placeholder order year number.
        /// </summary>
        /// <value>
        /// The placeholder order year number.
        /// </value>
        [DmsDataModelMapping("PH_AUFTRAG_AJ_NR")]
        public string PlaceholderOrderYearNumber { get; set; }

        /// <summary>
        /// Gets or sets the placeholder order name.
        /// </summary>
        /// <value>
        /// The placeholder order name.
        /// </value>
        [DmsDataModelMapping("PH_AUFTRAG_BEZ")]
        public string PlaceholderOrderName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [external case files].
        /// </summary>
        /// <value>
        /// <c>true</c> if [external case files]; otherwise, <c>false</c>.
        /// </value>
        [DmsDataModelMapping("FREMDAKTEN")]
        public bool ExternalCaseFiles { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [external case files].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [external case files]; otherwise, <c>false</c>.
        /// </value>
        [DmsDataModelMapping("COPYGERBEZEICHNUNG1")]
        public bool COPYGERBEZEICHNUNG1 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [mobile extension].
        /// </summary>
        /// <value>
        /// <c>true</c> if [mobile extension]; otherwise, <c>false</c>.
        /// </value>
        [DmsDataModelMapping("MOBILE_EXTENSION")]
        public bool MobileExtension { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether GUID instead of ID should be used for syncing with case file
        /// </summary>
        /// <value>
        /// <c>true</c> GUID should be used for syncing with case files; otherwise, <c>false</c> ID should be used for syncing with case files.
        /// </value>
        [DmsDataModelMapping("GUID_ID_ABGLEICH")]
        public bool GuidIdMapping { get; set; }

        /// <inheritdoc/>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public System.DateTime SysTimeStamp { get; set; }

        /// <inheritdoc/>
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <inheritdoc/>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }
    }
}
