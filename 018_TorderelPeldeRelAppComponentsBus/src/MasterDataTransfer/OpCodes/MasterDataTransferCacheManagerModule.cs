/*
 * Holds the trace codes for the transfer cache, numbered in name order from 1.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Thirty-eight codes are built by Create when the type is first used. All share the domain,
    /// the value 9, the inherited COMPONENT and this MODULE and take no tags, so only the number
    /// separates them. The numbering follows the names alone, not any grouping by entity:
    /// AddUnitToCache is 10 while UnitCacheCheckMaxElementsCount is 38.
    /// </summary>
    public sealed class MasterDataTransferCacheManagerModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessMasterDataTransferCacheManager;

        /// <summary>
        /// Create reads only constants and its argument, so the textual order in which the static
        /// fields initialize has no effect on their values.
        /// </summary>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        /// The numbers run without gaps from 1 to 38; a new name placed by name order would shift
        /// the literals of every code after it.
        /// </summary>
        public static readonly OPCode AddBranchToCache = Create(1);

        public static readonly OPCode AddClientToCache = Create(2);

        public static readonly OPCode AddClientToSddCache = Create(3);

        public static readonly OPCode AddCompanyToCache = Create(4);

        public static readonly OPCode AddCompanyToCacheAndSddCache = Create(5);

        public static readonly OPCode AddCostCentreToCache = Create(6);

        public static readonly OPCode AddOrderToCache = Create(7);

        public static readonly OPCode AddOrderToSddCache = Create(8);

        public static readonly OPCode AddSubjectGroupToCache = Create(9);

        public static readonly OPCode AddUnitToCache = Create(10);

        public static readonly OPCode BranchCacheCheckMaxElementsCount = Create(11);

        /// <summary>
        /// ClearAllCompanyCache (12) and ClearAllUnitCache (13) sort ahead of ClearBranchCache (14)
        /// because "All" precedes "Branch".
        /// </summary>
        public static readonly OPCode ClearAllCompanyCache = Create(12);

        public static readonly OPCode ClearAllUnitCache = Create(13);

        public static readonly OPCode ClearBranchCache = Create(14);

        public static readonly OPCode ClearClerkCache = Create(15);

        public static readonly OPCode ClearClientCache = Create(16);

        public static readonly OPCode ClearCostCentreCache = Create(17);

        public static readonly OPCode ClearOrderCache = Create(18);

        public static readonly OPCode ClearSubjectGroupCache = Create(19);

        public static readonly OPCode ClientCacheCheckMaxElementsCount = Create(20);

        public static readonly OPCode CompanyCacheCheckMaxElementsCount = Create(21);

        public static readonly OPCode CostCentreCacheCheckMaxElementsCount = Create(22);

        public static readonly OPCode GetBranchByGuid = Create(23);

        public static readonly OPCode GetClerkByGuidFromDataProvider = Create(24);

        public static readonly OPCode GetClientByGuid = Create(25);

        public static readonly OPCode GetCompanyByGuid = Create(26);

        public static readonly OPCode GetCostCentreByGuid = Create(27);

        public static readonly OPCode GetOrderByYearNumber = Create(28);

        public static readonly OPCode GetSubjectGroupByGuid = Create(29);

        public static readonly OPCode GetUnitByNumber = Create(30);

        public static readonly OPCode InitAllClerksFromDataProvider = Create(31);

        public static readonly OPCode OrderCacheCheckMaxElementsCount = Create(32);

        /// <summary>
        /// The SddCache lookups sort under S, apart from the Add codes that mention SddCache, which
        /// took 3, 5 and 8.
        /// </summary>
        public static readonly OPCode SddCacheContainsClient = Create(33);

        public static readonly OPCode SddCacheContainsOrder = Create(34);

        public static readonly OPCode SubjectGroupCacheCheckMaxElementsCount = Create(35);

        public static readonly OPCode TransferClients = Create(36);

        public static readonly OPCode TransferOrders = Create(37);

        public static readonly OPCode UnitCacheCheckMaxElementsCount = Create(38);
        #endregion
    }
}
