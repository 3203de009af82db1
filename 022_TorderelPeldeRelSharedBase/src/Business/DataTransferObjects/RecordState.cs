/*
 * Maps rows of N_BELEG_STATUS column for column in the same shape as the document-state object,
 * with BELEG_ in place of DOKU_ in the column names. Every member is a plain auto-property without
 * logic.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business logic class for record state.
    /// Record states are discplayed as drop list entries when placing a new document into an extended topic.
    /// The data comes from the central business table N_BELEG_STATUS
    /// </summary>
    [DmsDataModelTableName("N_BELEG_STATUS")]
    [DmsDto(typeof(IRecordState))]
    public class RecordState : DmsBaseDto, IRecordState
    {
        [DmsDataModelMapping("BELEG_STATUS_ID")]
        public int Identifier { get; set; }

        [DmsDataModelMapping("BELEG_STATUS_BEZ")]
        public string Name { get; set; }

        [DmsDataModelMapping("BELEG_STATUS_KONTEXT")]
        public string Context { get; set; }

        [DmsDataModelMapping("BELEG_STATUS_KOLI")]
        public string ContextLink { get; set; }

        /// <summary>
        /// As with the document state, the default and read-only markers stay unparsed strings, so
        /// their meaning is decided by whoever reads them.
        /// </summary>
        [DmsDataModelMapping("BELEG_STATUS_STANDARD")]
        public string Default { get; set; }

        [DmsDataModelMapping("BELEG_STATUS_REIHENFOLGE")]
        public int SortOrder { get; set; }

        [DmsDataModelMapping("BELEG_STATUS_NICHTEDITIERBAR")]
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
