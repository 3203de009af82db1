/*
 * Holds the trace codes for copying units into the DMS, numbered in name order from 1.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Eight codes are built once by Create with the shared domain, the value 9, the inherited
    /// COMPONENT, this MODULE and the default tags. Number 2 for ExecuteMasterDataTransfer matches
    /// the other transfer modules, so only MODULE tells them apart.
    /// </summary>
    public sealed class UnitMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessUnitMasterDataTransferManager;

        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        /// DeleteDuplicateUnitsByNumber sorts first and so takes 1.
        /// </summary>
        public static readonly OPCode DeleteDuplicateUnitsByNumber = Create(1);

        public static readonly OPCode ExecuteMasterDataTransfer = Create(2);

        public static readonly OPCode GetUnit = Create(3);

        public static readonly OPCode GetUnitList = Create(4);

        public static readonly OPCode SaveUnitToDms = Create(5);

        public static readonly OPCode SetRelevantData = Create(6);

        public static readonly OPCode TransferMultipleUnits = Create(7);

        public static readonly OPCode TransferSingleUnit = Create(8);
        #endregion
    }
}
