/*
 * Resolves services, data objects and COM servers from an interface's full name plus an optional
 * argument or context, trying ordered creation strategies until one yields a non-null object. For
 * services it tries a type-info cache, then metadata, which loads a .NET assembly or asks the DFL
 * environment manager and may load a plug-in first. For data objects it tries the same cache, then
 * an attribute scan of the DTO assembly, and wraps each result in a DmsDtoProxy. All strategy runs
 * share one lock, and each resolved type is cached so later calls skip metadata and reflection.
 * GetService also keeps created instances, one per key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Torderel.ConfigDB.Application;
using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Utilities;
using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes.ServiceProviderModule;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// All state is static and shared by the whole AppDomain, so every caller sees the same caches
    /// and the same environment manager.
    /// </summary>
    public static class DmsServiceProvider
    {
        #region Private Fields

        /// <summary>
        /// Guards strategy runs and both caches. Nested calls such as the DflEnvironmentManager
        /// getter calling GetService re-enter it on the same thread, which Monitor allows.
        /// </summary>
        private static readonly object LockObject = new object();

        /// <summary>
        /// Environment values are compared ordinally, so "net" or "dfl" in metadata match neither
        /// constant and yield no service.
        /// </summary>
        private const string EnvironmentDotNet = "NET";
        private const string EnvironmentDfl = "DFL";
        /// <summary>
        /// Compared with each loaded assembly's simple name, ignoring case, not its full display
        /// name.
        /// </summary>
        private const string DtoAssemblyName = "Torderel.PeldeRel.Shared.Base";
        /// <summary>
        /// Passed as the argument to GetService, so for a DTO interface "A.IFoo" the strategy is
        /// looked up under the key "A.IFoo_Initialization".
        /// </summary>
        private const string InitializationStrategyPostfix = "Initialization";

        /// <summary>
        /// Built once on first use. The list order is the lookup order, and the first non-null
        /// result wins.
        /// </summary>
        private static IEnumerable<Func<string, string, object>> _serviceCreationStrategies;
        private static IEnumerable<Func<string, string, object>> _dtoCreationStrategies;

        private static DmsServiceProviderMetadata _serviceMetadata;
        /// <summary>
        /// Shared by services and DTOs, keyed by MakeCacheKey(interface full name, argument or
        /// context). It stores types, not instances. DmsServiceProviderTypeInfo entries may be null
        /// for DTOs that were not found.
        /// </summary>
        private static IDictionary<string, DmsServiceProviderTypeInfo> _serviceTypeInfoCache;

        /// <summary>
        /// Holds service instances handed out by GetService, keyed the same way as the type-info
        /// cache.
        /// </summary>
        private static DmsServiceContainer _serviceCache;

        /// <summary>
        /// Obtained through GetService itself the first time a DFL-environment service is created.
        /// </summary>
        private static IDflEnvironmentManager _dflEnvironmentManager;

        #endregion

        // Stratety: serviceTypeInfoCacheLookup, metadataLookup, reflectionLookup
        #region Public Methods


        public static TService GetServiceComponent<TService>(string argument = null)
            where TService : class
        {
            TService service = default(TService);
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetServiceComponent, argument))
            {
                lock (LockObject)
                {
                    // Each call builds a new object. Nothing here stores the instance, so repeated
                    // calls return distinct objects unless a strategy returns a shared one.
                    foreach (var createServiceInstance in ServiceCreationStrategies)
                    {
                        // The "as" cast turns an object of another type into null, which lets the
                        // next strategy run instead of returning a mismatched object.
                        service = createServiceInstance(typeof(TService).FullName, argument) as TService;
                        if (service != null)
                            break;
                    }
                }
            }

            return service;
        }

        /// <summary>
        /// Unlike the generic overload, the result is not checked against serviceType, so whatever
        /// the first non-null strategy returns is handed back.
        /// </summary>
        public static object GetServiceComponent(Type serviceType, string argument = null)
        {
            object service = null;
            if (serviceType == null)
                throw new ArgumentNullException("serviceType", "serviceType is <null>");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetServiceComponent, "{0} | {1}", serviceType.Name, argument))
            {
                lock (LockObject)
                {
                    foreach (var createServiceInstance in ServiceCreationStrategies)
                    {
                        service = createServiceInstance(serviceType.FullName, argument);
                        if (service != null)
                            break;
                    }
                }
            }

            return service;
        }

        /// <summary>
        /// LazyInitializer.EnsureInitialized throws InvalidOperationException when the factory
        /// returns null, so an unresolved service surfaces here as an exception rather than a null
        /// result. Once target is set, no lookup happens.
        /// </summary>
        public static TService GetService<TService>(ref TService target, string argument = null)
            where TService : class
        {
            if (target == null)
                target = LazyInitializer.EnsureInitialized(ref target, () => GetService<TService>(argument));

            return target;
        }

        public static TService GetService<TService>(string argument = null)
            where TService : class
        {
            TService service;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetService, argument))
            {
                // With argument "x" the key is "A.IFoo_x". A null or empty argument gives plain
                // "A.IFoo", so both share one cached instance.
                string key = MakeCacheKey(typeof(TService).FullName, argument);
                lock (LockObject)
                {
                    // The lookup and the insert happen under the same lock, so two threads asking
                    // for the same key get one instance.
                    if (ServiceCache.ContainsServiceInstance(key))
                    {
                        service = ServiceCache.GetServiceInstance(key) as TService;
                        callerScope.RecordInformation("service TAKEN from cache!");
                    }
                    else
                    {
                        service = GetServiceComponent<TService>(argument);
                        callerScope.RecordInformation("NEW service created");

                        // A null result is not cached, so every later call for an unresolved key
                        // runs all strategies again.
                        if (service != null)
                        {
                            ServiceCache.AddServiceInstance(key, service);
                            callerScope.RecordInformation("ADDED to cache");
                        }
                    }
                }
                callerScope.RecordInformation("service = {0}", service != null ? service.ToString() : "<null");
            }
            return service;
        }

        /// <summary>
        /// Same caching as the generic overload, but the cached object is returned without any type
        /// check.
        /// </summary>
        public static object GetService(Type serviceType, string argument = null)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType", "serviceType is <null>");

            object service;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetService, argument))
            {
                string key = MakeCacheKey(serviceType.FullName, argument);
                lock (LockObject)
                {
                    if (ServiceCache.ContainsServiceInstance(key))
                    {
                        service = ServiceCache.GetServiceInstance(key);
                        callerScope.RecordInformation("service TAKEN from cache!");
                    }
                    else
                    {
                        service = GetServiceComponent(serviceType, argument);
                        callerScope.RecordInformation("NEW service created (based on info)");

                        if (service != null)
                        {
                            ServiceCache.AddServiceInstance(key, service);
                            callerScope.RecordInformation("ADDED to cache");
                        }
                    }
                }
                callerScope.RecordInformation("service = {0}", service != null ? service.ToString() : "<null");
            }

            return service;
        }

        /// <summary>
        /// Failures while reading the attribute or starting the server are recorded and give null.
        /// Only a null typeOfProxy throws.
        /// </summary>
        public static object GetLegacyComServerInstance(Type typeOfProxy)
        {
            object legacyComServer = null;
            if (typeOfProxy == null)
                throw new ArgumentNullException("typeOfProxy", "type-info of proxy is <null>");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetLegacyComServerInstance, typeOfProxy.FullName))
            {
                try
                {
                    // Reads the ProgID from a DmsLegacyProgIdAttribute on the proxy type. More
                    // than one such attribute makes SingleOrDefault throw, which the catch below
                    // records.
                    string legacyProgId = GetLegacyProgIdFromComProxyType(typeOfProxy);
                    if (!string.IsNullOrEmpty(legacyProgId))
                        legacyComServer = CreateComInstanceFromProgId(legacyProgId);
                    else
                        callerScope.RecordInformation("NO legacyProgId!");
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.GetLegacyComServerInstance, ex);
                }
            }

            return legacyComServer;
        }

        /// <summary>
        /// An empty string also throws ArgumentNullException here. Exceptions from COM activation
        /// are recorded and turn into a null result.
        /// </summary>
        public static object GetLegacyComServerInstance(string progId)
        {
            object legacyComServer = null;
            if (string.IsNullOrEmpty(progId))
                throw new ArgumentNullException("progId", "progId is <null> or empty!");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetLegacyComServerInstance, progId))
            {
                try
                {
                    legacyComServer = CreateComInstanceFromProgId(progId);
                    callerScope.RecordInformation("COM-server isntantiated.");
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.GetLegacyComServerInstance, ex);
                }
            }

            return legacyComServer;
        }

        public static TDto GetDto<TDto>(string context = null)
            where TDto : class
        {
            TDto dataTransferObject;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetDto, typeof(TDto).Name))
            {
                // Each call yields a new proxied object. DTO instances are never kept in
                // ServiceCache.
                dataTransferObject = GetDto(typeof (TDto), context) as TDto;

                callerScope.SetScopeReturnValue(dataTransferObject != null ? dataTransferObject.GetType().Name : "<null>");
            }

            return dataTransferObject;
        }

        public static TDto GetDto<TDto>(IDictionary<string, string> creationParams, string context = null)
            where TDto : class
        {
            TDto dataTransferObject;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetDto, typeof(TDto).Name))
            {
                dataTransferObject = GetDto(typeof (TDto), context) as TDto;
                // Runs after creation and outside the lock. If no DTO was found, InitializeDto
                // throws ArgumentNullException instead of returning null.
                InitializeDto(typeof (TDto), dataTransferObject, creationParams);

                callerScope.SetScopeReturnValue(dataTransferObject != null ? dataTransferObject.GetType().Name : "<null>");
            }

            return dataTransferObject;
        }

        /// <summary>
        /// The context plays the role the argument plays for services. It is matched against
        /// DmsDtoAttribute.Context and becomes part of the type-info cache key.
        /// </summary>
        public static object GetDto(Type typeOfDto, string context = null)
        {
            object dataTransferObject = null;
            if (typeOfDto == null)
                throw new ArgumentNullException("typeOfDto","typeOfDto is <null>!");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetDto, typeOfDto.Name))
            {
                lock (LockObject)
                {
                    // The cache strategy runs first, so after one reflection scan a given
                    // interface and context pair is served from ServiceTypeInfoCache.
                    foreach (var createDto in DtoCreationStrategies)
                    {
                        dataTransferObject = createDto(typeOfDto.FullName, context);
                        if (dataTransferObject != null)
                            break;
                    }
                }
                
                callerScope.SetScopeReturnValue(dataTransferObject != null ? dataTransferObject.GetType().Name : "<null>");
            }
            
            return dataTransferObject;
        }
        #endregion

        #region Private Properties
        private static IEnumerable<Func<string, string, object>> ServiceCreationStrategies
        {
            get
            {
                if (_serviceCreationStrategies == null)
                {
                    // The outer null check only skips the call once the field is set.
                    // EnsureInitialized publishes a single list even if two threads race.
                    LazyInitializer.EnsureInitialized(ref _serviceCreationStrategies,
                        () => new List<Func<string, string, object>>
                        {
                            CreateServiceInstanceFromTypeInfoCache,
                            CreateServiceInstanceFromMetadata,
                            CreateServiceInstanceFromReflection
                        });
                }
                return _serviceCreationStrategies;
            }

        }

        private static IEnumerable<Func<string, string, object>> DtoCreationStrategies
        {
            get
            {
                if (_dtoCreationStrategies == null)
                {
                    LazyInitializer.EnsureInitialized(ref _dtoCreationStrategies,
                        () => new List<Func<string, string, object>>
                        {
                            CreateDtoInstanceFromTypeInfoCache,
                            CreateDtoInstanceFromReflection
                        });
                }
                return _dtoCreationStrategies;
            }

        }

        private static DmsServiceProviderMetadata ServiceMetadata
        {
            get
            {
                if (_serviceMetadata == null)
                {
                    // EnsureInitialized throws InvalidOperationException if
                    // DeserializeServiceMetadata returns null, so missing metadata fails every
                    // metadata lookup.
                    LazyInitializer.EnsureInitialized(ref _serviceMetadata, DmsServiceProviderMetadata.DeserializeServiceMetadata);
                }
                return _serviceMetadata;
            }

        }

        private static IDictionary<string, DmsServiceProviderTypeInfo> ServiceTypeInfoCache
        {
            get
            {
                if (_serviceTypeInfoCache == null)
                {
                    LazyInitializer.EnsureInitialized(ref _serviceTypeInfoCache, () => new Dictionary<string, DmsServiceProviderTypeInfo>());
                }
                return _serviceTypeInfoCache;
            }
        }

        private static DmsServiceContainer ServiceCache
        {
            get
            {
                if (_serviceCache == null)
                {
                    LazyInitializer.EnsureInitialized(ref _serviceCache, () => new DmsServiceContainer());
                }
                return _serviceCache;
            }
        }

        private static IDflEnvironmentManager DflEnvironmentManager
        {
            get
            {
                // Resolves through the normal GetService path and its instance cache. This works
                // inside the lock because Monitor is re-entrant.
                if (_dflEnvironmentManager == null)
                    _dflEnvironmentManager = GetService<IDflEnvironmentManager>();
                return _dflEnvironmentManager;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates a new instance from a type cached earlier by AddToTypeInfoCache or by the DTO
        /// reflection scan. It returns null on a miss so the metadata strategy runs next.
        /// </summary>
        private static object CreateServiceInstanceFromTypeInfoCache(string key, string argument)
        {
            object serviceInstance = null;
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key", "key is <null> or empty!");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateServiceInstanceFromTypeInfoCache, key))
            {
                // Unlike the metadata lookup, which compares arguments exactly, this key treats a
                // null and an empty argument alike.
                string cacheKey = MakeCacheKey(key, argument);
                if (ServiceTypeInfoCache.ContainsKey(cacheKey))
                {
                    callerScope.RecordInformation("Cache-hit for {0}", cacheKey);
                    DmsServiceProviderTypeInfo typeInfo = ServiceTypeInfoCache[cacheKey];
                    // The DTO scan can store null entries in this shared dictionary, and a hit on
                    // such an entry also yields null here.
                    if (typeInfo != null && typeInfo.ServiceType != null)
                    {
                        callerScope.RecordInformation("Creating instance based on cache-type...");
                        serviceInstance = DmsBuilder.CreateInstance(typeInfo.ServiceType);
                    }
                    else
                    {
                        callerScope.RecordInformation("Cache-element is <null> / type is <null>");
                    }
                }

                callerScope.SetScopeReturnValue(serviceInstance);
            }

            return serviceInstance;
        }

        /// <summary>
        /// Looks up the entry for this key and argument in metadata and dispatches on its
        /// environment. A null result passes control to the next strategy.
        /// </summary>
        private static object CreateServiceInstanceFromMetadata(string key, string argument)
        {
            object serviceInstance = null;

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateServiceInstanceFromMetadata, key))
            {
                // A duplicate key and argument pair in metadata makes SingleOrDefault throw. That
                // exception is not caught here and reaches the GetService caller.
                DmsServiceProviderTypeInfo typeInfo = GetServiceTypeInfoFromMetadata(key, argument);
                if (typeInfo != null)
                {
                    callerScope.RecordInformation("serviceTypeInfo retrieved from metadata");
                    serviceInstance = CreateServiceInstance(typeInfo);
                }
                else
                {
                    callerScope.RecordInformation("NO serviceTypeInfo present in metadata");
                }
            }
            
            return serviceInstance;
        }

        private static object CreateServiceInstanceFromReflection(string key, string argument)
        {
            object serviceInstance = null;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateServiceInstanceFromReflection, key))
            {
                // The [DmsService] classes are looked for in the loaded assemblies first, then in
                // the shared base assembly loaded by name, then in the assemblies of the program's folder.
                foreach (Assembly serviceAssembly in GetServiceAssemblyCandidates())
                {
                    Type serviceType;
                    try
                    {
                        serviceType = GetServiceType(key, argument, serviceAssembly);
                    }
                    catch (Exception ex)
                    {
                        if (DmsExceptionHelper.IsSystemException(ex))
                            throw;
                        continue;
                    }

                    if (serviceType != null)
                    {
                        serviceInstance = DmsBuilder.CreateInstance(serviceType);
                        AddToTypeInfoCache(new DmsServiceProviderTypeInfo { Key = key, Argument = argument, Environment = EnvironmentDotNet, AssemblyName = serviceAssembly.GetName().Name }, serviceType);
                        break;
                    }
                }

                callerScope.SetScopeReturnValue(serviceInstance != null ? serviceInstance.GetType().FullName : "<null>");
            }

            return serviceInstance;
        }

        private static IEnumerable<Assembly> GetServiceAssemblyCandidates()
        {
            var searched = new HashSet<Assembly>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.IsDynamic && searched.Add(assembly))
                    yield return assembly;
            }

            Assembly baseAssembly = null;
            try
            {
                baseAssembly = DmsAssemblyLoader.LoadAssembly(DtoAssemblyName, null);
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                    throw;
            }
            if (baseAssembly != null && searched.Add(baseAssembly))
                yield return baseAssembly;

            foreach (string file in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                Assembly assembly = null;
                try
                {
                    assembly = Assembly.LoadFrom(file);
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;
                }
                if (assembly != null && searched.Add(assembly))
                    yield return assembly;
            }
        }

        /// <summary>
        /// Same lookup as the service cache strategy, but the new object is wrapped so callers
        /// receive the transparent proxy rather than the instance.
        /// </summary>
        private static object CreateDtoInstanceFromTypeInfoCache(string key, string argument)
        {
            object serviceInstance = null;
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key", "key is <null> or empty!");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateDtoInstanceFromTypeInfoCache, key))
            {
                string cacheKey = MakeCacheKey(key, argument);
                if (ServiceTypeInfoCache.ContainsKey(cacheKey))
                {
                    callerScope.RecordInformation("Cache-hit for {0}", cacheKey);
                    DmsServiceProviderTypeInfo typeInfo = ServiceTypeInfoCache[cacheKey];
                    if (typeInfo != null && typeInfo.ServiceType != null)
                    {
                        callerScope.RecordInformation("Creating instance based on cache-type...");
                        serviceInstance = DmsBuilder.CreateInstance(typeInfo.ServiceType);
                        // The proxy is built from the instance's runtime type, and only
                        // GetTransparentProxy's result leaves this method.
                        DmsDtoProxy proxy = new DmsDtoProxy(serviceInstance,serviceInstance.GetType());
                        serviceInstance = proxy.GetTransparentProxy();
                    }
                    else
                    {
                        callerScope.RecordInformation("Cache-element is <null> / type is <null>");
                    }
                }

                callerScope.SetScopeReturnValue(serviceInstance);
            }

            return serviceInstance;
        }

        /// <summary>
        /// Locates the DTO type by scanning the DTO assembly and caches the outcome. Any exception
        /// is recorded and yields null.
        /// </summary>
        private static object CreateDtoInstanceFromReflection(string key, string context)
        {
            object dto = null;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateDtoInstanceFromReflection, "{0} | {1}", key, context))
            {
                try
                {
                    // Null when no exported type carries a DmsDtoAttribute whose interface and
                    // context both match.
                    DmsServiceProviderTypeInfo serviceTypeInfo = GetDtoTypeInfo(key, context);
                    if (serviceTypeInfo != null)
                    {
                        dto = DmsBuilder.CreateInstance(serviceTypeInfo.ServiceType);
                        DmsDtoProxy proxy = new DmsDtoProxy(dto,dto.GetType());
                        dto = proxy.GetTransparentProxy();
                    }

                    // This runs even when serviceTypeInfo is null, recording a not-found result
                    // under the key. Dictionary.Add throws for a key already present, and the
                    // catch below records that.
                    ServiceTypeInfoCache.Add(MakeCacheKey(key, context), serviceTypeInfo);
                    callerScope.RecordInformation("DTO-type-info added to cache");
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.CreateDtoInstanceFromReflection, ex);
                }
            }

            return dto;
        }

        private static DmsServiceProviderTypeInfo GetDtoTypeInfo(string key, string context)
        {
            DmsServiceProviderTypeInfo dtoTypeInfo;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetDtoTypeInfo, "{0} | {1}", key, context))
            {
                // An already-loaded DTO assembly is used first. Only if none is found is it loaded
                // from the component's configured program path.
                Assembly dtoAssembly = GetDtoAssembly();
                if (dtoAssembly == null)
                    dtoAssembly = LoadDtoAssembly();

                dtoTypeInfo = GetDtoTypeInfoFromAssembly(dtoAssembly, key, context);

                callerScope.SetScopeReturnValue(dtoTypeInfo != null ? "OK":"<null>");
            }
            return dtoTypeInfo;
        }

        private static Assembly GetDtoAssembly()
        {
            Assembly assembly;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.GetDtoAssembly))
            {
                AppDomain currentAppDomain = AppDomain.CurrentDomain;
                try
                {
                    // Two loaded assemblies with this simple name make SingleOrDefault throw. The
                    // catch then returns null, so the caller falls back to LoadDtoAssembly.
                    assembly = currentAppDomain.GetAssemblies().Where(
                        loadedAssembly => String.Equals(loadedAssembly.GetName().Name, DtoAssemblyName,
                            StringComparison.OrdinalIgnoreCase)).SingleOrDefault();

                    callerScope.SetScopeReturnValue(assembly != null ? assembly.GetName().Name : "<null>");
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.GetDtoAssembly, ex);
                    assembly = null;
                }
            }
            return assembly;
        }

        private static Assembly LoadDtoAssembly()
        {
            Assembly assembly;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.LoadDtoAssembly))
            {
                // The location comes from the configuration database entry for component K0005199.
                assembly = DmsAssemblyLoader.LoadAssembly(DtoAssemblyName, DmsConfigDb.GetComponentProgPath(DmsComponentId.K0005199.ToString()));
            }
            return assembly;
        }
        
        private static DmsServiceProviderTypeInfo GetDtoTypeInfoFromAssembly(Assembly dtoAssembly, string key, string context)
        {
            DmsServiceProviderTypeInfo typeInfo = null;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.GetDtoTypeInfoFromAssembly, "{0} | {1}", key, context))
            {
                // Scans exported types in assembly order and stops at the first match, because
                // both loops break once typeInfo is set.
                foreach (Type type in dtoAssembly.GetExportedTypes())
                {
                    object[] attributes = type.GetCustomAttributes(typeof (DmsDtoAttribute), false);
                    foreach (DmsDtoAttribute serviceAttribute in attributes)
                    {
                        // The interface name is compared ignoring case. The context must also
                        // match, and String.Equals treats two nulls as equal but null and "" as
                        // different, so a null context only matches attributes with a null
                        // Context.
                        if (String.Equals(serviceAttribute.DtoInterfaceType.FullName, key, StringComparison.OrdinalIgnoreCase)
                            && String.Equals(serviceAttribute.Context, context, StringComparison.OrdinalIgnoreCase))
                        {
                            typeInfo = new DmsServiceProviderTypeInfo();
                            typeInfo.ServiceType = type;
                            typeInfo.Argument = context;
                            typeInfo.AssemblyName = dtoAssembly.GetName().Name;
                            break;
                        }
                    }
                    if (typeInfo != null)
                        break;
                }

                callerScope.SetScopeReturnValue(typeInfo != null ? typeInfo.ServiceType.Name : "<null>");
            }
            return typeInfo;
        }

        private static DmsServiceProviderTypeInfo GetServiceTypeInfoFromMetadata(string key, string argument)
        {
            // Key and argument are compared ordinally and case-sensitively, so an argument of null
            // does not match an entry whose Argument is "".
            return ServiceMetadata.TypeInfos.SingleOrDefault(
                typeInfo =>
                    string.Equals(typeInfo.Key, key, StringComparison.Ordinal) &&
                    string.Equals(typeInfo.Argument, argument, StringComparison.Ordinal));
        }

        /// <summary>
        /// Writes the resolved type into the metadata entry itself and caches that same object.
        /// Later calls for this key then bypass metadata, assembly loading and the attribute scan.
        /// </summary>
        private static void AddToTypeInfoCache(DmsServiceProviderTypeInfo serviceTypeInfo, Type serviceType)
        {
            if (serviceTypeInfo != null)
            {
                using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.AddToTypeInfoCache, serviceTypeInfo.Key))
                {
                    if (serviceType != null)
                    {
                        serviceTypeInfo.ServiceType = serviceType;
                        string cacheKey = MakeCacheKey(serviceTypeInfo.Key, serviceTypeInfo.Argument);
                        // An existing entry is kept, so the first resolved type for a key stays
                        // cached.
                        if (!ServiceTypeInfoCache.ContainsKey(cacheKey))
                        {
                            ServiceTypeInfoCache.Add(cacheKey, serviceTypeInfo);
                            callerScope.RecordInformation("cache entry for key {0} added",cacheKey);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins key and argument with an underscore. For example "A.IFoo" with "Initialization"
        /// gives "A.IFoo_Initialization", and "A.IFoo" with null or "" stays "A.IFoo".
        /// </summary>
        private static string MakeCacheKey(string key, string argument)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key", "key is <null> or empty");
            string cacheKey;
            if (!string.IsNullOrEmpty(argument))
            {
                cacheKey = string.Format("{0}_{1}", key, argument);
            }
            else
            {
                cacheKey = key;
            }
            return cacheKey;
        }

        private static object CreateServiceInstance(DmsServiceProviderTypeInfo serviceTypeInfo)
        {
            object serviceInstance = null;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateServiceInstance, serviceTypeInfo.Key))
            {
                // The default is written back into the metadata entry, so later reads of this
                // entry see "NET".
                if (string.IsNullOrEmpty(serviceTypeInfo.Environment))
                    serviceTypeInfo.Environment = EnvironmentDotNet;

                // Any environment other than exactly "NET" or "DFL" leaves the result null, and
                // the next strategy is tried.
                if (string.Equals(serviceTypeInfo.Environment, EnvironmentDotNet, StringComparison.Ordinal))
                    serviceInstance = CreateNetServiceInstance(serviceTypeInfo);
                else if (string.Equals(serviceTypeInfo.Environment, EnvironmentDfl, StringComparison.Ordinal))
                    serviceInstance = CreateDflServiceInstance(serviceTypeInfo);
            }
            return serviceInstance;
        }

        private static object CreateNetServiceInstance(DmsServiceProviderTypeInfo serviceTypeInfo)
        {
            object serviceInstance = null;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateNetServiceInstance, serviceTypeInfo.Key))
            {
                // AssemblyName must match a loaded assembly's full display name, otherwise the
                // assembly is loaded from AssemblyLocation.
                Assembly serviceAssembly = GetServiceAssembly(serviceTypeInfo.AssemblyName, serviceTypeInfo.AssemblyLocation);
                if (serviceAssembly != null)
                {
                    serviceInstance = CreateTheServiceInstance(serviceTypeInfo, serviceAssembly);
                }
                else
                {
                    callerScope.RecordInformation("service-assembly NOT loaded!");
                }
            }
            return serviceInstance;
        }

        /// <summary>
        /// Asks the DFL environment manager for the service. If it has none and allows further
        /// search, it loads the configured plug-in and asks once more.
        /// </summary>
        private static object CreateDflServiceInstance(DmsServiceProviderTypeInfo serviceTypeInfo)
        {
            object serviceInstance = null;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateDflServiceInstance, serviceTypeInfo.Key))
            {
                bool continueSearch = true;
                // When the entry requires it, a false result from GuardSecurityPlugin ends the
                // lookup with null before the environment is asked.
                if (serviceTypeInfo.NukoRequired)
                    continueSearch = DflEnvironmentManager.GuardSecurityPlugin();

                if (continueSearch)
                {
                    // Runs before the first request so that a component plug-in named in metadata
                    // is prepared. Other plug-in types do nothing here.
                    GuardConfiguredComponentPlugIn(serviceTypeInfo);
                    
                    // The manager reports through continueSearch whether loading a plug-in may
                    // still produce the service. A false value keeps the null result.
                    serviceInstance = DflEnvironmentManager.GetService(serviceTypeInfo.Key, out continueSearch);
                    callerScope.RecordInformation("continueSearch = {0}", continueSearch);
                    if (serviceInstance == null && continueSearch)
                    {
                        // A plug-in load is attempted only when both name and location are given,
                        // which TriggerLoadOfDflPlugIn also requires.
                        if (!string.IsNullOrEmpty(serviceTypeInfo.PlugInName) && !string.IsNullOrEmpty(serviceTypeInfo.PlugInLocation))
                        {
                            TriggerLoadOfDflPlugIn(serviceTypeInfo);
                            serviceInstance = DflEnvironmentManager.GetService(serviceTypeInfo.Key, out continueSearch);
                        }
                        else
                        {
                            callerScope.RecordInformation("NO plugin-info given! (service is <null>)");
                        }
                    }
                }
                callerScope.SetScopeReturnValue(serviceInstance != null ? serviceInstance.ToString() : "<null>");
            }
            return serviceInstance;
        }
        
        private static void GuardConfiguredComponentPlugIn(DmsServiceProviderTypeInfo serviceTypeInfo)
        {
            if (serviceTypeInfo == null)
                throw new ArgumentNullException("serviceTypeInfo", "serviceTypeinfo is <null>");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.GuardConfiguredComponentPlugIn, serviceTypeInfo.PlugInType))
            {
                // The plug-in type text is parsed with an AssemblyPlugIn default, so only an
                // explicit "ComponentPlugIn" triggers the guard.
                DflPlugInType plugInType = GetDflPlugInType(serviceTypeInfo.PlugInType);
                callerScope.RecordInformation(plugInType.ToString());
                if (plugInType == DflPlugInType.ComponentPlugIn)
                {
                    DflEnvironmentManager.GuardComponentPlugIn(serviceTypeInfo.PlugInName, serviceTypeInfo.PlugInLocation);
                }
            }
        }

        private static void TriggerLoadOfDflPlugIn(DmsServiceProviderTypeInfo serviceTypeInfo)
        {
            if (serviceTypeInfo == null)
                throw new ArgumentNullException("serviceTypeInfo", "serviceTypeInfo is <null>!");
            if (string.IsNullOrEmpty(serviceTypeInfo.PlugInName))
                throw new ArgumentException("serviceTypeInfo.PlugInName is <null>!");
            if (string.IsNullOrEmpty(serviceTypeInfo.PlugInLocation))
                throw new ArgumentException("serviceTypeInfo.PlugInLocation is <null>!");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.TriggerLoadOfDflPlugIn, "{0} | {1}",serviceTypeInfo.PlugInName, serviceTypeInfo.PlugInLocation))
            {
                DflPlugInType plugInType = GetDflPlugInType(serviceTypeInfo.PlugInType);
                // Tokens in the location are resolved and written back into the metadata entry, so
                // later loads of this entry use the resolved path.
                serviceTypeInfo.PlugInLocation = DmsTokenResolver.ResolveTokens(serviceTypeInfo.PlugInLocation);

                DflEnvironmentManager.LoadPlugIn(serviceTypeInfo.PlugInName, serviceTypeInfo.PlugInLocation, plugInType);
                callerScope.RecordInformation("plugin '{0}' loaded.", serviceTypeInfo.PlugInName);
            }
        }

        private static DflPlugInType GetDflPlugInType(string plugInTypeText)
        {
            DflPlugInType plugInType = DflPlugInType.None;

            // Enum.IsDefined with a string is case-sensitive, so "ComponentPlugIn" parses while
            // "componentplugin" does not and falls to the default below.
            if (!string.IsNullOrEmpty(plugInTypeText) && Enum.IsDefined(typeof(DflPlugInType), plugInTypeText))
                plugInType = (DflPlugInType)Enum.Parse(typeof(DflPlugInType), plugInTypeText);

            // Missing, unknown or explicitly "None" text therefore all become AssemblyPlugIn.
            if (plugInType == DflPlugInType.None)
                plugInType = DflPlugInType.AssemblyPlugIn;

            return plugInType;
        }

        private static Assembly GetServiceAssembly(string assemblyName, string location)
        {
            Assembly serviceAssembly;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.GetServiceAssembly, assemblyName))
            {
                // Matching uses the full display name, ignoring case. More than one match makes
                // SingleOrDefault throw, and this method has no catch.
                serviceAssembly =
                    AppDomain.CurrentDomain.GetAssemblies()
                        .Where(
                            assembly => string.Equals(assembly.FullName, assemblyName, StringComparison.OrdinalIgnoreCase))
                        .SingleOrDefault();

                // DmsAssemblyLoader is only asked when the assembly is not yet in the AppDomain.
                if (serviceAssembly == null)
                {

                    serviceAssembly = DmsAssemblyLoader.LoadAssembly(assemblyName, location);
                    callerScope.SetScopeReturnValue(serviceAssembly);
                }
            }
            return serviceAssembly;
        }

        /// <summary>
        /// Finds the attributed type, creates it through DmsBuilder and caches the type. Errors are
        /// recorded and rethrown to the GetService caller.
        /// </summary>
        private static object CreateTheServiceInstance(DmsServiceProviderTypeInfo serviceTypeInfo, Assembly serviceAssembly)
        {
            object serviceInstance = null;
            if (serviceTypeInfo == null)
                throw new ArgumentNullException("serviceTypeInfo", "serviceTypeInfo is <null>!");

            if (serviceAssembly == null)
                throw new ArgumentNullException("serviceAssembly", "serviceAssembly is <null>!");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.CreateTheServiceInstance, serviceTypeInfo.Key))
            {
                try
                {
                    Type serviceType = GetServiceType(serviceTypeInfo.Key, serviceTypeInfo.Argument, serviceAssembly);
                    if (serviceType != null)
                    {
                        serviceInstance = DmsBuilder.CreateInstance(serviceType);
                        // Caching happens only after the instance was created, so a type whose
                        // construction throws is never cached.
                        AddToTypeInfoCache(serviceTypeInfo, serviceType);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.CreateTheServiceInstance, ex);
                    // Rethrown, unlike the COM and DTO paths, which swallow errors and return
                    // null.
                    throw;
                }
            }

            return serviceInstance;
        }

        private static Type GetServiceType(string key, string argument, Assembly serviceAssembly)
        {
            Type serviceType = null;

            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key", "key is <null> or empty!");

            if (serviceAssembly == null)
                throw new ArgumentNullException("serviceAssembly", "serviceAssembly is <null>!");
            
            using (var callerScope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.GetServiceType, key))
            {

                // Each exported type's DmsServiceAttribute entries are compared with the key,
                // ignoring case.
                foreach (Type type in serviceAssembly.GetExportedTypes())
                {
                    object[] attributes = type.GetCustomAttributes(typeof (DmsServiceAttribute), false);
                    if (attributes.Length > 0)
                    {
                        foreach (DmsServiceAttribute serviceAttribute in attributes)
                        {
                            if (serviceAttribute.Key.Equals(key, StringComparison.OrdinalIgnoreCase))
                            {
                                // With an argument, the attribute's Argument must also match,
                                // ignoring case. Without one, any attribute with a matching key is
                                // accepted, whatever its Argument.
                                if (!string.IsNullOrEmpty(argument))
                                {
                                    if (!string.Equals(argument, serviceAttribute.Argument, StringComparison.OrdinalIgnoreCase))
                                        continue;

                                    serviceType = type;
                                    callerScope.RecordInformation("service-type {0} found WITH argument {1}!",
                                        type.FullName, argument);
                                    // The break leaves the attribute loop, and the scan of the
                                    // remaining types then stops at this first matching type.
                                    break;
                                }
                                else
                                {
                                    serviceType = type;
                                    callerScope.RecordInformation("service-type {0} found WITHOUT argument!", type.FullName);
                                    break;
                                }
                            }
                        }
                    }
                    if (serviceType != null)
                        break;
                }
            }
            return serviceType;
        }

        private static void InitializeDto(Type dtoInterfaceType, object dataTransferObject, IDictionary<string, string> creationParams)
        {
            if (dtoInterfaceType == null)
                throw new ArgumentNullException("dtoInterfaceType", "dtoInterfaceType is <null>");
            if (dataTransferObject == null)
                throw new ArgumentNullException("dataTransferObject", "dataTransferObject is <null>");

            using (DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.InitializeDto,"{0} | {1}", dtoInterfaceType.Name, dataTransferObject.GetType().Name))
            {
                // Objects that do not implement IInitializable receive neither the parameters nor
                // a strategy call.
                if (dataTransferObject is IInitializable)
                {
                    (dataTransferObject as IInitializable).SetCreationParams(creationParams);

                    // SetCreationParams runs first, then an optional strategy registered for the
                    // interface with argument "Initialization". A missing strategy just leaves the
                    // parameters stored.
                    IInitializationStrategy initializationStrategy = GetInitializationStrategy(dtoInterfaceType);
                    if (initializationStrategy != null)
                    {
                        initializationStrategy.InitializeInstance(dataTransferObject, creationParams);
                    }
                }
            }
        }

        private static IInitializationStrategy GetInitializationStrategy(Type dtoInterfaceType)
        {
            if (dtoInterfaceType == null)
                throw new ArgumentNullException("dtoInterfaceType", "dtoInterfaceType instance is <null>");

            IInitializationStrategy initializationStrategy;
            using (var callerScope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.GetInitializationStrategy, dtoInterfaceType.Name))
            {

                // Goes through GetService, so the strategy is created once per DTO interface and
                // reused for every later DTO of that interface.
                initializationStrategy = GetService(dtoInterfaceType, InitializationStrategyPostfix) as IInitializationStrategy;

                callerScope.RecordInformation(initializationStrategy != null ? initializationStrategy.GetType().Name : "<null>");

            }
            return initializationStrategy;
        }

        private static string GetLegacyProgIdFromComProxyType(Type typeOfProxy)
        {
            string legacyProgId = null;
            if (typeOfProxy == null)
                throw new ArgumentNullException("typeOfProxy", "typeOfProxy is <null>");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.GetLegacyProgIdFromComProxyType, typeOfProxy.FullName))
            {
                // Reads the attribute declared directly on the proxy type, not an inherited one.
                DmsLegacyProgIdAttribute legacyProgIdAttribute =
                    typeOfProxy.GetCustomAttributes(typeof(DmsLegacyProgIdAttribute), false).Where(
                        attribute => attribute != null).Select(
                            attribute => attribute as DmsLegacyProgIdAttribute).SingleOrDefault();

                if (legacyProgIdAttribute != null)
                    legacyProgId = legacyProgIdAttribute.LegacyProgId;
                else
                    callerScope.RecordInformation("legacyProgIdAttribute NOT found!");
                callerScope.SetScopeReturnValue(legacyProgId);
            }
            return legacyProgId;
        }
        
        private static object CreateComInstanceFromProgId(string legacyProgId)
        {
            dynamic legacyComServer = null;
            if (string.IsNullOrEmpty(legacyProgId))
                throw new ArgumentNullException("legacyProgId", "legacyProgId is <null> or empty!");

            using (var callerScope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.CreateComInstanceFromProgId, legacyProgId))
            {
                // GetTypeFromProgID returns null for an unregistered ProgID, so that case is
                // recorded instead of thrown.
                Type type = ProgIdActivator.GetTypeFromProgID(legacyProgId);
                // Activator.CreateInstance on the COM type activates the server. COM failures
                // propagate to the public callers, which record them.
                if (type != null)
                    legacyComServer = Activator.CreateInstance(type);
                else
                    callerScope.RecordInformation("NO type-info of COM-server!");
                callerScope.SetScopeReturnValue(legacyComServer != null ? legacyComServer.ToString() : "<null>");
            }
            return legacyComServer;
        }
        #endregion
    }
}
