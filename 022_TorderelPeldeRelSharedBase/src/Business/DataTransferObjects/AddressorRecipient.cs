namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// DTO Object representing a AddressorRecipient
    /// </summary>
    [DmsDto(typeof(IAddressorRecipient))]
    [DmsDataModelTableName("N_ABS_EMPF")]
    public class AddressorRecipient : DmsBaseDto, IAddressorRecipient
    {
        /// <summary>
        /// The Name of the AddressorRecipient
        /// </summary>
        [DmsDataModelMapping("ABS_EMPF_BEZ")]
        public string Name { get; set; }

        /// <summary>
        /// The number of the AddresseRecipient
        /// </summary>
        [DmsDataModelMapping("ABS_EMPF_NR")]
        public int Number { get; set; }

        /// <summary>
        /// The time stamp of the last change in Manager (Server time when last change was made)
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public System.DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// Name of user who last changed the object
        /// </summary>
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <summary>
        /// The state of the index
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <summary>
        /// Oracle Row ID
        /// </summary>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }
    }
}
