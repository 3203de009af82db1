/*
 * Describes one row of the N_OBJEKT_01 table as a DTO; unlike the other DTOs here, its identifier
 * is a string. Each property names its column, and the client relation is held as a nested IClient
 * that carries MANDANT_ID and MANDANT_NR, with MANDANT_ID as the foreign key. Reading Client
 * before any assignment creates an empty IClient through DmsServiceProvider and keeps it. The
 * class is not sealed. A derived class needs its own table-name attribute, because DmsBaseDto
 * reads it without inheritance.
 */
using System;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// DTO-type which implements the <see cref="IObject01" /> interface.
    /// </summary>
    [DmsDataModelTableName("N_OBJEKT_01")]
    [DmsDtoAttribute(typeof(IObject01))]
    public class Object01 : DmsBaseDto, IObject01
    {
        /// <summary>
        /// Backing field for Client; null until the property is first read or assigned.
        /// </summary>
        private IClient _client;


        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DmsDataModelMapping("OBJEKT_01_ID")]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DmsDataModelMapping("OBJEKT_01_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the sys time stamp.
        /// </summary>
        /// <value>
        /// The sys time stamp.
        /// </value>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the sys modify user.
        /// </summary>
        /// <value>
        /// The sys modify user.
        /// </value>
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <summary>
        /// Gets or sets the index of the sys.
        /// </summary>
        /// <value>
        /// The index of the sys.
        /// </value>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <summary>
        /// Gets or sets the sys row id.
        /// </summary>
        /// <value>
        /// The sys row id.
        /// </value>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }

        /// <summary>
        /// The according <see cref="IClient"/> type of this AP-Akte.
        /// </summary>
        [DmsDataModelMappings(new string[] { "MANDANT_ID", "MANDANT_NR" }, ForeignKeys = new string[] { "MANDANT_ID" })]
        public IClient Client
        {
            // The first read without an assignment requests a new IClient DTO and caches it, so
            // later reads return the same object.
            get { return _client ?? (_client = DmsServiceProvider.GetDto<IClient>()); }
            // Null may be assigned; the next read then creates another empty IClient.
            set { _client = value; }
        }

    }
}
