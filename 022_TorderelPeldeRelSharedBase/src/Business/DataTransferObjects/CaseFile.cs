/*
 * Holds one case file row of the N_AKTE table. Scalar properties are each tied to a single column
 * by their mapping attribute. The order, client, case file reference, company and branch are
 * linked objects, and each one's attribute lists several N_AKTE columns with one of them named as
 * foreign key. Each linked object lives in a private field that its getter fills on first read
 * from DmsServiceProvider.GetDto and reuses afterwards, so callers can set nested values such as
 * Client.Name without building the Client first. No call order is needed, since a setter may run
 * before or after the first read.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// DTO Object representing a CaseFile
    /// </summary>
    [DmsDto(typeof(ICaseFile))]
    [DmsDataModelTableName("N_AKTE")]
    public class CaseFile : DmsBaseDto, ICaseFile
    {
        /// <summary>
        /// Backing field for Order. It stays null until Order is read or assigned, so a case file
        /// whose order is never touched makes no GetDto call for it.
        /// </summary>
        private IOrder _order;
        /// <summary>
        /// Backing fields for Client, CaseFileReference, Company and Branch follow the same rule as
        /// _order: each is null until its property is first read or set.
        /// </summary>
        private IClient _client;
        private ICaseFileReference _caseFileReference;
        private ICompany _company;
        private IBranch _branch;

        /// <summary>
        /// The Acl of the CaseFile
        /// </summary>
        [DmsDataModelMapping("AKTE_ACL")]
        public string Acl { get; set; }

        /// <summary>
        /// The role of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_ROLLE")]
        public string Role { get; set; }

        /// <summary>
        /// The project number of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_PROJEKT_NR")]
        public string ProjectNumber { get; set; }

        /// <summary>
        /// The accounting clerk GUID of the CaseFile
        /// </summary>
        public string AccountingClerkGuid { get; set; }

        /// <summary>
        /// The accounting clerk name of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_SB")]
        public string AccountingClerkName { get; set; }

        /// <summary>
        /// The accounting clerk number of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_SB_NR")]
        public int? AccountingClerkNumber { get; set; }

        /// <summary>
        /// The partner GUID of the CaseFile
        /// </summary>
        public string PartnerGuid { get; set; }

        /// <summary>
        /// The partner of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_PARTNER")]
        public string Partner { get; set; }

        /// <summary>
        /// The partner number of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_PARTNER_NR")]
        public int? PartnerNumber { get; set; }

        /// <summary>
        /// The cast off property of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_AKTE_ABGELEGT")]
        public string CastOff { get; set; }

        /// <summary>
        /// The GUID of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_AKTEN_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// The unit number of the CaseFile
        /// </summary>
        public string UnitNumber { get; set; }

        /// <summary>
        /// The unit name of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_REFERAT")]
        public string UnitName { get; set; }

        /// <summary>
        /// The order of the CaseFile
        /// </summary>
        [DmsDataModelMappings(new[] { "AUFTRAG_AJ_NR", "AUFTRAG_BEZ" }, ForeignKeys = new[] { "AUFTRAG_AJ_NR" })]
        public IOrder Order
        {
            // The ?? returns the stored order when there is one. Only while the field is null is
            // GetDto called, and its result is both stored and returned, so two reads give the
            // same instance. AUFTRAG_AJ_NR and AUFTRAG_BEZ are the column names Order maps to
            // YearNumber and Name, and AUFTRAG_AJ_NR is the key.
            get { return this._order ?? (this._order = DmsServiceProvider.GetDto<IOrder>()); }

            // Assigning null clears the stored order, so the next read calls GetDto again instead
            // of returning null.
            set { this._order = value; }
        }

        /// <summary>
        /// The client of the CaseFile
        /// </summary>
        [DmsDataModelMappings(new[] { "MANDANT_ID", "MANDANT_NR", "MANDANT_BEZ" }, ForeignKeys = new[] { "MANDANT_ID" })]
        public IClient Client
        {
            // Same lazy fill as Order. MANDANT_ID, MANDANT_NR and MANDANT_BEZ are the column names
            // Client maps to Identifier, Number and Name, with MANDANT_ID as the key.
            get { return this._client ?? (this._client = DmsServiceProvider.GetDto<IClient>()); }

            // Setting null resets the link; the next read asks GetDto for a client again.
            set { this._client = value; }
        }

        /// <summary>
        /// The caseFileReference of the CaseFile
        /// </summary>
        [DmsDataModelMappings(new[] { "RA_GER_AZ", "RA_AKTEN_NR", "RA_REGISTER_NR", "RA_RUBRUM", "RA_AKTEN_LFD_NR", "RA_AKTEN_JAHR", "RA_AKTEN_STANDORT", "RA_AKTEN_U_STANDORT" }, ForeignKeys = new[] { "RA_AKTEN_NR" })]
        public ICaseFileReference CaseFileReference
        {
            // Eight N_AKTE columns are listed for the reference object, keyed by RA_AKTEN_NR,
            // which is the same column name Order maps to CaseFileCurrentNumber.
            get { return this._caseFileReference ?? (this._caseFileReference = DmsServiceProvider.GetDto<ICaseFileReference>()); }

            // A null assignment makes the next read call GetDto again.
            set { this._caseFileReference = value; }
        }

        /// <summary>
        /// The company of the CaseFile
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_UNT_ID", "KZL_UNT_BEZ", "KZL_UNT_NR", "KZL_UNT_GUID" }, ForeignKeys = new[] { "KZL_UNT_ID" })]
        public ICompany Company
        {
            // Filled on first read as above. All four KZL_UNT columns are listed on this table,
            // keyed by KZL_UNT_ID.
            get { return this._company ?? (this._company = DmsServiceProvider.GetDto<ICompany>()); }

            // Setting null lets the next read fetch a company from GetDto again.
            set { this._company = value; }
        }

        /// <summary>
        /// The branch of the CaseFile
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_NL_ID", "KZL_NL_BEZ", "KZL_NL_NR", "KZL_NL_GUID" }, ForeignKeys = new[] { "KZL_NL_ID" })]
        public IBranch Branch
        {
            // The four KZL_NL columns listed here are the names Branch maps to Identifier, Name,
            // Number and Guid, with KZL_NL_ID as the key.
            get { return this._branch ?? (this._branch = DmsServiceProvider.GetDto<IBranch>()); }

            // Assigning null clears the stored branch, and the next read calls GetDto again.
            set { this._branch = value; }
        }

        /// <summary>
        /// The time stamp of the last change in Manager (Server time when last change was made)
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public System.DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// Name of user who last changed the object
        /// </summary>
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <summary>
        /// The state of the index
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <summary>
        /// Oracle Row ID
        /// </summary>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }
    }
}
