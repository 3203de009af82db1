namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    /// <summary>
    /// Interface for a master data transfer service
    /// for Downstream Archiving
    /// </summary>
    /// <version>1.0</version>
    public interface IDownstreamArchivingMasterDataTransferService
    {
        /// <summary>
        /// copies the client
        /// </summary>
        /// <param name="clientNumber">the client Number</param>
        /// <returns>1 in case of being successfull and 0 if not</returns>
        /// <version>1.0</version>
        int GetClient(string clientNumber);

        /// <summary>
        /// copies the order.
        /// </summary>
        /// <param name="yearNumber">the year number</param>
        /// <returns>1 in case of being successfull and 0 if not</returns>
        /// <version>1.0</version>
        int GetOrder(string yearNumber);

        /// <summary>
        /// copies the casefile.
        /// </summary>
        /// <param name="registerNr">the Register Number</param>
        /// <returns>1 in case of being successfull and 0 if not</returns>
        /// <version>1.0</version>
        int GetCaseFile(string registerNr);
    }
}
