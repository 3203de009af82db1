/*
 * Holds one order row of N_AUFTRAG, with each value tied to a column. These include settlement and
 * execution state, the year-number, creation date, type and type group with their names,
 * responsible employee, assessment and fiscal year, partner name and number, case file number and
 * access list. Cost centre, branch, subject group, company and client are linked objects held in
 * private fields; each getter fills its field from DmsServiceProvider.GetDto on first read and
 * returns that same object afterwards. CreationDate is nullable and can hold no date at all, while
 * PartnerId ties to no column.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// Represents an instance of the type Order (without client, company etc.)
    /// </summary>
    [DmsDto(typeof(IOrder))]
    [DmsDataModelTableName("N_AUFTRAG")]
    public class Order : DmsBaseDto, IOrder
    {
        /// <summary>
        /// Backing field for CostCentre; like the four below it, it stays null until its property
        /// is read or set.
        /// </summary>
        private ICostCentre _costCentre;
        private IBranch _branch;
        private ISubjectGroup _subjectGroup;
        private ICompany _company;
        private IClient _client;

        /// <summary>
        /// Gets or sets the state of the settlement
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ABRECHNUNG")]
        public string StateOfSettlement { get; set; }

        /// <summary>
        /// Gets or sets the state of the execution
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ABWICKLUNG")]
        public string StateOfOrder { get; set; }

        /// <summary>
        /// Gets or sets the year-number of the order
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_AJ_NR")]
        public string YearNumber { get; set; }
        
        /// <summary>
        /// Gets or sets the created date
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ANLAGEDATUM")]
        public System.DateTime? CreationDate { get; set; }
        
        /// <summary>
        /// Gets or sets the type group
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ARTENGRUPPE")]
        public string TypeGroup { get; set; }

        /// <summary>
        /// Gets or sets the name of the order
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the responsible employee
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_VERANTW")]
        public string ResponsibleEmployee { get; set; }

        /// <summary>
        /// Gets or sets the assessment year
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_VJ")]
        public string AssessmentYear { get; set; }

        /// <summary>
        /// Gets or sets the fiscal year
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_WJ")]
        public string FiscalYear { get; set; }

        /// <summary>
        /// Gets or sets the type group name
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ARTENGR_BEZ")]
        public string TypeGroupName { get; set; }

        /// <summary>
        /// Gets or sets the type of the order
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ART")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the type name of the order
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ART_BEZ")]
        public string TypeName { get; set; }
        
        /// <summary>
        /// The identifier of the partner associated to the Order
        /// </summary>
        public int PartnerId { get; set; }

        /// <summary>
        /// The name of the partner associated to the Order
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_PARTNER_NAME")]
        public string PartnerName { get; set; }

        /// <summary>
        /// The number of the partner associated to the Order
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_PARTNER_NR")]
        public string PartnerNumber { get; set; }

        /// <summary>
        /// The current number of the CaseFile
        /// </summary>
        [DmsDataModelMapping("RA_AKTEN_NR")]
        public string CaseFileCurrentNumber { get; set; }
        
        /// <summary>
        /// The GUID of the Order
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// The Acl of the Order
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ACL")]
        public string Acl { get; set; }

        /// <summary>
        /// The cost centre which is associated with the Order
        /// </summary>
        [DmsDataModelMappings(new[] { "AUFTRAG_KST", "KZL_KST_ID", "KZL_KST_NR" }, ForeignKeys = new[] { "KZL_KST_ID" })]
        public ICostCentre CostCentre
        {
            // The attribute lists AUFTRAG_KST plus KZL_KST_ID and KZL_KST_NR from N_AUFTRAG, with
            // KZL_KST_ID as the key.
            get
            {
                // GetDto runs only while the field is null; its result is stored, so repeated
                // reads return one instance.
                return this._costCentre ?? (this._costCentre = DmsServiceProvider.GetDto<ICostCentre>());
            }

            set
            {
                // Assigning null clears the link, and the next read calls GetDto again instead of
                // yielding null.
                this._costCentre = value;
            }
        }

        /// <summary>
        /// The branch which is associated with the Order
        /// </summary>
        [DmsDataModelMappings(new[] { "AUFTRAG_NL", "KZL_NL_ID", "KZL_NL_NR" }, ForeignKeys = new[] { "KZL_NL_ID" })]
        public IBranch Branch
        {
            // KZL_NL_ID and KZL_NL_NR are the names Branch maps to Identifier and Number;
            // KZL_NL_ID is the key, and AUFTRAG_NL is the order's own column.
            get
            {
                // The ?? leaves an existing branch in place and fetches one from GetDto only when
                // none is stored.
                return this._branch ?? (this._branch = DmsServiceProvider.GetDto<IBranch>());
            }

            set
            {
                // Setting null makes the next read fetch a branch again.
                this._branch = value;
            }
        }

        /// <summary>
        /// The subject group which is associated with the Order
        /// </summary>
        [DmsDataModelMappings(new[] { "AUFTRAG_SACHGEBIET", "KZL_SG_ID", "KZL_SG_NR" }, ForeignKeys = new[] { "KZL_SG_ID" })]
        public ISubjectGroup SubjectGroup
        {
            // Three columns are listed for the subject group, keyed by KZL_SG_ID.
            get
            {
                // Filled from GetDto only on the first read, or the first read after null was set,
                // then reused.
                return this._subjectGroup ?? (this._subjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>());
            }

            set
            {
                // A null value resets the stored subject group.
                this._subjectGroup = value;
            }
        }

        /// <summary>
        /// The company which is associated with the Order
        /// </summary>
        [DmsDataModelMappings(new[] { "AUFTRAG_UNTERNEHMEN", "KZL_UNT_ID", "KZL_UNT_NR" }, ForeignKeys = new[] { "KZL_UNT_ID" })]
        public ICompany Company
        {
            // AUFTRAG_UNTERNEHMEN, KZL_UNT_ID and KZL_UNT_NR are listed, keyed by KZL_UNT_ID.
            get
            {
                // Same lazy fill: stored on first read, returned unchanged on later reads.
                return this._company ?? (this._company = DmsServiceProvider.GetDto<ICompany>());
            }

            set
            {
                // Assigning null lets the next read call GetDto for a company again.
                this._company = value;
            }
        }

        /// <summary>
        /// The client which is associated with the Order
        /// </summary>
        [DmsDataModelMappings(new[] { "MANDANT_ID", "MANDANT_NR" }, ForeignKeys = new[] { "MANDANT_ID" })]
        public IClient Client
        {
            // MANDANT_ID and MANDANT_NR are the names Client maps to Identifier and Number, with
            // MANDANT_ID as the key. Unlike the client attribute on CaseFile, MANDANT_BEZ is not
            // listed here, so the nested client's Name is not among the columns this attribute
            // names.
            get
            {
                // GetDto is called only while no client is stored; the result is kept for later
                // reads.
                return this._client ?? (this._client = DmsServiceProvider.GetDto<IClient>());
            }

            set
            {
                // Setting null clears the stored client, and the next read fetches one from GetDto
                // again.
                this._client = value;
            }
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
