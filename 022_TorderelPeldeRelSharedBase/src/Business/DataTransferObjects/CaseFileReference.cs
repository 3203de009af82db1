namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents an case file reference.
    /// </summary>
    [DmsDto(typeof(ICaseFileReference))]
    [DmsDataModelTableName("N_RA_GER_AZ")]
    public class CaseFileReference : DmsBaseDto, ICaseFileReference
    {
        /// <summary>
        /// Gets or sets the case file number.
        /// </summary>
        /// <value>
        /// The case file number.
        /// </value>
        [DmsDataModelMapping("RA_AKTEN_NR")]
        public string Number { get; set; }

        /// <summary>
        /// Gets or sets the case file reference.
        /// </summary>
        /// <value>
        /// The case file reference.
        /// </value>
        [DmsDataModelMapping("RA_GER_AZ")]
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the case file current number.
        /// </summary>
        /// <value>
        /// The case file current number.
        /// </value>
        [DmsDataModelMapping("RA_AKTEN_LFD_NR")]
        public int? CurrentNumber { get; set; }

        /// <summary>
        /// Gets or sets the case file year.
        /// </summary>
        /// <value>
        /// The case file year.
        /// </value>
        [DmsDataModelMapping("RA_AKTEN_JAHR")]
        public int? Year { get; set; }

        /// <summary>
        /// Gets or sets the case file location.
        /// </summary>
        /// <value>
        /// The case file location.
        /// </value>
        [DmsDataModelMapping("RA_AKTEN_STANDORT")]
        public int? Location { get; set; }

        /// <summary>
        /// Gets or sets the case file Company location.
        /// </summary>
        /// <value>
        /// The case file Company location.
        /// </value>
        [DmsDataModelMapping("RA_AKTEN_U_STANDORT")]
        public int? CompanyLocation { get; set; }

        /// <summary>
        /// Gets or sets the sub folder
        /// </summary>
        /// <value>The case file number and case file reference, seperated by a space</value>
        [DmsDataModelMapping("RA_AKTEN_NR_GER_AZ")]
        public string NumberReference { get; set; }

        /// <summary>
        /// Gets or sets the case file name.
        /// </summary>
        /// <value>
        /// The case file name.
        /// </value>
        [DmsDataModelMapping("RA_RUBRUM")]
        public string Rubrum { get; set; }

        /// <summary>
        /// Gets or sets the case file register number.
        /// </summary>
        /// <value>
        /// The case file register number.
        /// </value>
        [DmsDataModelMapping("RA_REGISTER_NR")]
        public string RegisterNumber { get; set; }

        /// <summary>
        /// Gets the case file Guid.
        /// </summary>
        /// <value>
        /// The case file Guid.
        /// </value>
        [DmsDataModelMapping("RA_GER_AZ_GUID")]
        public string Guid { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public System.DateTime SysTimeStamp { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <summary>
        /// Gets the row id.
        /// </summary>
        /// <value>The row id.</value>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }
    }
}
