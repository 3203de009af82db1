using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation
{
    /// <summary>
    /// Presents data into the Saperion index mask.
    /// </summary>
    public interface IMaskDataPresetService
    {
        /// <summary>
        /// Sets the current saperion mask.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        void SetCurrentMask(object saperionMask);

        /// <summary>
        /// Gets the client/company data from the mask.
        /// </summary>
        /// <returns>The client data according to the mask.</returns>
        [Obsolete("Use the IMaskAdapter to access the current mask.")]
        IClient GetClientData();

        /// <summary>
        /// Sets the client.
        /// </summary>
        /// <param name="client">The client.</param>
        void SetClientData(IClient client);

        /// <summary>
        /// Sets the order data.
        /// </summary>
        /// <param name="order">The order.</param>
        void SetOrderData(IOrder order);

        /// <summary>
        /// Sets the casefile data.
        /// </summary>
        /// <param name="caseFile">The caseFile.</param>
        void SetCaseFileData(ICaseFile caseFile);
    }
}
