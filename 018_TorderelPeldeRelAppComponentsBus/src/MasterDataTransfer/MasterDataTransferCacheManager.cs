/*
 * Serves companies, branches, subject groups, cost centres, clients, orders, units and clerks from
 * per-instance dictionaries. On a miss it falls back to the DMS persistence services, or to the
 * lawyer data provider for clerks, and throws when the record is absent there. The company,
 * client, order and unit getters can first run a master data transfer for the key through the
 * matching transfer manager. A second set of dictionaries, the Sdd caches, records which keys were
 * already sent, so each key is transferred at most once until ClearCache. Object caches are capped
 * at MaxCacheCount and emptied whole when full, while the Sdd caches are never trimmed. Services,
 * dictionaries and empty placeholder objects are all created lazily on first access, and
 * ClearCache drops them together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using ICompany = Torderel.PeldeRel.Shared.Interfaces.DomainModel.ICompany;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Registered under IMasterDataTransferCacheManager. Every cache below is instance state, so
    /// its lifetime is that of this object, and ClearCache is the only member that resets all of it
    /// at once.
    /// </summary>
    [Service(typeof (IMasterDataTransferCacheManager))]
    public sealed class MasterDataTransferCacheManager : IMasterDataTransferCacheManager
    {
        /// <summary>
        /// Upper bound for each object cache: companies, branches, subject groups, cost centres,
        /// clients, orders and units. When a new key arrives and Count is already at 100, that
        /// cache is cleared first and then the key is added, so it drops to one entry. Overwriting
        /// an existing key never triggers the check. The Sdd sets and the clerk cache ignore this
        /// limit.
        /// </summary>
        private const int MaxCacheCount = 100;
        /// <summary>
        /// Service container from which every service below is resolved on first use. It is the
        /// only field set by the constructor, and ClearCache never resets it.
        /// </summary>
        private readonly WorkItem workItem;
        /// <summary>
        /// Backing fields for the lazily resolved services. ClearCache sets them to null, so the
        /// next property access resolves each one again from workItem.
        /// </summary>
        private IMasterDataTransferEnvironmentService _masterDataTransferEnvironmentService;
        private ICompanyAndStructureMasterDataTransferManager _companyAndStructureMasterDataTransferManager;
        private IClientMasterDataTransferManager _clientMasterDataTransferManager;
        private IOrderMasterDataTransferManager _orderMasterDataTransferManager;
        private IUnitMasterDataTransferManager _unitMasterDataTransferManager;
        private ILawyerDataProvider _lawyerDataProvider;
        private IBranchPersistenceService _branchPersistenceService;
        private ICompanyPersistenceService _companyPersistenceService;
        private ISubjectGroupPersistenceService _subjectGroupPersistenceService;
        private ICostCentrePersistenceService _costCentrePersistenceService;
        private IClientPersistenceService _clientPersistenceService;
        private IOrderPersistenceService _orderPersistenceService;
        private IUnitPersistenceService _unitPersistenceService;

        /// <summary>
        /// Backing fields for the placeholder objects returned when a getter receives an empty key.
        /// Each is created once by DmsServiceProvider.GetDto, and the same instance goes to every
        /// such caller until ClearCache.
        /// </summary>
        private ICompany _emptyCompany;
        private IBranch _emptyBranch;
        private ISubjectGroup _emptySubjectGroup;
        private ICostCentre _emptyCostCentre;
        private IClient _emptyClient;
        private IOrder _emptyOrder;
        private IUnit _emptyUnit;
        private IClerk _emptyClerk;

        /// <summary>
        /// Company objects keyed by parsed Guid. They are loaded from the company persistence
        /// service and capped by MaxCacheCount.
        /// </summary>
        private IDictionary<Guid, ICompany> _companyGuidCache;
        /// <summary>
        /// Company Guids already sent to a master data transfer. Key and value are the same Guid,
        /// so the dictionary acts as a set.
        /// </summary>
        private IDictionary<Guid, Guid> _companySddGuidCache;

        /// <summary>
        /// Branch objects keyed by parsed Guid. They are filled when a company is loaded and by
        /// GetBranchByGuid on a miss.
        /// </summary>
        private IDictionary<Guid, IBranch> _branchGuidCache;
        /// <summary>
        /// Branch Guids recorded as transferred, stored as upper-cased strings with the key equal
        /// to the value. Only AddCompanyToCacheAndSddCache fills this set, and only when it is
        /// called with addToSddCache true.
        /// </summary>
        private IDictionary<string, string> _branchSddGuidCache;

        /// <summary>
        /// Subject group objects keyed by parsed Guid. They are filled from company structures and
        /// by GetSubjectGroupByGuid.
        /// </summary>
        private IDictionary<Guid, ISubjectGroup> _subjectGroupGuidCache;
        /// <summary>
        /// Upper-cased subject group Guid strings recorded as transferred with their company, used
        /// as a set.
        /// </summary>
        private IDictionary<string, string> _subjectGroupSddGuidCache;

        /// <summary>
        /// Cost centre objects keyed by parsed Guid. They are filled from company structures and by
        /// GetCostCentreByGuid.
        /// </summary>
        private IDictionary<Guid, ICostCentre> _costCentreGuidCache;
        /// <summary>
        /// Upper-cased cost centre Guid strings recorded as transferred with their company, used as
        /// a set.
        /// </summary>
        private IDictionary<string, string> _costCentreSddGuidCache;

        /// <summary>
        /// Client objects keyed by the Guid the caller asked for, not by the Guid parsed from the
        /// returned record.
        /// </summary>
        private IDictionary<Guid, IClient> _clientGuidCache;
        /// <summary>
        /// Client Guids already transferred or explicitly marked through AddClientToSddCache.
        /// TransferClients filters its input against this set.
        /// </summary>
        private IDictionary<Guid, Guid> _clientGuidSddCache;

        /// <summary>
        /// Orders keyed by the year-number string exactly as passed in. The default string comparer
        /// is ordinal, so keys that differ in case or surrounding whitespace are separate entries.
        /// </summary>
        private IDictionary<string, IOrder> _orderCache;
        /// <summary>
        /// Year-number strings already transferred or marked, used as a set and compared ordinally
        /// like OrderCache.
        /// </summary>
        private IDictionary<string, string> _orderSddCache;

        /// <summary>
        /// Unit objects keyed by the parsed integer unit number.
        /// </summary>
        private IDictionary<int, IUnit> _unitNumberCache;
        /// <summary>
        /// Unit numbers already sent to a transfer, used as a set.
        /// </summary>
        private IDictionary<int, int> _unitNumberSddCache;

        /// <summary>
        /// Clerks keyed by Guid and filled from the lawyer data provider. Unlike the other object
        /// caches it has no size limit and no separate Sdd set; being present here already counts
        /// as loaded.
        /// </summary>
        private IDictionary<Guid, IClerk> _clerkSddCache;

        /// <summary>
        /// Only stores the work item and resolves no service here. A missing service therefore
        /// surfaces on the first member that needs it, not at construction.
        /// </summary>
        public MasterDataTransferCacheManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        private IBranchPersistenceService BranchPersistenceService
        {
            // Resolves the service from workItem on first use and keeps it until ClearCache nulls
            // the field. Every service property below follows the same pattern.
            get { return _branchPersistenceService ?? (_branchPersistenceService = workItem.Services.Get<IBranchPersistenceService>(true)); }
        }

        private ICompanyPersistenceService CompanyPersistenceService
        {
            get { return _companyPersistenceService ?? (_companyPersistenceService = workItem.Services.Get<ICompanyPersistenceService>(true)); }
        }

        private ISubjectGroupPersistenceService SubjectGroupPersistenceService
        {
            get { return _subjectGroupPersistenceService ?? (_subjectGroupPersistenceService = workItem.Services.Get<ISubjectGroupPersistenceService>(true)); }
        }

        private ICostCentrePersistenceService CostCentrePersistenceService
        {
            get { return _costCentrePersistenceService ?? (_costCentrePersistenceService = workItem.Services.Get<ICostCentrePersistenceService>(true)); }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get { return _clientPersistenceService ?? (_clientPersistenceService = workItem.Services.Get<IClientPersistenceService>(true)); }
        }

        private IOrderPersistenceService OrderPersistenceService
        {
            get { return _orderPersistenceService ?? (_orderPersistenceService = workItem.Services.Get<IOrderPersistenceService>(true)); }
        }

        private IUnitPersistenceService UnitPersistenceService
        {
            get { return _unitPersistenceService ?? (_unitPersistenceService = workItem.Services.Get<IUnitPersistenceService>(true)); }
        }

        private ICompanyAndStructureMasterDataTransferManager CompanyAndStructureMasterDataTransferManager
        {
            get { return _companyAndStructureMasterDataTransferManager ?? (_companyAndStructureMasterDataTransferManager = workItem.Services.Get<ICompanyAndStructureMasterDataTransferManager>(true)); }
        }

        private IClientMasterDataTransferManager ClientMasterDataTransferManager
        {
            get { return _clientMasterDataTransferManager ?? (_clientMasterDataTransferManager = workItem.Services.Get<IClientMasterDataTransferManager>(true)); }
        }

        private IOrderMasterDataTransferManager OrderMasterDataTransferManager
        {
            get { return _orderMasterDataTransferManager ?? (_orderMasterDataTransferManager = workItem.Services.Get<IOrderMasterDataTransferManager>(true)); }
        }

        private IUnitMasterDataTransferManager UnitMasterDataTransferManager
        {
            get { return _unitMasterDataTransferManager ?? (_unitMasterDataTransferManager = workItem.Services.Get<IUnitMasterDataTransferManager>(true)); }
        }

        private ILawyerDataProvider LawyerDataProvider
        {
            // Source of clerk data. Both clerk methods use it and bypass the persistence services
            // entirely.
            get { return _lawyerDataProvider ?? (_lawyerDataProvider = workItem.Services.Get<ILawyerDataProvider>(true)); }
        }

        private IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService
        {
            // Builds the DataTransferOptions for a single key or a list of keys, which every
            // transfer manager call below receives.
            get { return _masterDataTransferEnvironmentService ?? (_masterDataTransferEnvironmentService = workItem.Services.Get<IMasterDataTransferEnvironmentService>(true)); }
        }

        #region modulCache

        private ICompany EmptyCompany
        {
            // Placeholder returned by GetCompanyByGuid for a null or empty guid. The empty branch,
            // subject group, cost centre, client, order, unit and clerk below follow the same
            // pattern for their getters.
            get { return _emptyCompany ?? (_emptyCompany = DmsServiceProvider.GetDto<ICompany>()); }
        }

        private IBranch EmptyBranch
        {
            get { return _emptyBranch ?? (_emptyBranch = DmsServiceProvider.GetDto<IBranch>()); }
        }

        private ISubjectGroup EmptySubjectGroup
        {
            get { return _emptySubjectGroup ?? (_emptySubjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>()); }
        }

        private ICostCentre EmptyCostCentre
        {
            get { return _emptyCostCentre ?? (_emptyCostCentre = DmsServiceProvider.GetDto<ICostCentre>()); }
        }

        private IClient EmptyClient
        {
            get { return _emptyClient ?? (_emptyClient = DmsServiceProvider.GetDto<IClient>()); }
        }

        private IOrder EmptyOrder
        {
            get { return _emptyOrder ?? (_emptyOrder = DmsServiceProvider.GetDto<IOrder>()); }
        }

        private IUnit EmptyUnit
        {
            get { return _emptyUnit ?? (_emptyUnit = DmsServiceProvider.GetDto<IUnit>()); }
        }

        private IClerk EmptyClerk
        {
            get { return _emptyClerk ?? (_emptyClerk = DmsServiceProvider.GetDto<IClerk>()); }
        }

        #endregion modulCache

        #region cache

        private IDictionary<Guid, ICompany> CompanyGuidCache
        {
            // Each dictionary is created on first access through its property. The Clear helpers
            // therefore test the backing fields for null rather than going through these
            // properties, which would allocate an empty dictionary only to clear it.
            get { return _companyGuidCache ?? (_companyGuidCache = new Dictionary<Guid, ICompany>()); }
        }

        private IDictionary<Guid, Guid> CompanyGuidSddCache
        {
            get { return _companySddGuidCache ?? (_companySddGuidCache = new Dictionary<Guid, Guid>()); }
        }

        private IDictionary<Guid, IBranch> BranchGuidCache
        {
            get { return _branchGuidCache ?? (_branchGuidCache = new Dictionary<Guid, IBranch>()); }
        }

        private IDictionary<string, string> BranchGuidSddCache
        {
            get { return _branchSddGuidCache ?? (_branchSddGuidCache = new Dictionary<string, string>()); }
        }

        private IDictionary<Guid, ISubjectGroup> SubjectGroupGuidCache
        {
            get { return _subjectGroupGuidCache ?? (_subjectGroupGuidCache = new Dictionary<Guid, ISubjectGroup>()); }
        }

        private IDictionary<string, string> SubjectGroupGuidSddCache
        {
            get { return _subjectGroupSddGuidCache ?? (_subjectGroupSddGuidCache = new Dictionary<string, string>()); }
        }

        private IDictionary<Guid, ICostCentre> CostCentreGuidCache
        {
            get { return _costCentreGuidCache ?? (_costCentreGuidCache = new Dictionary<Guid, ICostCentre>()); }
        }

        private IDictionary<string, string> CostCentreSddGuidCache
        {
            get { return _costCentreSddGuidCache ?? (_costCentreSddGuidCache = new Dictionary<string, string>()); }
        }

        private IDictionary<Guid, IClient> ClientGuidCache
        {
            get { return _clientGuidCache ?? (_clientGuidCache = new Dictionary<Guid, IClient>()); }
        }

        private IDictionary<Guid, Guid> ClientGuidSddCache
        {
            get { return _clientGuidSddCache ?? (_clientGuidSddCache = new Dictionary<Guid, Guid>()); }
        }

        private IDictionary<string, IOrder> OrderCache
        {
            get { return _orderCache ?? (_orderCache = new Dictionary<string, IOrder>()); }
        }

        private IDictionary<string, string> OrderSddCache
        {
            get { return _orderSddCache ?? (_orderSddCache = new Dictionary<string, string>()); }
        }

        private IDictionary<int, IUnit> UnitNumberCache
        {
            get { return _unitNumberCache ?? (_unitNumberCache = new Dictionary<int, IUnit>()); }
        }

        private IDictionary<int, int> UnitNumberSddCache
        {
            get { return _unitNumberSddCache ?? (_unitNumberSddCache = new Dictionary<int, int>()); }
        }

        private IDictionary<Guid, IClerk> ClerkSddCache
        {
            get { return _clerkSddCache ?? (_clerkSddCache = new Dictionary<Guid, IClerk>()); }
        }

        #endregion

        #region private helperfunctions

        /// <summary>
        /// Loads a company from the DMS, fills its structures and caches it together with every
        /// branch, subject group and cost centre whose Guid is not blank. It throws when
        /// persistence returns null or a company whose Guid fails GuidEquals against the request.
        /// With addToSddCache true, each child Guid is also recorded upper-cased in its Sdd set. A
        /// child with an unparsable Guid still reaches that set but is then logged and skipped by
        /// AddBranchToCache and its siblings.
        /// </summary>
        private ICompany AddCompanyToCacheAndSddCache(Guid companyGuid, bool addToSddCache)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis,
                MasterDataTransferCacheManagerModule.AddCompanyToCacheAndSddCache, null,
                Namespace.TraceCategory, this))
            {
                // Always reads from persistence, even when the company is already cached, so any
                // cached entry is replaced with fresh data.
                var company = CompanyPersistenceService.GetCompanyByGuid(companyGuid);
                if (company == null || !company.Guid.GuidEquals(companyGuid.ToString()))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Company does not exist in DMS! Guid: {0}", companyGuid)));
                }
                // Has to run before the loops below, which iterate the Branches, SubjectGroups and
                // CostCentres of this same object.
                CompanyPersistenceService.FillStructures(company);
                AddCompanyToCache(company);
                foreach (var companyBranch in company.Branches)
                {
                    // Skips whitespace-only Guids here. AddBranchToCache only rejects null or
                    // empty ones and would log whitespace as an invalid Guid.
                    if (!String.IsNullOrWhiteSpace(companyBranch.Guid))
                    {
                        if (addToSddCache)
                        {
                            // Upper-casing gives a single key per Guid whatever case the
                            // persistence layer returns, for example "ab12" and "AB12" both become
                            // "AB12".
                            var branchGuid = companyBranch.Guid.ToUpperInvariant();
                            if (!BranchGuidSddCache.ContainsKey(branchGuid))
                            {
                                BranchGuidSddCache.Add(branchGuid, branchGuid);
                            }
                        }
                        // A new branch can trigger the size check, so a company with many branches
                        // may clear branches added earlier in this same loop.
                        AddBranchToCache(companyBranch);
                    }
                }
                foreach (var companySubjectGroup in company.SubjectGroups)
                {
                    if (!String.IsNullOrWhiteSpace(companySubjectGroup.Guid))
                    {
                        if (addToSddCache)
                        {
                            var subjectGroupGuid = companySubjectGroup.Guid.ToUpperInvariant();
                            if (!SubjectGroupGuidSddCache.ContainsKey(subjectGroupGuid))
                            {
                                SubjectGroupGuidSddCache.Add(subjectGroupGuid, subjectGroupGuid);
                            }
                        }
                        AddSubjectGroupToCache(companySubjectGroup);
                    }
                }
                foreach (var companyCostCentre in company.CostCentres)
                {
                    if (!String.IsNullOrWhiteSpace(companyCostCentre.Guid))
                    {
                        if (addToSddCache)
                        {
                            var costCentreGuid = companyCostCentre.Guid.ToUpperInvariant();
                            if (!CostCentreSddGuidCache.ContainsKey(costCentreGuid))
                            {
                                CostCentreSddGuidCache.Add(costCentreGuid, costCentreGuid);
                            }
                        }
                        AddCostCentreToCache(companyCostCentre);
                    }
                }
                // The returned object is the one now held in CompanyGuidCache, unless its own Guid
                // was empty or unparsable. In that case AddCompanyToCache logged and skipped it,
                // and the caller still receives it.
                return company;
            }
        }

        /// <summary>
        /// Caches an already loaded company under its parsed Guid. An empty Guid is logged as
        /// information and an invalid one as an error; both leave the cache untouched rather than
        /// throwing. An existing key is overwritten without a size check. For example, with 100
        /// companies cached, adding a 101st empties the cache and leaves only the new one.
        /// </summary>
        private void AddCompanyToCache(ICompany company)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddCompanyToCache, null, Namespace.TraceCategory, this))
            {
                // Null or empty Guid ends here. Whitespace-only text falls through to TryParse
                // below and is logged as an error.
                if (string.IsNullOrEmpty(company.Guid))
                {
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis, MasterDataTransferCacheManagerModule.AddCompanyToCache,
                        Namespace.TraceCategory,
                        "Empty guid for company: Id: {0}", company.Identifier);
                    return;
                }
                string guidAsString = company.Guid;
                Guid guid;
                if (!Guid.TryParse(guidAsString, out guid))
                {
                    DmsRecorder.RecordError(Reasons.CodeAnalysis, MasterDataTransferCacheManagerModule.AddCompanyToCache, Namespace.TraceCategory,
                       "No valid guid for company: Id: {0}, Guid: {1}", company.Identifier, company.Guid);
                    return;
                }
                // Replacing an entry keeps Count unchanged, which is why the size check is skipped
                // on this path.
                if (CompanyGuidCache.ContainsKey(guid))
                {
                    CompanyGuidCache[guid] = company;
                    return;
                }
                // Runs before Add so that the new entry survives the clearing.
                CompanyCacheDmsDbCheckMaxElementsCount();
                CompanyGuidCache.Add(guid, company);
            }
        }

        /// <summary>
        /// Empties both company dictionaries and skips those never created. Unlike ClearCache it
        /// leaves them allocated.
        /// </summary>
        private void ClearAllCompanyCache()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.ClearAllCompanyCache, null, Namespace.TraceCategory, this))
            {
                if (_companyGuidCache != null)
                {
                    _companyGuidCache.Clear();
                }
                if (_companySddGuidCache != null)
                {
                    _companySddGuidCache.Clear();
                }
            }
        }

        /// <summary>
        /// Applies the same rules as AddCompanyToCache to BranchGuidCache. A blank Guid is logged
        /// as information, an invalid one as an error, an existing key is overwritten, and a new
        /// key is added after the size check.
        /// </summary>
        private void AddBranchToCache(IBranch branch)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddBranchToCache, null, Namespace.TraceCategory, this))
            {
                if (string.IsNullOrEmpty(branch.Guid))
                {
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis, MasterDataTransferCacheManagerModule.AddBranchToCache,
                       Namespace.TraceCategory,
                       "Empty guid for branch: Id: {0}", branch.Identifier);
                    return;
                }

                string guidAsString = branch.Guid;
                Guid guid;
                if (!Guid.TryParse(guidAsString, out guid))
                {
                    DmsRecorder.RecordError(Reasons.CodeAnalysis, MasterDataTransferCacheManagerModule.AddBranchToCache, Namespace.TraceCategory,
                       "No valid guid for branch: Id: {0}, Guid: {1}", branch.Identifier, branch.Guid);
                    return;
                }
                if (BranchGuidCache.ContainsKey(guid))
                {
                    BranchGuidCache[guid] = branch;
                    return;
                }
                BranchCacheDmsDbCheckMaxElementsCount();
                BranchGuidCache.Add(guid, branch);
            }
        }

        /// <summary>
        /// Empties the branch objects and the upper-cased branch Sdd set. Only ClearCache calls it.
        /// </summary>
        private void ClearBranchCache()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.ClearBranchCache, null, Namespace.TraceCategory, this))
            {
                if (_branchGuidCache != null)
                {
                    _branchGuidCache.Clear();
                }
                if (_branchSddGuidCache != null)
                {
                    _branchSddGuidCache.Clear();
                }
            }
        }

        /// <summary>
        /// Applies the AddCompanyToCache rules to SubjectGroupGuidCache: log and skip bad Guids,
        /// overwrite known keys, size-check new ones.
        /// </summary>
        private void AddSubjectGroupToCache(ISubjectGroup subjectGroup)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddSubjectGroupToCache, null, Namespace.TraceCategory, this))
            {
                if (string.IsNullOrEmpty(subjectGroup.Guid))
                {
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis, MasterDataTransferCacheManagerModule.AddSubjectGroupToCache,
                        Namespace.TraceCategory,
                        "Empty guid for subjectGroup: Id: {0}", subjectGroup.Identifier);
                    return;
                }

                string guidAsString = subjectGroup.Guid;
                Guid guid;
                if (!Guid.TryParse(guidAsString, out guid))
                {
                    DmsRecorder.RecordError(Reasons.CodeAnalysis, MasterDataTransferCacheManagerModule.AddSubjectGroupToCache, Namespace.TraceCategory,
                        "No valid guid for subjectGroup: Id: {0}, Guid: {1}", subjectGroup.Identifier, subjectGroup.Guid);
                    return;
                }
                if (SubjectGroupGuidCache.ContainsKey(guid))
                {
                    SubjectGroupGuidCache[guid] = subjectGroup;
                    return;
                }
                SubjectGroupCacheDmsDbCheckMaxElementsCount();
                SubjectGroupGuidCache.Add(guid, subjectGroup);
            }
        }

        private void ClearSubjectGroupCache()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.ClearSubjectGroupCache, null, Namespace.TraceCategory, this))
            {
                if (_subjectGroupGuidCache != null)
                {
                    _subjectGroupGuidCache.Clear();
                }
                if (_subjectGroupSddGuidCache != null)
                {
                    _subjectGroupSddGuidCache.Clear();
                }
            }
        }

        /// <summary>
        /// Applies the AddCompanyToCache rules to CostCentreGuidCache: log and skip bad Guids,
        /// overwrite known keys, size-check new ones.
        /// </summary>
        private void AddCostCentreToCache(ICostCentre costCentre)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddCostCentreToCache, null, Namespace.TraceCategory, this))
            {
                if (string.IsNullOrEmpty(costCentre.Guid))
                {
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis, MasterDataTransferCacheManagerModule.AddCostCentreToCache,
                        Namespace.TraceCategory,
                        "Empty guid for costCentre: Id: {0}", costCentre.Identifier);
                    return;
                }

                string guidAsString = costCentre.Guid;
                Guid guid;
                if (!Guid.TryParse(guidAsString, out guid))
                {
                    DmsRecorder.RecordError(Reasons.CodeAnalysis, MasterDataTransferCacheManagerModule.AddCostCentreToCache, Namespace.TraceCategory,
                        "No valid guid for costCentre: Id: {0}, Guid: {1}", costCentre.Identifier, costCentre.Guid);
                    return;
                }
                if (CostCentreGuidCache.ContainsKey(guid))
                {
                    CostCentreGuidCache[guid] = costCentre;
                    return;
                }
                CostCentreCacheDmsDbCheckMaxElementsCount();
                CostCentreGuidCache.Add(guid, costCentre);
            }
        }

        private void ClearCostCentreCache()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.ClearCostCentreCache, null, Namespace.TraceCategory, this))
            {
                if (_costCentreGuidCache != null)
                {
                    _costCentreGuidCache.Clear();
                }
                if (_costCentreSddGuidCache != null)
                {
                    _costCentreSddGuidCache.Clear();
                }
            }
        }

        /// <summary>
        /// Unlike AddCompanyToCache, this takes a Guid and loads the client itself. It throws when
        /// persistence returns null or a record whose Guid fails GuidEquals. The entry is cached
        /// under the requested Guid and the loaded client is returned.
        /// </summary>
        private IClient AddClientToCache(Guid guid)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddClientToCache, null, Namespace.TraceCategory, this))
            {
                var client = ClientPersistenceService.GetClientByGuid(guid);
                if (client == null || !client.Guid.GuidEquals(guid.ToString()))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Client does not exist in DMS! Guid: {0}", guid)));
                }
                if (ClientGuidCache.ContainsKey(guid))
                {
                    ClientGuidCache[guid] = client;
                }
                else
                {
                    ClientCacheDmsDbCheckMaxElementsCount();
                    ClientGuidCache.Add(guid, client);
                }
                return client;
            }
        }

        /// <summary>
        /// Loads a unit by number and throws unless the returned unit's Number equals the request.
        /// For example, asking for 12 and receiving a unit numbered 120 throws. The unit is cached
        /// under the requested number and returned.
        /// </summary>
        private IUnit AddUnitToCache(int unitNumber)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddUnitToCache, null, Namespace.TraceCategory, this))
            {
                var unit = UnitPersistenceService.GetUnitByNumber(unitNumber);
                if (unit == null || unit.Number != unitNumber)
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Unit does not exist in DMS! Number: {0}", unitNumber)));
                }
                if (UnitNumberCache.ContainsKey(unitNumber))
                {
                    UnitNumberCache[unitNumber] = unit;
                }
                else
                {
                    UnitCacheDmsDbCheckMaxElementsCount();
                    UnitNumberCache.Add(unitNumber, unit);
                }
                return unit;
            }
        }

        /// <summary>
        /// Called only before a new key is added. At Count &gt;= MaxCacheCount the whole object
        /// cache is emptied rather than one entry evicted. The company Sdd set stays intact, so a
        /// later refresh for an already transferred company skips the transfer and just reloads
        /// from persistence.
        /// </summary>
        private void CompanyCacheDmsDbCheckMaxElementsCount()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis,
                MasterDataTransferCacheManagerModule.CompanyCacheCheckMaxElementsCount,
                null, Namespace.TraceCategory, this))
            {
                if (CompanyGuidCache.Count >= MaxCacheCount)
                {
                    CompanyGuidCache.Clear();
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis,
                        MasterDataTransferCacheManagerModule.CompanyCacheCheckMaxElementsCount,
                        Namespace.TraceCategory,
                        "ClearCompanyCache executed.");
                }
            }
        }

        /// <summary>
        /// Same whole-cache reset for branches. Example: with 100 branches cached, a company
        /// bringing three new ones clears the cache on the first, and it ends with three entries.
        /// </summary>
        private void BranchCacheDmsDbCheckMaxElementsCount()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis,
                MasterDataTransferCacheManagerModule.BranchCacheCheckMaxElementsCount,
                null, Namespace.TraceCategory, this))
            {
                if (BranchGuidCache.Count >= MaxCacheCount)
                {
                    BranchGuidCache.Clear();
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis,
                        MasterDataTransferCacheManagerModule.BranchCacheCheckMaxElementsCount,
                        Namespace.TraceCategory,
                        "ClearBranchCache executed.");
                }
            }
        }

        /// <summary>
        /// Same whole-cache reset for subject groups. The subject group Sdd set is left untouched.
        /// </summary>
        private void SubjectGroupCacheDmsDbCheckMaxElementsCount()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis,
                MasterDataTransferCacheManagerModule.SubjectGroupCacheCheckMaxElementsCount,
                null, Namespace.TraceCategory, this))
            {
                if (SubjectGroupGuidCache.Count >= MaxCacheCount)
                {
                    SubjectGroupGuidCache.Clear();
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis,
                        MasterDataTransferCacheManagerModule.SubjectGroupCacheCheckMaxElementsCount,
                        Namespace.TraceCategory,
                        "ClearSubjectGroupCache executed.");
                }
            }
        }

        /// <summary>
        /// Same whole-cache reset for cost centres. The cost centre Sdd set is left untouched.
        /// </summary>
        private void CostCentreCacheDmsDbCheckMaxElementsCount()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis,
                MasterDataTransferCacheManagerModule.CostCentreCacheCheckMaxElementsCount,
                null, Namespace.TraceCategory, this))
            {
                if (CostCentreGuidCache.Count >= MaxCacheCount)
                {
                    CostCentreGuidCache.Clear();
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis,
                        MasterDataTransferCacheManagerModule.CostCentreCacheCheckMaxElementsCount,
                        Namespace.TraceCategory,
                        "ClearCostCentreCache executed.");
                }
            }
        }

        /// <summary>
        /// Same whole-cache reset for clients. ClientGuidSddCache is kept, so transferred clients
        /// are not sent again; they are only reloaded from the DMS.
        /// </summary>
        private void ClientCacheDmsDbCheckMaxElementsCount()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis,
                MasterDataTransferCacheManagerModule.ClientCacheCheckMaxElementsCount,
                null, Namespace.TraceCategory, this))
            {
                if (ClientGuidCache.Count >= MaxCacheCount)
                {
                    ClientGuidCache.Clear();
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis,
                        MasterDataTransferCacheManagerModule.ClientCacheCheckMaxElementsCount,
                        Namespace.TraceCategory,
                        "ClearClientCache executed.");
                }
            }
        }

        /// <summary>
        /// Same whole-cache reset for orders. OrderSddCache is kept, so transferred year numbers
        /// are not sent again.
        /// </summary>
        private void OrderCacheDmsDbCheckMaxElementsCount()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis,
                MasterDataTransferCacheManagerModule.OrderCacheCheckMaxElementsCount,
                null, Namespace.TraceCategory, this))
            {
                if (OrderCache.Count >= MaxCacheCount)
                {
                    OrderCache.Clear();
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis,
                        MasterDataTransferCacheManagerModule.OrderCacheCheckMaxElementsCount,
                        Namespace.TraceCategory,
                        "ClearOrderCache executed.");
                }
            }
        }

        /// <summary>
        /// Same whole-cache reset for units. UnitNumberSddCache is kept, so transferred unit
        /// numbers are not sent again.
        /// </summary>
        private void UnitCacheDmsDbCheckMaxElementsCount()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis,
                MasterDataTransferCacheManagerModule.UnitCacheCheckMaxElementsCount,
                null, Namespace.TraceCategory, this))
            {
                if (UnitNumberCache.Count >= MaxCacheCount)
                {
                    UnitNumberCache.Clear();
                    DmsRecorder.RecordInformation(Reasons.CodeAnalysis,
                        MasterDataTransferCacheManagerModule.UnitCacheCheckMaxElementsCount,
                        Namespace.TraceCategory,
                        "ClearUnitCache executed.");
                }
            }
        }

        /// <summary>
        /// Empties client objects and the client Sdd set, so every client becomes eligible for
        /// transfer again.
        /// </summary>
        private void ClearAllClientCache()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.ClearClientCache, null, Namespace.TraceCategory, this))
            {
                if (_clientGuidCache != null)
                {
                    _clientGuidCache.Clear();
                }
                if (_clientGuidSddCache != null)
                {
                    _clientGuidSddCache.Clear();
                }
            }
        }

        /// <summary>
        /// Empties order objects and the order Sdd set, so every year number becomes eligible for
        /// transfer again.
        /// </summary>
        private void ClearAllOrderCache()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.ClearOrderCache, null, Namespace.TraceCategory, this))
            {
                if (_orderCache != null)
                {
                    _orderCache.Clear();
                }
                if (_orderSddCache != null)
                {
                    _orderSddCache.Clear();

                }
            }
        }

        /// <summary>
        /// Empties unit objects and the unit Sdd set.
        /// </summary>
        private void ClearAllUnitCache()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.ClearAllUnitCache, null, Namespace.TraceCategory, this))
            {
                if (_unitNumberCache != null)
                {
                    _unitNumberCache.Clear();
                }
                if (_unitNumberSddCache != null)
                {
                    _unitNumberSddCache.Clear();
                }
            }
        }

        /// <summary>
        /// Also called by InitAllClerksFromDataProvider just before it refills the cache from the
        /// provider.
        /// </summary>
        private void ClearClerkCache()
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.ClearClerkCache, null, Namespace.TraceCategory, this))
            {
                if (_clerkSddCache != null)
                {

                    _clerkSddCache.Clear();
                }
            }
        }
        #endregion

        /// <summary>
        /// Clears the complete Cache
        /// </summary>
        public void ClearCache()
        {
            // Empties every dictionary first, and the nulling below then discards them. After this
            // call every property recreates its dictionary, placeholder or service on next access,
            // so keys transferred before will be transferred again when a refresh is requested.
            ClearAllCompanyCache();
            ClearBranchCache();
            ClearSubjectGroupCache();
            ClearCostCentreCache();
            ClearAllClientCache();
            ClearAllOrderCache();
            ClearAllUnitCache();
            ClearClerkCache();

            /* Warning: After this point GetCompanyByGuid will create a new Cache */
            _companyGuidCache = null;
            _companySddGuidCache = null;

            _branchGuidCache = null;
            _branchSddGuidCache = null;

            _subjectGroupGuidCache = null;
            _subjectGroupSddGuidCache = null;

            _costCentreGuidCache = null;
            _costCentreSddGuidCache = null;

            _clientGuidCache = null;
            _clientGuidSddCache = null;

            _orderCache = null;
            _orderSddCache = null;

            _unitNumberCache = null;
            _unitNumberSddCache = null;

            _clerkSddCache = null;

            // Dropping the placeholders means that an empty-key request after this call gets a new
            // instance from DmsServiceProvider.GetDto.
            _emptyCompany = null;
            _emptyBranch = null;
            _emptySubjectGroup = null;
            _emptyCostCentre = null;
            _emptyClient = null;
            _emptyOrder = null;
            _emptyUnit = null;
            _emptyClerk = null;


            // Services are resolved again from workItem on next use, taking whatever the container
            // supplies at that time.
            _masterDataTransferEnvironmentService = null;
            _companyAndStructureMasterDataTransferManager = null;
            _clientMasterDataTransferManager = null;
            _orderMasterDataTransferManager = null;
            _unitMasterDataTransferManager = null;
            _lawyerDataProvider = null;
            _branchPersistenceService = null;
            _companyPersistenceService = null;
            _subjectGroupPersistenceService = null;
            _costCentrePersistenceService = null;
            _clientPersistenceService = null;
            _orderPersistenceService = null;
            _unitPersistenceService = null;
        }

        /// <summary>
        /// Returns the cached company, optionally transferring it first. A null or empty guid
        /// yields the shared EmptyCompany, and an unparsable guid throws. The refresh path runs
        /// once per Guid until ClearCache, because the Guid is marked before the transfer whatever
        /// its outcome. A company missing from both the transfer and the DMS ends in the exception
        /// from AddCompanyToCacheAndSddCache.
        /// </summary>
        public ICompany GetCompanyByGuid(String guid, bool refreshDataFromDataProvider)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetCompanyByGuid, null, Namespace.TraceCategory, this))
            {
                // Only null or empty gets the placeholder. A whitespace-only string falls through
                // to Guid.TryParse and throws.
                if (String.IsNullOrEmpty(guid))
                {
                    return EmptyCompany;
                }

                Guid companyGuid;

                // Guid.TryParse accepts the usual textual forms, with or without braces and
                // hyphens, and they all map to the same key.
                if (!Guid.TryParse(guid, out companyGuid))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid Value: CompanyGuid: {0}", guid)));
                }
                // Marking before the transfer means that a failed or partial transfer is not
                // retried on the next request for this Guid.
                if (refreshDataFromDataProvider && !CompanyGuidSddCache.ContainsKey(companyGuid))
                {
                    CompanyGuidSddCache.Add(companyGuid, companyGuid);
                    var options = MasterDataTransferEnvironmentService.CreateOptionsForSingleCompanyOnly(companyGuid, refreshDataFromDataProvider);
                    // Passes no wait dialog; only the batch transfer methods forward one.
                    var result = CompanyAndStructureMasterDataTransferManager.ExecuteMasterDataTransfer(null, options);
                    // Success alone is not enough: exactly one record must have been transferred.
                    // Only then is the company reloaded from the DMS and its structures recorded
                    // in the Sdd sets.
                    if (result.ResultCode == ResultCode.Success && result.CountSuccessful == 1)
                    {
                        AddCompanyToCacheAndSddCache(companyGuid, true);
                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetCompanyByGuid,
                        Namespace.TraceCategory, "Company does not exist in SDD-Data! Guid: {0}", companyGuid);
                    }

                }
                ICompany company;
                // After a successful refresh the company was just cached, so the load in the else
                // branch runs only when refresh was off, already done or failed, when the size
                // check cleared it, or when its own Guid was unusable.
                if (CompanyGuidCache.ContainsKey(companyGuid))
                {
                    company = CompanyGuidCache[companyGuid];
                    DmsRecorder.RecordInformation(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetCompanyByGuid,
                    Namespace.TraceCategory, "Use Company from Cache Guid: {0}", companyGuid);
                }
                else
                {
                    // With addToSddCache false, a plain load caches the structures but does not
                    // mark them as transferred.
                    company = AddCompanyToCacheAndSddCache(companyGuid, false);
                }

                return company;
            }
        }

        /// <summary>
        /// Cache-first lookup with no transfer step. A miss loads from the branch persistence
        /// service and throws when nothing, or a record with a different Guid, comes back. Branches
        /// also enter this cache as a side effect of loading their company.
        /// </summary>
        public IBranch GetBranchByGuid(String guid)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetBranchByGuid, null, Namespace.TraceCategory, this))
            {
                if (String.IsNullOrEmpty(guid))
                {
                    return EmptyBranch;
                }

                Guid branchGuid;

                if (!Guid.TryParse(guid, out branchGuid))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid Value: BranchGuid: {0}", guid)));
                }

                IBranch branch;
                if (BranchGuidCache.ContainsKey(branchGuid))
                {
                    branch = BranchGuidCache[branchGuid];
                    DmsRecorder.RecordInformation(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetCompanyByGuid,
                        Namespace.TraceCategory, "Use Branch from Cache Guid: {0}", branchGuid);
                }
                else
                {
                    var dataBranch = BranchPersistenceService.GetBranchByGuid(branchGuid);
                    // Compares against the original string argument, while the cache key is the
                    // parsed Guid.
                    if (dataBranch == null || !dataBranch.Guid.GuidEquals(guid))
                    {
                        throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Branch does not exist in DMS! Guid: {0}", guid)));
                    }
                    branch = dataBranch;
                    // If the loaded branch's own Guid cannot be parsed, AddBranchToCache logs it
                    // and skips caching, yet the branch is still returned.
                    AddBranchToCache(branch);

                }

                return branch;
            }
        }

        /// <summary>
        /// Follows the cache-first flow of GetBranchByGuid for subject groups: placeholder for
        /// empty input, throw on an unparsable or unknown Guid, cache on a successful load.
        /// </summary>
        public ISubjectGroup GetSubjectGroupByGuid(String guid)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetSubjectGroupByGuid, null, Namespace.TraceCategory, this))
            {
                if (String.IsNullOrEmpty(guid))
                {
                    return EmptySubjectGroup;
                }

                Guid subjectGroupGuid;

                if (!Guid.TryParse(guid, out subjectGroupGuid))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid Value: SubjectGroupGuid: {0}", guid)));
                }

                ISubjectGroup subjectGroup;
                if (SubjectGroupGuidCache.ContainsKey(subjectGroupGuid))
                {
                    subjectGroup = SubjectGroupGuidCache[subjectGroupGuid];
                    DmsRecorder.RecordInformation(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetCompanyByGuid,
                        Namespace.TraceCategory, "Use SubjectGroup from Cache Guid: {0}", subjectGroupGuid);
                }
                else
                {
                    var dataSubjectGroup = SubjectGroupPersistenceService.GetSubjectGroupByGuid(subjectGroupGuid);
                    if (dataSubjectGroup == null || !dataSubjectGroup.Guid.GuidEquals(guid))
                    {
                        throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("SubjectGroup does not exist in DMS! Guid: {0}", guid)));
                    }
                    subjectGroup = dataSubjectGroup;
                    AddSubjectGroupToCache(subjectGroup);

                }

                return subjectGroup;
            }
        }

        /// <summary>
        /// Follows the cache-first flow of GetBranchByGuid for cost centres: placeholder for empty
        /// input, throw on an unparsable or unknown Guid, cache on a successful load.
        /// </summary>
        public ICostCentre GetCostCentreByGuid(String guid)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetCostCentreByGuid, null, Namespace.TraceCategory, this))
            {
                if (String.IsNullOrEmpty(guid))
                {
                    return EmptyCostCentre;
                }

                Guid costCentreGuid;

                if (!Guid.TryParse(guid, out costCentreGuid))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid Value: CostCentreGuid: {0}", guid)));
                }

                ICostCentre costCentre;
                if (CostCentreGuidCache.ContainsKey(costCentreGuid))
                {
                    costCentre = CostCentreGuidCache[costCentreGuid];
                    DmsRecorder.RecordInformation(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetCompanyByGuid,
                        Namespace.TraceCategory, "Use CostCentre from Cache Guid: {0}", costCentreGuid);
                }
                else
                {
                    var dataCostCentre = CostCentrePersistenceService.GetCostCentreByGuid(costCentreGuid);
                    if (dataCostCentre == null || !dataCostCentre.Guid.GuidEquals(guid))
                    {
                        throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("CostCentre does not exist in DMS! Guid: {0}", guid)));
                    }
                    costCentre = dataCostCentre;
                    AddCostCentreToCache(costCentre);

                }

                return costCentre;
            }
        }

        /// <summary>
        /// Transfers a batch of clients not yet marked in ClientGuidSddCache and appends the
        /// outcome to dataTransferResult.ClientResult. The caller's list is modified, because
        /// already marked Guids are removed from it. Example: five Guids with two marked leaves
        /// three, so the multiple-clients options are used. Success with CountSuccessful 3 records
        /// nothing, while CountSuccessful 2 logs a warning. Only a NoSuccess result marks the
        /// remaining Guids.
        /// </summary>
        public void TransferClients(IWaitDialog waitingDialog, IList<Guid> clientGuidList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.TransferClients, null, Namespace.TraceCategory, this))
            {
                // A null or empty list returns immediately without touching dataTransferResult.
                if (clientGuidList == null || clientGuidList.Count == 0)
                {
                    return;
                }
                if (ClientGuidSddCache.Count > 0)
                {
                    // Iterates the Sdd keys, not the list, so the list can be changed inside the
                    // loop. IList.Remove drops only the first occurrence, so a Guid listed twice
                    // keeps one copy.
                    foreach (var clientGuidFromSddCache in ClientGuidSddCache.Keys)
                    {
                        if (clientGuidList.Contains(clientGuidFromSddCache))
                        {
                            clientGuidList.Remove(clientGuidFromSddCache);
                        }
                    }
                }
                // Everything was already marked, so there is nothing to transfer and no result is
                // appended.
                if (clientGuidList.Count == 0)
                {
                    return;
                }

                DataTransferOptions options;
                // A single remaining Guid uses the single-client options; two or more use the
                // multiple-clients variant.
                if (clientGuidList.Count == 1)
                {
                    options = MasterDataTransferEnvironmentService.CreateOptionsForSingleClientOnlyForCache(clientGuidList[0], refreshReferencedDataFromDataProvider);
                }
                else
                {
                    options = MasterDataTransferEnvironmentService.CreateOptionsForMultipleClientsOnlyForCache(clientGuidList, refreshReferencedDataFromDataProvider);
                }
                // Forwards the wait dialog, unlike the single-item getters, which pass null.
                var result = ClientMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, options);
                dataTransferResult.ClientResult.AddResult(result);
                // Compares with the count after filtering, so already marked clients are not
                // counted as missing.
                if (result.ResultCode != ResultCode.Success || result.CountSuccessful != clientGuidList.Count)
                {
                    DmsRecorder.RecordWarning(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.TransferClients,
                    Namespace.TraceCategory, "Not all clients exists in SDD-Data or no Success: ResultCode : {0} CountSuccessful: {1} FilterGuidsCount: {2}",
                    result.ResultCode, result.CountSuccessful, clientGuidList.Count);

                    // A partial Success is only logged. Neither the missing nor the transferred
                    // clients are marked here, so all of them are sent again on the next call.
                    if (result.ResultCode == ResultCode.Error)
                    {
                        foreach (var clientGuidFromSddCache in clientGuidList)
                        {
                            if (!ClientGuidSddCache.ContainsKey(clientGuidFromSddCache))
                            {
                                ClientGuidSddCache.Add(clientGuidFromSddCache, clientGuidFromSddCache);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like GetCompanyByGuid for clients and also appends the transfer result to
        /// dataTransferResult.ClientResult. dataTransferResult must be non-null whenever a transfer
        /// actually runs; otherwise it is not used.
        /// </summary>
        public IClient GetClientByGuid(String guid, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
        {

            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetClientByGuid, null, Namespace.TraceCategory, this))
            {
                if (String.IsNullOrEmpty(guid))
                {
                    return EmptyClient;
                }

                Guid clientGuid;

                if (!Guid.TryParse(guid, out clientGuid))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid Value: ClientGuid: {0}", guid)));
                }

                if (refreshDataFromDataProvider && !ClientGuidSddCache.ContainsKey(clientGuid))
                {
                    // Marked before the transfer, so each Guid is sent at most once until
                    // ClearCache.
                    ClientGuidSddCache.Add(clientGuid, clientGuid);
                    var options = MasterDataTransferEnvironmentService.CreateOptionsForSingleClientOnlyForCache(clientGuid, refreshDataFromDataProvider);
                    var result = ClientMasterDataTransferManager.ExecuteMasterDataTransfer(null, options);
                    dataTransferResult.ClientResult.AddResult(result);
                    // Exactly one transferred client is required before the client is reloaded
                    // from the DMS.
                    if (result.ResultCode == ResultCode.Success && result.CountSuccessful == 1)
                    {
                        // The return value is not needed here, because the lookup below finds the
                        // entry that was just cached.
                        AddClientToCache(clientGuid);
                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetClientByGuid,
                            Namespace.TraceCategory, "Client does not exist in SDD-Data! Guid: {0}", clientGuid);
                    }
                }

                IClient client;
                if (ClientGuidCache.ContainsKey(clientGuid))
                {
                    client = ClientGuidCache[clientGuid];
                    DmsRecorder.RecordInformation(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetClientByGuid,
                    Namespace.TraceCategory, "Use Client from Cache Guid: {0}", clientGuid);
                }
                else
                {
                    // Throws if the client is in neither the cache nor the DMS.
                    client = AddClientToCache(clientGuid);
                }
                return client;
            }
        }

        /// <summary>
        /// Marks a client as transferred, so later refresh requests and TransferClients skip it. A
        /// null client or blank Guid is ignored, a non-blank but unparsable Guid throws, and
        /// repeated calls for the same Guid change nothing.
        /// </summary>
        public void AddClientToSddCache(IClient client)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddClientToSddCache, null, Namespace.TraceCategory, this))
            {
                // Uses IsNullOrWhiteSpace, unlike the getters' IsNullOrEmpty, so whitespace-only
                // Guids are silently ignored here instead of throwing.
                if (client == null || String.IsNullOrWhiteSpace(client.Guid))
                {
                    return;
                }
                string clientGuidAsString = client.Guid;
                Guid clientGuid;

                if (!Guid.TryParse(clientGuidAsString, out clientGuid))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid Value: ClientGuid: {0}", clientGuidAsString)));
                }

                if (!ClientGuidSddCache.ContainsKey(clientGuid))
                {
                    ClientGuidSddCache.Add(clientGuid, clientGuid);
                }
            }
        }

        /// <summary>
        /// Guid.Empty is answered false without a lookup and without setting a scope value.
        /// Otherwise the answer is also recorded as the trace scope's return value.
        /// </summary>
        public Boolean SddCacheContainsClient(Guid clientGuid)
        {
            using (var rs = DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.SddCacheContainsClient,
                    null, Namespace.TraceCategory, this))
            {
                if (clientGuid == Guid.Empty)
                {
                    return false;
                }
                var ret = ClientGuidSddCache.ContainsKey(clientGuid);
                rs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        /// Order counterpart of GetClientByGuid, keyed by the raw year-number string without
        /// parsing. Any non-empty string is accepted and used as is, both for OrderSddCache and
        /// OrderCache. The order transfer manager also receives dataTransferResult directly,
        /// besides the returned result being appended to OrderResult.
        /// </summary>
        public IOrder GetOrderByYearNumber(String yearNumber, Boolean refreshDataFromDataProvider,
            DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetOrderByYearNumber,
                    null, Namespace.TraceCategory, this))
            {
                // Only null or empty gets the placeholder. A whitespace-only year number is used
                // as a key.
                if (String.IsNullOrEmpty(yearNumber))
                {
                    return EmptyOrder;
                }
                if (refreshDataFromDataProvider && !OrderSddCache.ContainsKey(yearNumber))
                {
                    // Marked before the transfer, so a failed transfer for this year number is not
                    // repeated until ClearCache.
                    OrderSddCache.Add(yearNumber, yearNumber);
                    var options = MasterDataTransferEnvironmentService.CreateOptionsForSingleOrderOnlyForCache(yearNumber, refreshDataFromDataProvider);
                    var result = OrderMasterDataTransferManager.ExecuteMasterDataTransfer(null, options, dataTransferResult);
                    dataTransferResult.OrderResult.AddResult(result);
                    // Exactly one transferred order is required before the order is reloaded from
                    // the DMS into OrderCache.
                    if (result.ResultCode == ResultCode.Success && result.CountSuccessful == 1)
                    {
                        AddOrderToCache(yearNumber);
                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetOrderByYearNumber,
                            Namespace.TraceCategory, "Order does not exist in SDD-Data! YearNumber: {0}", yearNumber);
                    }
                }
                IOrder order;
                if (OrderCache.ContainsKey(yearNumber))
                {
                    order = OrderCache[yearNumber];
                    DmsRecorder.RecordInformation(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetOrderByYearNumber,
                    Namespace.TraceCategory, "Use Order from Cache YearNumber: {0}", yearNumber);
                }
                else
                {
                    // Throws when the DMS has no order for this year number.
                    order = AddOrderToCache(yearNumber);
                }
                return order;
            }
        }

        /// <summary>
        /// Marks an order's year number as transferred; null orders and blank year numbers are
        /// ignored. The string is stored verbatim, so it matches only the exact form later passed
        /// to GetOrderByYearNumber or TransferOrders.
        /// </summary>
        public void AddOrderToSddCache(IOrder order)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddOrderToSddCache, null, Namespace.TraceCategory, this))
            {
                if (order == null || String.IsNullOrWhiteSpace(order.YearNumber))
                {
                    return;
                }
                string yearNumber = order.YearNumber;

                if (!OrderSddCache.ContainsKey(yearNumber))
                {
                    OrderSddCache.Add(yearNumber, yearNumber);
                }
            }
        }

        /// <summary>
        /// Blank input returns false without a lookup and without recording a scope value.
        /// </summary>
        public Boolean SddCacheContainsOrder(String yearNumber)
        {
            using (var rs = DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.SddCacheContainsOrder, null, Namespace.TraceCategory, this))
            {
                if (String.IsNullOrWhiteSpace(yearNumber))
                {
                    return false;
                }
                var ret = OrderSddCache.ContainsKey(yearNumber);
                rs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        /// Applies the filtering and marking rules of TransferClients to year-number strings. The
        /// caller's list is shortened in place, the wait dialog is forwarded, and only a NoSuccess
        /// result marks the remaining year numbers.
        /// </summary>
        public void TransferOrders(IWaitDialog waitingDialog, IList<String> orderYearNumberList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.TransferOrders, null, Namespace.TraceCategory, this))
            {
                if (orderYearNumberList == null || orderYearNumberList.Count == 0)
                {
                    return;
                }
                if (OrderSddCache.Count > 0)
                {
                    foreach (var orderYearNumberFromSddCache in OrderSddCache.Keys)
                    {
                        if (orderYearNumberList.Contains(orderYearNumberFromSddCache))
                        {
                            orderYearNumberList.Remove(orderYearNumberFromSddCache);
                        }
                    }
                }

                if (orderYearNumberList.Count == 0)
                {
                    return;
                }
                DataTransferOptions options;
                // One remaining year number uses the single-order options; two or more use the
                // multiple-orders variant.
                if (orderYearNumberList.Count == 1)
                {
                    options = MasterDataTransferEnvironmentService.CreateOptionsForSingleOrderOnlyForCache(orderYearNumberList[0], refreshReferencedDataFromDataProvider);
                }
                else
                {
                    options = MasterDataTransferEnvironmentService.CreateOptionsForMultipleOrdersOnlyForCache(orderYearNumberList, refreshReferencedDataFromDataProvider);
                }
                var result = OrderMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, options, dataTransferResult);
                dataTransferResult.OrderResult.AddResult(result);
                // CountSuccessful must equal the filtered count. For example, three requested with
                // two successful logs a warning without marking anything.
                if (result.ResultCode != ResultCode.Success || result.CountSuccessful != orderYearNumberList.Count)
                {
                    DmsRecorder.RecordWarning(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.TransferOrders,
                        Namespace.TraceCategory, "Not all oders exists in KIS-Data or no Success: ResultCode : {0} CountSuccessful: {1} FilterYearNumbersCount: {2}",
                    result.ResultCode, result.CountSuccessful, orderYearNumberList.Count);

                    if (result.ResultCode == ResultCode.Error)
                    {
                        foreach (var orderYearNumberFromSddCache in orderYearNumberList)
                        {
                            if (!OrderSddCache.ContainsKey(orderYearNumberFromSddCache))
                            {
                                OrderSddCache.Add(orderYearNumberFromSddCache, orderYearNumberFromSddCache);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads an order by year number and throws when persistence returns null or a record whose
        /// YearNumber fails GuidEquals against the request. It caches under the requested string,
        /// overwriting an existing entry without a size check.
        /// </summary>
        private IOrder AddOrderToCache(string yearNumber)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.AddOrderToCache,
                    null, Namespace.TraceCategory, this))
            {
                var order = OrderPersistenceService.GetOrderByYearNumber(yearNumber);
                if (order == null || !order.YearNumber.GuidEquals(yearNumber))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Order does not exist in DMS! YearNumber: {0}", yearNumber)));
                }
                if (OrderCache.ContainsKey(yearNumber))
                {
                    OrderCache[yearNumber] = order;
                }
                else
                {
                    // New year numbers go through the size check first, so the 101st distinct
                    // order empties OrderCache before it is added.
                    OrderCacheDmsDbCheckMaxElementsCount();
                    OrderCache.Add(yearNumber, order);
                }
                return order;
            }
        }

        /// <summary>
        /// Unit counterpart of GetCompanyByGuid, keyed by int. The string is parsed with
        /// int.TryParse, so "12" and " 12 " both give 12, while "12.0" or a value beyond the Int32
        /// range throws. No DataTransferResult is taken, so unit transfer outcomes are only logged.
        /// </summary>
        public IUnit GetUnitByNumber(String number, bool refreshFromDataProvider)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetUnitByNumber,
                    null, Namespace.TraceCategory, this))
            {
                if (String.IsNullOrEmpty(number))
                {
                    return EmptyUnit;
                }

                int unitNumber;

                if (!int.TryParse(number, out unitNumber))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid Value: UnitNumber: {0}", number)));
                }

                if (refreshFromDataProvider && !UnitNumberSddCache.ContainsKey(unitNumber))
                {
                    // Marked before the transfer, so each unit number is sent at most once until
                    // ClearCache.
                    UnitNumberSddCache.Add(unitNumber, unitNumber);
                    var options = MasterDataTransferEnvironmentService.CreateOptionsForSingleUnitOnly(unitNumber, refreshFromDataProvider);
                    var result = UnitMasterDataTransferManager.ExecuteMasterDataTransfer(null, options);
                    // Exactly one transferred unit is required before the unit is reloaded from
                    // the DMS.
                    if (result.ResultCode == ResultCode.Success && result.CountSuccessful == 1)
                    {
                        AddUnitToCache(unitNumber);
                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetUnitByNumber,
                        Namespace.TraceCategory, "Unit does not exist in SDD-Data! UnitNumber: {0}", unitNumber);
                    }

                }

                IUnit unit;
                if (UnitNumberCache.ContainsKey(unitNumber))
                {
                    unit = UnitNumberCache[unitNumber];
                    DmsRecorder.RecordInformation(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetUnitByNumber,
                    Namespace.TraceCategory, "Use Unit from Cache UnitNumber: {0}", unitNumber);
                }
                else
                {
                    // Throws when the DMS has no unit with this number.
                    unit = AddUnitToCache(unitNumber);
                }
                return unit;
            }
        }

        /// <summary>
        /// Replaces the clerk cache with every clerk the lawyer data provider returns for the given
        /// format type. Clerks are fetched before the cache is cleared, so a failing fetch leaves
        /// the old entries in place. For duplicate Guids the first clerk is kept. An unparsable
        /// Guid throws mid-loop, leaving only the clerks added before it.
        /// </summary>
        public void InitAllClerksFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.InitAllClerksFromDataProvider, null, Namespace.TraceCategory, this))
            {
                // With CancellationToken.None, nothing here can cancel the fetch.
                var clerks = LawyerDataProvider.GetAllClerks(formatTypeResponsibleEmployeeOrPartner, CancellationToken.None);
                ClearClerkCache();
                foreach (var clerk in clerks)
                {
                    Guid clerkGuid;
                    if (!Guid.TryParse(clerk.Guid, out clerkGuid))
                    {
                        throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid ClerkGuid: {0}", clerk.Guid)));
                    }

                    if (!ClerkSddCache.ContainsKey(clerkGuid))
                    {
                        ClerkSddCache.Add(clerkGuid, clerk);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a clerk from ClerkSddCache or, on a miss, asks the lawyer data provider. The
        /// result is cached only when it is non-null and its Guid passes GuidEquals against the
        /// request. Otherwise a warning is logged and the provider's result is returned uncached,
        /// so the next call asks again. An empty guid returns the shared EmptyClerk, and an
        /// unparsable one throws.
        /// </summary>
        public IClerk GetClerkByGuidFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string guid)
        {
            using (DmsRecorder.RecordScope(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetClerkByGuidFromDataProvider,
                    null, Namespace.TraceCategory, this))
            {
                if (String.IsNullOrEmpty(guid))
                {
                    return EmptyClerk;
                }

                Guid clerkGuid;

                if (!Guid.TryParse(guid, out clerkGuid))
                {
                    throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(String.Format("Invalid Value: ClerkGuid: {0}", guid)));
                }
                IClerk clerk;
                // The cache key ignores the format type, so a clerk cached under one format type
                // is returned for requests with any other.
                if (!ClerkSddCache.ContainsKey(clerkGuid))
                {
                    clerk = LawyerDataProvider.GetClerkByGuid(formatTypeResponsibleEmployeeOrPartner, clerkGuid);
                    if (clerk != null && clerk.Guid.GuidEquals(guid))
                    {
                        ClerkSddCache.Add(clerkGuid, clerk);
                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetClerkByGuidFromDataProvider,
                       Namespace.TraceCategory, "Clerk does not exist in SDD-Data! ClerkGuid: {0}", clerkGuid);
                    }

                }
                else
                {
                    clerk = ClerkSddCache[clerkGuid];
                    DmsRecorder.RecordInformation(Reasons.CodeFunctionAnalysis, MasterDataTransferCacheManagerModule.GetClerkByGuidFromDataProvider,
                        Namespace.TraceCategory, "Use Clerk from Cache ClerkGuid: {0}", clerkGuid);
                }
                // On a miss this is whatever the provider returned, including null.
                return clerk;
            }
        }
    }
}
