/*
 * Maps a row of N_KZL_SACHGEBIET onto a subject group, one property per column, plus the shared
 * system columns. The owning company sits in a private field behind Company, whose KZL_UNT_LINK
 * column is marked as the foreign key.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using System.Globalization;

    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents a subject group.
    /// </summary>
    [DmsDto(typeof(ISubjectGroup))]
    [DmsDataModelTableName("N_KZL_SACHGEBIET")]
    public class SubjectGroup : DmsBaseDto, ISubjectGroup
    {
        /// <inheritdoc />
        [DmsDataModelMapping("KZL_SG_ACL")]
        public string Acl { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_SG_GUID")]
        public string Guid { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_SG_ID")]
        public string Identifier { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_SG_NR")]
        public string Number { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_SG_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// Null until Company is first read or set.
        /// </summary>
        private ICompany _company;
        /// <inheritdoc />
        [DmsDataModelMappings(new[] { "KZL_UNT_LINK" }, ForeignKeys = new[] { "KZL_UNT_LINK" })]
        public ICompany Company
        {
            get
            {
                // First read with nothing set fetches an ICompany from DmsServiceProvider, passing
                // null, and caches it, so later reads return that same object.
                return this._company ?? (this._company = DmsServiceProvider.GetDto<ICompany>(null));
            }

            set
            {
                // Setting null makes the next read fetch a new company again.
                this._company = value;
            }
        }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public System.DateTime SysTimeStamp { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }

        /// <inheritdoc/>
        public override string ToString()
        {
            // With Number "12" and Guid "ab" this gives "SubjectGroup;Number=12;Guid=ab"; a
            // subclass shows its own type name, and a null value leaves its slot empty.
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1};Guid={2}", this.GetType().Name, this.Number, this.Guid);
        }
    }
}
