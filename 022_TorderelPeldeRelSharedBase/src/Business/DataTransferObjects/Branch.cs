/*
 * Holds one branch row of N_KZL_NL: its key, number, name, GUID and access list are tied to
 * columns, and its company is a linked object kept in a private field. The getter fills that field
 * on first read and returns it afterwards. ToString renders a short label from the type name,
 * number and GUID.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using System.Globalization;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// DTO Object representing a Branch
    /// </summary>
    [DmsDto(typeof(IBranch))]
    [DmsDataModelTableName("N_KZL_NL")]
    public class Branch : DmsBaseDto, IBranch
    {
        /// <summary>
        /// Backing field for Company; null until Company is read or set.
        /// </summary>
        private ICompany _company;

        /// <summary>
        /// The acl property of the Branch
        /// </summary>
        [DmsDataModelMapping("KZL_NL_ACL")]
        public string Acl { get; set; }

        /// <summary>
        /// The GUID of the Branch
        /// </summary>
        [DmsDataModelMapping("KZL_NL_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// The ID of the Branch
        /// </summary>
        [DmsDataModelMapping("KZL_NL_ID")]
        public string Identifier { get; set; }

        /// <summary>
        /// The number of the Branch
        /// </summary>
        [DmsDataModelMapping("KZL_NL_NR")]
        public string Number { get; set; }

        /// <summary>
        /// The name of the Branch
        /// </summary>
        [DmsDataModelMapping("KZL_NL_BEZ")]
        public string Name { get; set; }
        
        /// <summary>
        /// The company of the Branch
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_UNT_LINK" }, ForeignKeys = new[] { "KZL_UNT_LINK" })]
        public ICompany Company
        {
            // The company is tied to this row by the single KZL_UNT_LINK column, which the
            // attribute lists both as mapped column and as foreign key.
            get
            {
                // Only the first read, or the first read after null was assigned, reaches GetDto;
                // later reads return the stored company.
                if (this._company == null)
                {
                    this._company = DmsServiceProvider.GetDto<ICompany>();
                }

                return this._company;
            }

            set
            {
                // Assigning null lets the next get call GetDto again.
                this._company = value;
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

        /// <summary>
        /// The toString method of the DTO Object
        /// </summary>
        public override string ToString()
        {
            // GetType().Name gives the runtime type, so a class derived from Branch prints its own
            // name. For example, Number "12" and Guid "a1" give "Branch;Number=12;Guid=a1", and a
            // null Number prints as empty text, as in "Branch;Number=;Guid=a1".
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1};Guid={2}", this.GetType().Name, this.Number, this.Guid);
        }
    }
}
