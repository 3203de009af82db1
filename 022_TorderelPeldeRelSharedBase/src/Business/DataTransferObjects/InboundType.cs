namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents an inbound type.
    /// </summary>
    [DmsDto(typeof(IInboundType))]
    [DmsDataModelTableName("N_PE_ART")]
    public class InboundType : DmsBaseDto, IInboundType
    {
        /// <summary>
        /// Gets or sets the inbound type name.
        /// </summary>
        /// <value>The inbound type name.</value>
        [DmsDataModelMapping("PE_ART_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the active flag.
        /// </summary>
        /// <value>The active flag.</value>
        [DmsDataModelMapping("PE_ART_AKTIV")]
        public string Active { get; set; }

        /// <summary>
        /// Gets or sets the GUID of the inbound type.
        /// </summary>
        [DmsDataModelMapping("PE_ART_GUID")]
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
