/*
 * Maps a row of N_PERSONAL onto an employee: nullable entry, separation and birth dates, name,
 * number, GUID and the shared system columns. The client is read from MANDANT_ID and MANDANT_NR,
 * with MANDANT_ID marked as the foreign key, and is held in a private field that the Client
 * property fills on demand.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents an employee.
    /// </summary>
    [DmsDto(typeof(IEmployee))]
    [DmsDataModelTableName("N_PERSONAL")]
    public class Employee : DmsBaseDto, IEmployee
    {
        /// <summary>
        /// Null until Client is first read or set.
        /// </summary>
        private IClient _client;

        /// <inheritdoc />
        [DmsDataModelMapping("PERSONAL_EINTRITT")]
        public System.DateTime? DateOfEntry { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("PERSONAL_AUSTRITT")]
        public System.DateTime? DateOfSeparation { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("PERSONAL_GEBURT")]
        public System.DateTime? DateOfBirth { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("PERSONAL_NAME")]
        public string Name { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("PERSONAL_NR")]
        public string Number { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("PERSONAL_GUID")]
        public string Guid { get; set; }

        /// <inheritdoc />
        [DmsDataModelMappings(new[] { "MANDANT_ID", "MANDANT_NR" }, ForeignKeys = new[] { "MANDANT_ID" })]
        public IClient Client
        {
            get
            {
                // First read with nothing set fetches an IClient from DmsServiceProvider, passing
                // null, and caches it; later reads return that same object rather than calling
                // again.
                return this._client ?? (this._client = DmsServiceProvider.GetDto<IClient>(null));
            }

            set
            {
                // Assigning null clears the cache, so the next read fetches a fresh client.
                this._client = value;
            }
        }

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
