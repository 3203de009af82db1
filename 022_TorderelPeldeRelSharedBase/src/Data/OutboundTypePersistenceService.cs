/*
 * Writes the outbound types (N_PA_ART).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(IOutboundTypePersistenceService))]
    public sealed class OutboundTypePersistenceService : IOutboundTypePersistenceService
    {
        /// <summary>
        /// Built with the service instance and reused by both methods below.
        /// </summary>
        private readonly DmsDataModelAccess<IOutboundType> _outboundTypes = new DmsDataModelAccess<IOutboundType>();

        public void InsertOutboundType(IOutboundType outboundType)
        {
            // The DTO passes through as given; nothing here checks it for null.
            _outboundTypes.Insert(outboundType);
        }

        public void DeleteAllOutboundTypes()
        {
            // The whole deletion runs through the same shared access object.
            _outboundTypes.DeleteAll();
        }
    }
}
