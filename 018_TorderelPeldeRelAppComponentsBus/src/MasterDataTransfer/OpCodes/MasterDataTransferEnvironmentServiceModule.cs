/*
 * Holds the trace codes for the transfer environment checks, numbered in name order from 1.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Sixteen codes are built by Create from the shared domain, the value 9, the inherited
    /// COMPONENT and this MODULE, with no tags. Most names come in Possible and Selectable pairs,
    /// and the Possible name sorts first, so IsClientTransferPossible is 8 and
    /// IsClientTransferSelectable is 9. The addressor-recipient pair is the exception: Selectable
    /// takes 1 ahead of TransferPossible at 2, because "Selectable" sorts before
    /// "TransferPossible".
    /// </summary>
    public sealed class MasterDataTransferEnvironmentServiceModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessMasterDataTransferEnvironmentService;

        /// <summary>
        /// Each field passes a plain literal from 1 to 16, and the values stay fixed once the type
        /// initializes.
        /// </summary>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        public static readonly OPCode IsAddressorRecipientsIndividualSelectable = Create(1);

        public static readonly OPCode IsAddressorRecipientsIndividualTransferPossible = Create(2);

        /// <summary>
        /// The DateAvailable names sort before Possible and Selectable, so case files take 3, 4 and
        /// 5 and orders take 12, 13 and 14.
        /// </summary>
        public static readonly OPCode IsCaseFileTransferDateAvailable = Create(3);

        public static readonly OPCode IsCaseFileTransferPossible = Create(4);

        public static readonly OPCode IsCaseFileTransferSelectable = Create(5);

        public static readonly OPCode IsClientGroupTransferPossible = Create(6);

        public static readonly OPCode IsClientGroupTransferSelectable = Create(7);

        public static readonly OPCode IsClientTransferPossible = Create(8);

        public static readonly OPCode IsClientTransferSelectable = Create(9);

        public static readonly OPCode IsCompaniesAndStructuresTransferPossible = Create(10);

        public static readonly OPCode IsCompaniesAndStructuresTransferSelectable = Create(11);

        public static readonly OPCode IsOrderTransferDateAvailable = Create(12);

        public static readonly OPCode IsOrderTransferPossible = Create(13);

        public static readonly OPCode IsOrderTransferSelectable = Create(14);

        public static readonly OPCode IsPfbTransferPossible = Create(15);

        public static readonly OPCode IsPfbTransferSelectable = Create(16);
        #endregion
    }
}
