/*
 * Maps rows of N_DOKU_STATUS onto plain auto-properties, one column each, with no logic of its
 * own. Loading and saving are left to the attribute-driven mapping of the base class.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business logic class for document state. 
    /// Document states are discplayed as drop list entries when placing a new document into an extended topic.
    /// The data comes from the central business table N_DOKU_STATUS
    /// </summary>
    [DmsDataModelTableName("N_DOKU_STATUS")]
    [DmsDto(typeof(IDocumentState))]
    public class DocumentState : DmsBaseDto, IDocumentState
    {
        [DmsDataModelMapping("DOKU_STATUS_ID")]
        public int Identifier { get; set; }

        [DmsDataModelMapping("DOKU_STATUS_BEZ")]
        public string Name { get; set; }

        [DmsDataModelMapping("DOKU_STATUS_KONTEXT")]
        public string Context { get; set; }

        [DmsDataModelMapping("DOKU_STATUS_KOLI")]
        public string ContextLink { get; set; }

        /// <summary>
        /// Default is held as the raw column text, not a bool, so callers must interpret its
        /// contents themselves.
        /// </summary>
        [DmsDataModelMapping("DOKU_STATUS_STANDARD")]
        public string Default { get; set; }

        /// <summary>
        /// The class never sorts anything itself; SortOrder is only carried so that list builders
        /// can order entries by it.
        /// </summary>
        [DmsDataModelMapping("DOKU_STATUS_REIHENFOLGE")]
        public int SortOrder { get; set; }

        /// <summary>
        /// ReadOnly is likewise kept as raw text and is not parsed here.
        /// </summary>
        [DmsDataModelMapping("DOKU_STATUS_NICHTEDITIERBAR")]
        public string ReadOnly { get; set; }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }
    }
}
