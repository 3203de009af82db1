/*
 * Holds the trace codes for the transfer helper, numbered in name order from 1.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// A single code, DumpXml, is built by Create from the shared domain, the value 9, the
    /// inherited COMPONENT and this MODULE, with number 1 and OPCodeTags.None.
    /// </summary>
    public sealed class MasterDataTransferHelperModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessMasterDataTransferHelper;

        /// <summary>
        /// Any further code would be another field calling Create with the next free number.
        /// </summary>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        public static readonly OPCode DumpXml = Create(1);
        #endregion
    }
}
