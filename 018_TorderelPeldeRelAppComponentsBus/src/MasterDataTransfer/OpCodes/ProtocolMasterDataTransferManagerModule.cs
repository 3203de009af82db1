/*
 * Holds the trace codes for the transfer protocol, numbered in name order from 1.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Four codes are built by Create with the shared domain, the value 9, the inherited COMPONENT
    /// and this MODULE, and no tags. In name order CheckKzProtokollSet takes 1 and WriteDuration
    /// takes 4.
    /// </summary>
    public sealed class ProtocolMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessProtocolMasterDataTransferManager;

        /// <summary>
        /// The tags parameter is never passed below, so it stays OPCodeTags.None.
        /// </summary>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        public static readonly OPCode CheckKzProtokollSet = Create(1);

        public static readonly OPCode CloseProtocol = Create(2);

        public static readonly OPCode InitProtocol = Create(3);

        public static readonly OPCode WriteDuration = Create(4);
        #endregion
    }
}
