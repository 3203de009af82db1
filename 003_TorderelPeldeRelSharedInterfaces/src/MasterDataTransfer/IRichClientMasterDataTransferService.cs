namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    /// <summary>
    /// Interface for a RichClient MasterDataTransferService
    /// </summary>
    /// <version>1.0</version>
    public interface IRichClientMasterDataTransferService
    {
        /// <summary>
        /// Retrieves the master data for a client during a copy process
        /// </summary>
        /// <param name="options">the browsing options</param>
        /// <returns>true in case the data was copied successfully</returns>
        /// <version>1.0</version>
        bool GetClient(RichClientBrowsingOptions options);

        /// <summary>
        /// Retrieves the master data for an order during a copy process
        /// </summary>
        /// <param name="options">the browsing options</param>
        /// <returns>true in case the data was copied successfully</returns>
        /// <version>1.0</version>
        bool GetOrder(RichClientBrowsingOptions options);

        /// <summary>
        /// Retrieves the master data for a cose file during a copy process
        /// </summary>
        /// <param name="options">the browsing options</param>
        /// <returns>true in case the data was copied successfully</returns>
        /// <version>1.0</version>
        bool GetCaseFile(RichClientBrowsingOptions options);
    }
}
