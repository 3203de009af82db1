/*
 * Writes the inbound types (N_PE_ART).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the IInboundTypePersistenceService. It has no read methods, only insert and
    /// delete-all.
    /// </summary>
    [DmsService(typeof(IInboundTypePersistenceService))]
    public sealed class InboundTypePersistenceService : IInboundTypePersistenceService
    {
        private readonly DmsDataModelAccess<IInboundType> _inboundTypes = new DmsDataModelAccess<IInboundType>();

        public void InsertInboundType(IInboundType inboundType)
        {
            _inboundTypes.Insert(inboundType);
        }

        /// <summary>
        /// Empties the table, so a full list can be written afresh by inserting each type
        /// afterwards.
        /// </summary>
        public void DeleteAllInboundTypes()
        {
            _inboundTypes.DeleteAll();
        }
    }
}
