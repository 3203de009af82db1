/*
 * Maps a row of N_KZL_KST onto a cost centre with ACL, GUID, name, identifier, number and the
 * shared system columns. Its company comes from the KZL_UNT_LINK foreign key column and is cached
 * in a private field behind Company, and ToString gives the type name, number and GUID.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using System.Globalization;

    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents a cost centre.
    /// </summary>
    [DmsDto(typeof(ICostCentre))]
    [DmsDataModelTableName("N_KZL_KST")]
    public class CostCentre : DmsBaseDto, ICostCentre
    {
        /// <inheritdoc />
        [DmsDataModelMapping("KZL_KST_ACL")]
        public string Acl { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_KST_GUID")]
        public string Guid { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_KST_BEZ")]
        public string Name { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_KST_ID")]
        public string Identifier { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_KST_NR")]
        public string Number { get; set; }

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
                // On first read with no company set, asks DmsServiceProvider for an ICompany with
                // a null argument and keeps it, so repeated reads share one object.
                return this._company ?? (this._company = DmsServiceProvider.GetDto<ICompany>(null));
            }

            set
            {
                // A null assignment makes the next read fetch again.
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
            // Number "300" and Guid "x1" give "CostCentre;Number=300;Guid=x1"; the invariant
            // culture keeps the formatting independent of the current culture.
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1};Guid={2}", this.GetType().Name, this.Number, this.Guid);
        }
    }
}
