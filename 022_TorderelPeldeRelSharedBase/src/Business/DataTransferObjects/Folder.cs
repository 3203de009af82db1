/*
 * Describes one row of the N_ARP_ORDNER table as a DTO. Each public property names the column it
 * maps to, and the class attribute supplies the table name that DmsBaseDto.TableName reads. The
 * folder's area is held as a nested IArea that carries the link and name columns, with the link
 * column marked as the foreign key. Reading Area before anything was assigned creates an empty
 * IArea from DmsServiceProvider and keeps it. Change tracking comes from DmsBaseDto, and the
 * auto-property setters here do not report changes themselves.
 */
using System;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// DTO-type which implements the <see cref="IFolder" /> interface.
    /// </summary>
    [DmsDataModelTableName("N_ARP_ORDNER")]
    [DmsDtoAttribute(typeof(IFolder))]
    public sealed class Folder : DmsBaseDto, IFolder
    {
        /// <summary>
        /// Backing field for Area; it stays null until the property is first read or assigned.
        /// </summary>
        private IArea _area;


        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DmsDataModelMapping("ARP_ORDNER_ID")]
        public int Identifier { get; set; }

        /// <summary>
        /// Gets or sets the access-control-list.
        /// </summary>
        /// <value>
        /// The access-control-list.
        /// </value>
        [DmsDataModelMapping("ARP_ORDNER_ACL")]
        public string AccessControlList { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DmsDataModelMapping("ARP_ORDNER_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// The according <see cref="IArea"/> to wich the current foler is belonging to.
        /// </summary>
        [DmsDataModelMappings(new string[] { "ARP_BEREICH_LINK", "ARP_BEREICH_BEZ" }, ForeignKeys = new string[] { "ARP_BEREICH_LINK" })]
        public IArea Area
        {
            // On the first read without a prior assignment, a fresh IArea DTO is requested and
            // stored. Later reads return that same object, so edits made through it stay attached
            // to this folder.
            get { return _area ?? (_area = DmsServiceProvider.GetDto<IArea>()); }
            // Null may be assigned; the next read then creates a new empty IArea again.
            set { _area = value; }
        }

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
    }
}
