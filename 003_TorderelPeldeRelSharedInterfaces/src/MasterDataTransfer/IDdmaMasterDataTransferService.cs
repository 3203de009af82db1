namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    /// <summary>
    /// Interface for a master data transfer service
    /// for the new Ddma version (Winfa7)
    /// </summary>
    /// <version>1.0</version>
    public interface IDdmaMasterDataTransferService
    {
        /// <summary>
        /// copies the client
        /// </summary>
        /// <param name="clientNumber">the Client Number</param>
        /// <returns>true in case of being successfull</returns>
        /// <version>1.0</version>
        bool GetClient(string clientNumber);

        /// <summary>
        /// copies the order
        /// </summary>
        /// <param name="yearNumber">the Year Number</param>
        /// <returns>true in case of being successfull</returns>
        /// <version>1.0</version>
        bool GetOrder(string yearNumber);

        /// <summary>
        /// copies the casefile
        /// </summary>
        /// <param name="registerNr">the Register Number</param>
        /// <returns>true in case of being successfull</returns>
        /// <version>1.0</version>
        bool GetCaseFile(string registerNr);
    }
}
