using System;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// DTO-type which implements the <see cref="IOutboundDocumentType" /> interface.
    /// </summary>
    [DmsDataModelTableName("N_PA_DOKUART")]
    [DmsDtoAttribute(typeof(IOutboundDocumentType))]
    public class OutboundDocumentType : DmsBaseDto, IOutboundDocumentType
    {
        /// <summary>
        /// The number of a PA-Dokuart.
        /// </summary>
        [DmsDataModelMapping("PA_DOKUART_NR")]
        public int Number { get; set; }

        /// <summary>
        /// The name of a PA-Dokuart.
        /// </summary>
        [DmsDataModelMapping("PA_DOKUART_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// The GUID of a PA-Dokuart.
        /// </summary>
        [DmsDataModelMapping("PA_DOKUART_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// The data-time of last modification.
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// The user who did modified a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <summary>
        /// The index-state of the user.
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <summary>
        /// The row-id.
        /// </summary>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }
    }
}
