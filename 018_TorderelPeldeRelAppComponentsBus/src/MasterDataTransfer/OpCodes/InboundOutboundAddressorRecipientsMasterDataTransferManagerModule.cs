/*
 * Provides one trace code, number 1, for the one-time copy of senders and recipients into the DMS.
 * Create binds it to this module, so it cannot be confused with code 1 of the other transfer
 * modules.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den InboundOutboundAddressorRecipientsMasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class InboundOutboundAddressorRecipientsMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Being const, this value is available before any static field initializer runs Create.
        /// </summary>
        private const Module MODULE = Module.BusinessInboundOutboundAddressorRecipientsMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Tags stays None for the only field.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für Absender/Empfänger einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        #endregion
    }
}
