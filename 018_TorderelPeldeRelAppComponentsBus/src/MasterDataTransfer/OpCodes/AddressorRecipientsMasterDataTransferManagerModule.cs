/*
 * Holds the trace codes for copying addressor recipients into the DMS, numbered in name order from 1.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Create builds every code from the same fixed domain, the value 9, the inherited COMPONENT
    /// and this class's MODULE, so the codes differ only in the number passed in, and all six take
    /// the default OPCodeTags.None.
    /// </summary>
    public sealed class AddressorRecipientsMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessAddressorRecipientsMasterDataTransferManager;

        /// <summary>
        /// The numbers are literals, so adding a name in the middle while keeping name order means
        /// changing the literals of every later code and so their traced values.
        /// </summary>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        public static readonly OPCode Delete = Create(1);

        public static readonly OPCode ExecuteMasterDataTransfer = Create(2);

        public static readonly OPCode SaveAdressorRecipientToDms = Create(3);

        public static readonly OPCode SetRelevantData = Create(4);

        public static readonly OPCode TransferAllAddressorRecipients = Create(5);

        public static readonly OPCode TransferAllAddressorRecipientsIndividual = Create(6);
        #endregion
    }
}
