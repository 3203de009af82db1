namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents a unit.
    /// </summary>
    [DmsDto(typeof(IUnit))]
    [DmsDataModelTableName("N_RA_REFERAT")]
    public class Unit : DmsBaseDto, IUnit
    {
        /// <summary>
        /// Gets or sets the name of the unit.
        /// </summary>
        /// <value>The name of the unit.</value>
        [DmsDataModelMapping("RA_REFERAT")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the number of the unit.
        /// </summary>
        /// <value>The number of the unit.</value>
        [DmsDataModelMapping("RA_REFERAT_NR")]
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the GUID of the unit.
        /// </summary>
        [DmsDataModelMapping("RA_REFERAT_GUID")]
        public string Guid { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public System.DateTime SysTimeStamp { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <summary>
        /// Gets the row id.
        /// </summary>
        /// <value>The row id.</value>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }
    }
}
