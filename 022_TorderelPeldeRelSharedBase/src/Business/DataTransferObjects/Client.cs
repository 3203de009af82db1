/*
 * Holds one client row of N_MANDANT, with each value tied to a column by its mapping attribute.
 * These cover identity, address, contact, tax and status values, the partner's number and name,
 * and one responsibility column per service area such as accounting, wages, tax declaration or
 * audit. Company, branch and subject group are linked objects kept in private fields; each getter
 * fills its field from DmsServiceProvider.GetDto on first read and returns the same object after
 * that. PartnerId ties to no column, unlike PartnerNo and PartnerName. ToString builds a short
 * label from the runtime type name, the number and the GUID.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using System.Globalization;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// DTO Object representing a Client
    /// </summary>
    [DmsDto(typeof(IClient))]
    [DmsDataModelTableName("N_MANDANT")]
    public class Client : DmsBaseDto, IClient
    {
        /// <summary>
        /// Backing field for Company. It holds null until Company is first read or set, and from
        /// then on the getter hands back this same object.
        /// </summary>
        private ICompany _company;
        /// <summary>
        /// Backing field for Branch, filled and reused on the same rule as _company.
        /// </summary>
        private IBranch _branch;
        /// <summary>
        /// Backing field for SubjectGroup, filled and reused on the same rule.
        /// </summary>
        private ISubjectGroup _subjectGroup;

        /// <summary>
        /// The GUID of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// The identifier of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_ID")]
        public string Identifier { get; set; }

        /// <summary>
        /// The value of the Acl
        /// </summary>
        [DmsDataModelMapping("MANDANT_ACL")]
        public string Acl { get; set; }

        /// <summary>
        /// The number of the client
        /// </summary>
        [DmsDataModelMapping("MANDANT_NR")]
        public string Number { get; set; }

        /// <summary>
        /// The name of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// The group of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_GRUPPE")]
        public string Group { get; set; }

        /// <summary>
        /// The street of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_STR")]
        public string Street { get; set; }

        /// <summary>
        /// The zip code of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_PLZ")]
        public string Zip { get; set; }

        /// <summary>
        /// The location (city) of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_ORT")]
        public string Location { get; set; }

        /// <summary>
        /// The email address of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_EMAIL")]
        public string Email { get; set; }

        /// <summary>
        /// The fax number of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_FAX")]
        public string Fax { get; set; }

        /// <summary>
        /// The status of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_STATUS")]
        public string Status { get; set; }

        /// <summary>
        /// The tax number of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_STEUER")]
        public string TaxNo { get; set; }
        
        /// <summary>
        /// The competence and mandate responsibility of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_VERANTW")]
        public string CompetenceMandateResponsibility { get; set; }

        /// <summary>
        /// The competence and mandate annual accounts of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_ABSCHLUSS")]
        public string CompetenceAnnualAccounts { get; set; }

        /// <summary>
        /// The competence and mandate accounting of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_FIBU")]
        public string CompetenceAccounting { get; set; }

        /// <summary>
        /// The competence and mandate wage accounting of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_LOHN")]
        public string CompetenceWageAccounting { get; set; }

        /// <summary>
        /// The competence and mandate tax declaration of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_STEUERN")]
        public string CompetenceTaxDeclaration { get; set; }

        /// <summary>
        /// The competence and mandate tax consulting of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_STE_BER")]
        public string CompetenceTaxConsulting { get; set; }

        /// <summary>
        /// The competence and mandate notice audit of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_BESCHEID")]
        public string CompetenceNoticeAudit { get; set; }

        /// <summary>
        /// The competence and mandate asset accounting of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_ANLAGEN")]
        public string CompetenceAssetAccounting { get; set; }

        /// <summary>
        /// The competence and mandate business counselling of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_BW_BER")]
        public string CompetenceBusinessCounselling { get; set; }

        /// <summary>
        /// The competence and mandate legal counselling of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_RECHT_BER")]
        public string CompetenceLegalCounselling { get; set; }

        /// <summary>
        /// The competence and mandate notarial tasks of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_NOTARIAT")]
        public string CompetenceNotarialTasks { get; set; }

        /// <summary>
        /// The competence and mandate financial audit of the Client
        /// </summary>
        [DmsDataModelMapping("MANDANT_V_WP")]
        public string CompetenceFinancialAudit { get; set; }

        /// <summary>
        /// THe identifier of the partner associated to the client
        /// </summary>
        public int PartnerId { get; set; }

        /// <summary>
        /// The number of the partner associated to the client
        /// </summary>
        [DmsDataModelMapping("MANDANT_PARTNER_NR")]
        public int PartnerNo { get; set; }

        /// <summary>
        /// The name of the partner associated to the client
        /// </summary>
        [DmsDataModelMapping("MANDANT_PARTNER_NAME")]
        public string PartnerName { get; set; }

        /// <summary>
        /// UstId of the client
        /// </summary>
        [DmsDataModelMapping("MANDANT_USTID")]
        public string UstId { get; set; }

        /// <summary>
        /// The company which is associated with the Client
        /// </summary>
        [DmsDataModelMappings(new[] { "MANDANT_UNTERNEHMEN", "KZL_UNT_ID", "KZL_UNT_NR" }, ForeignKeys = new[] { "KZL_UNT_ID" })]
        public ICompany Company
        {
            // Returns the stored company, or asks GetDto for one only while the field is null and
            // keeps the result, so repeated reads share one instance. The attribute lists
            // MANDANT_UNTERNEHMEN, KZL_UNT_ID and KZL_UNT_NR from N_MANDANT, with KZL_UNT_ID as
            // the key.
            get { return this._company ?? (this._company = DmsServiceProvider.GetDto<ICompany>()); }

            // Assigning null resets the link, so the next read fetches a company from GetDto again
            // rather than returning null. Assigning another object replaces the stored one without
            // touching the old instance.
            set { this._company = value; }
        }

        /// <summary>
        /// The branch which is associated with the Client
        /// </summary>
        [DmsDataModelMappings(new[] { "MANDANT_NL", "KZL_NL_ID", "KZL_NL_NR" }, ForeignKeys = new[] { "KZL_NL_ID" })]
        public IBranch Branch
        {
            // Same lazy fill as Company. KZL_NL_ID and KZL_NL_NR are the column names Branch maps
            // to Identifier and Number, and KZL_NL_ID is the key. MANDANT_NL has no matching
            // column among Branch's mappings.
            get { return this._branch ?? (this._branch = DmsServiceProvider.GetDto<IBranch>()); }

            // Setting null lets the next read call GetDto for a branch again.
            set { this._branch = value; }
        }

        /// <summary>
        /// The subject group which is associated with the Client
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_SG_BEZ", "KZL_SG_ID", "KZL_SG_NR" }, ForeignKeys = new[] { "KZL_SG_ID" })]
        public ISubjectGroup SubjectGroup
        {
            // Same lazy fill for the subject group. Three KZL_SG columns are listed, and KZL_SG_ID
            // is named as the key.
            get { return this._subjectGroup ?? (this._subjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>()); }

            // A null assignment makes the next read call GetDto again for a subject group.
            set { this._subjectGroup = value; }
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

        /// <summary>
        /// The toString method of the DTO Object
        /// </summary>
        public override string ToString()
        {
            // For example, Number "1001" and Guid "b7" give "Client;Number=1001;Guid=b7". Null
            // values print as empty text, and a derived type prints its own name through
            // GetType().Name. The invariant culture keeps the format call from depending on the
            // current thread's culture.
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1};Guid={2}", this.GetType().Name, this.Number, this.Guid);
        }
    }
}
