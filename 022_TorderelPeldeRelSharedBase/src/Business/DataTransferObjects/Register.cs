/*
 * Describes one row of the N_ARP_REGISTER table as a DTO, with each property tagged with its
 * column and the table name given by the class attribute. The owning folder is held as a nested
 * IFolder. Its single mapped column, ARP_ORDNER_LINK, is also declared as the foreign key. Reading
 * Folder before anything was assigned creates an empty IFolder through DmsServiceProvider and
 * caches it. State tracking is inherited from DmsBaseDto, and the auto-property setters here do
 * not report changes on their own.
 */
using System;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// DTO-type representing the <see cref="IRegister"/> interface.
    /// </summary>
    [DmsDataModelTableName("N_ARP_REGISTER")]
    [DmsDtoAttribute(typeof(IRegister))]
    public sealed class Register : DmsBaseDto, IRegister
    {
        /// <summary>
        /// Backing field for Folder; it is null until the property is first read or assigned.
        /// </summary>
        private IFolder _folder;


        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DmsDataModelMapping("ARP_REGISTER_ID")]
        public int Identifier { get; set; }

        /// <summary>
        /// Gets or sets the access-control-list.
        /// </summary>
        /// <value>
        /// The access-control-list.
        /// </value>
        [DmsDataModelMapping("ARP_REGISTER_ACL")]
        public string AccessControlList { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DmsDataModelMapping("ARP_REGISTER_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// The according <see cref="IFolder"/> for the current register.
        /// </summary>
        [DmsDataModelMappings(new string[] { "ARP_ORDNER_LINK" }, ForeignKeys = new string[] { "ARP_ORDNER_LINK" })]
        public IFolder Folder
        {
            // The first read without an assignment asks DmsServiceProvider for a new IFolder DTO
            // and keeps it, so repeated reads share one instance.
            get { return _folder ?? (_folder = DmsServiceProvider.GetDto<IFolder>()); }
            // Assigning null is accepted; the following read then creates another empty IFolder.
            set { _folder = value; }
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
