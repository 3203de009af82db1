/*
 * Reads and writes the addressors and recipients (N_ABS_EMPF).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Each service call below goes through the one data access object held in the field, typed by
    /// the addressor/recipient interface.
    /// </summary>
    [DmsService(typeof(IAddressorRecipientPersistenceService))]
    public sealed class AddressorRecipientPersistenceService : IAddressorRecipientPersistenceService
    {
        private readonly DmsDataModelAccess<IAddressorRecipient> _addressorRecipients = new DmsDataModelAccess<IAddressorRecipient>();

        public IAddressorRecipient GetAddressorRecipientByNumber(int number)
        {
            // ReadWhere filters on the column mapped to Number; FirstOrDefault yields null when no
            // row matches, and if several rows share the number only the first is returned.
            return _addressorRecipients.ReadWhere(_addressorRecipients.Column("Number"), number).FirstOrDefault();
        }

        public void InsertAddressorRecipient(IAddressorRecipient addressorRecipient)
        {
            _addressorRecipients.Insert(addressorRecipient);
        }

        public void UpdateAddressorRecipient(IAddressorRecipient addressorRecipient)
        {
            _addressorRecipients.Update(addressorRecipient);
        }

        public void DeleteAllAddressorRecipients()
        {
            // DeleteAll is called with no filter, so nothing here limits which rows it removes.
            _addressorRecipients.DeleteAll();
        }
    }
}
