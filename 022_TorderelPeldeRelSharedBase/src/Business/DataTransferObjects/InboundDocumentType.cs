namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents an inbound document type.
    /// </summary>
    [DmsDto(typeof(IInboundDocumentType))]
    [DmsDataModelTableName("N_PE_DOKUART")]
    public class InboundDocumentType : DmsBaseDto, IInboundDocumentType
    {
        /// <summary>
        /// Gets or sets the fri check.
        /// </summary>
        /// <value>The fri check.</value>
        [DmsDataModelMapping("PE_DOKUART_FRI_CHECK")]
        public string FriCheck { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [DmsDataModelMapping("PE_DOKUART_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>The number.</value>
        [DmsDataModelMapping("PE_DOKUART_NR")]
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the guid.
        /// </summary>
        /// <value>The guid.</value>
        [DmsDataModelMapping("PE_DOKUART_GUID")]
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
