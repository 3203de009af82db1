/*
 * Holds the trace codes for copying inbound document types into the DMS, numbered in name order from 1.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Create builds four codes from the shared domain, the value 9, the inherited COMPONENT and
    /// this MODULE. ExecuteMasterDataTransfer gets 2 here just as in the other transfer modules, so
    /// MODULE alone separates them.
    /// </summary>
    public sealed class InboundDocumentTypeMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessInboundDocumentTypeMasterDataTransferManager;

        /// <summary>
        /// No field passes tags, so each code uses OPCodeTags.None.
        /// </summary>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        public static readonly OPCode Delete = Create(1);

        public static readonly OPCode ExecuteMasterDataTransfer = Create(2);

        public static readonly OPCode SaveInboundDocumentTypeToDms = Create(3);

        public static readonly OPCode SetRelevantData = Create(4);
        #endregion
    }
}
