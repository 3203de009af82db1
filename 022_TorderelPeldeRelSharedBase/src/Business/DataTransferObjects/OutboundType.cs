namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents an outbound type.
    /// </summary>
    [DmsDto(typeof(IOutboundType))]
    [DmsDataModelTableName("N_PA_ART")]
    public class OutboundType : DmsBaseDto, IOutboundType
    {
        /// <summary>
        /// Gets or sets the outbound type name.
        /// </summary>
        /// <value>The outbound type name.</value>
        [DmsDataModelMapping("PA_ART_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the active flag.
        /// </summary>
        /// <value>The active flag.</value>
        [DmsDataModelMapping("PA_ART_AKTIV")]
        public string Active { get; set; }

        /// <summary>
        /// Gets or sets the GUID of the outbound type.
        /// </summary>
        [DmsDataModelMapping("PA_ART_GUID")]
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
