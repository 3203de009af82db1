/*
 * Maps rows of N_BELEG_ART to an integer identifier, a display name and the four shared SYS
 * columns. Every member is a plain auto-property without logic.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business logic class for record type.
    /// Record types are discplayed as drop list entries when placing a new document into an extended topic.
    /// The data comes from the central business table N_BELEG_ART
    /// </summary>
    [DmsDataModelTableName("N_BELEG_ART")]
    [DmsDto(typeof(IRecordType))]
    public class RecordType : DmsBaseDto, IRecordType
    {
        /// <summary>
        /// The key is an int here, whereas the object-type tables key on a string.
        /// </summary>
        [DmsDataModelMapping("BELEG_ART_ID")]
        public int Identifier { get; set; }

        [DmsDataModelMapping("BELEG_ART_BEZ")]
        public string Name { get; set; }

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
