/*
 * Writes the inbound document types (N_PE_DOKUART).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the IInboundDocumentTypePersistenceService. It only inserts rows and clears
    /// the table; it reads nothing back.
    /// </summary>
    [DmsService(typeof(IInboundDocumentTypePersistenceService))]
    public sealed class InboundDocumentTypePersistenceService : IInboundDocumentTypePersistenceService
    {
        private readonly DmsDataModelAccess<IInboundDocumentType> _inboundDocumentTypes = new DmsDataModelAccess<IInboundDocumentType>();

        public void InsertInboundDocumentType(IInboundDocumentType inboundDocumentType)
        {
            _inboundDocumentTypes.Insert(inboundDocumentType);
        }

        /// <summary>
        /// Removes every row. Together with InsertInboundDocumentType, the whole list can be
        /// replaced by deleting first and then inserting each type.
        /// </summary>
        public void DeleteAllInboundDocumentTypes()
        {
            _inboundDocumentTypes.DeleteAll();
        }
    }
}
