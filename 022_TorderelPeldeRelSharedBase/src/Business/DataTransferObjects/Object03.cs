/*
 * Maps rows of N_OBJEKT_03 to a string identifier, a name, the shared SYS columns and a client
 * reference. Only the client reference has logic: it is filled from the MANDANT_ID/MANDANT_NR pair
 * and created lazily.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business logic class for object-type.
    /// The data comes from the central business table N_OBJEKT_03
    /// </summary>
    [DmsDataModelTableName("N_OBJEKT_03")]
    [DmsDto(typeof(IObject03))]
    public class Object03 : DmsBaseDto, IObject03
    {
        /// <summary>
        /// Stays null until Client is first read or set.
        /// </summary>
        private IClient _client;

        /// <summary>
        /// The identifier is a string column, unlike the integer keys of the state and type tables.
        /// </summary>
        [DmsDataModelMapping("OBJEKT_03_ID")]
        public string Identifier { get; set; }

        [DmsDataModelMapping("OBJEKT_03_BEZ")]
        public string Name { get; set; }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }

        [DmsDataModelMappings(new[] { "MANDANT_ID", "MANDANT_NR" }, ForeignKeys = new[] { "MANDANT_ID" })]
        public IClient Client
        {
            // On first read with nothing assigned, the getter stores a new client from
            // DmsServiceProvider, so repeated reads share that one object.
            get { return _client ?? (_client = DmsServiceProvider.GetDto<IClient>()); }
            set { _client = value; }
        }
    }
}
