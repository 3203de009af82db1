/*
 * Writes the outbound document types (N_PA_DOKUART).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(IOutboundDocumentTypePersistenceService))]
    public sealed class OutboundDocumentTypePersistenceService : IOutboundDocumentTypePersistenceService
    {
        /// <summary>
        /// One access object is created with each service instance and serves all its calls; it is
        /// typed to the DTO interface, not to a DTO class.
        /// </summary>
        private readonly DmsDataModelAccess<IOutboundDocumentType> _outboundDocumentTypes = new DmsDataModelAccess<IOutboundDocumentType>();

        public void InsertOutboundDocumentType(IOutboundDocumentType outboundDocumentType)
        {
            // The given DTO is handed on unchanged, with no null check or validation in this
            // class.
            _outboundDocumentTypes.Insert(outboundDocumentType);
        }

        public void DeleteAllOutboundDocumentTypes()
        {
            // Deletion is left wholly to the access object; this service keeps no state of its own
            // that would need resetting.
            _outboundDocumentTypes.DeleteAll();
        }
    }
}
