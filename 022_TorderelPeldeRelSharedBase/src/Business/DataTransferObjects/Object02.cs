/*
 * Maps rows of N_OBJEKT_02 in exactly the same shape as the N_OBJEKT_03 object: a string
 * identifier, a name, the shared SYS columns and a lazily created client reference.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business logic class for object-type.
    /// The data comes from the central business table N_OBJEKT_02
    /// </summary>
    [DmsDataModelTableName("N_OBJEKT_02")]
    [DmsDto(typeof(IObject02))]
    public class Object02 : DmsBaseDto, IObject02
    {
        /// <summary>
        /// Null until Client is read or assigned.
        /// </summary>
        private IClient _client;

        [DmsDataModelMapping("OBJEKT_02_ID")]
        public string Identifier { get; set; }

        [DmsDataModelMapping("OBJEKT_02_BEZ")]
        public string Name { get; set; }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }

        /// <summary>
        /// MANDANT_ID is the foreign key, and MANDANT_NR rides along as the second mapped column.
        /// </summary>
        [DmsDataModelMappings(new[] { "MANDANT_ID", "MANDANT_NR" }, ForeignKeys = new[] { "MANDANT_ID" })]
        public IClient Client
        {
            // The getter creates and caches a client only when none is held, so a value set by the
            // mapper or a caller is never replaced.
            get { return _client ?? (_client = DmsServiceProvider.GetDto<IClient>()); }
            set { _client = value; }
        }
    }
}
