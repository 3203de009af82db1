/*
 * Reads and writes the addressors and recipients of the DMS data model (N_ABS_EMPF).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IAddressorRecipientPersistenceService
    {
        IAddressorRecipient GetAddressorRecipientByNumber(int number);

        void InsertAddressorRecipient(IAddressorRecipient addressorRecipient);

        void UpdateAddressorRecipient(IAddressorRecipient addressorRecipient);

        void DeleteAllAddressorRecipients();
    }
}
