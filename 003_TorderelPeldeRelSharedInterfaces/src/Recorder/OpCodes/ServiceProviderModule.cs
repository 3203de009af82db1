/*
 * Lists the traced operations of service and DTO creation. Each one is an operation code built
 * from the same domain, application, component and module parts, and they differ only in their own
 * number. Each public field is created once during the type's static initialization through the
 * private factory, so callers use the fields instead of building codes themselves.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class ServiceProviderModule : SharedLayerComponent
    {
        const SharedLayerComponent.Module MODULE = Module.ServiceProvider;

        /// <summary>
        /// Every code here carries the application Dms, which is member 9 of the application list,
        /// and the module ServiceProvider, which is member 1. Tags default to none, and no field
        /// here passes any.
        /// </summary>
        private static OPCode Create (int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DmsDomain.DOMAIN, (short)DmsDomain.Application.Dms, (short)COMPONENT, (short)MODULE, code, tags);
        }

        /// <summary>
        /// Numbers run from 1 to 27 with no gaps or repeats. A repeated number would make two names
        /// indistinguishable in the trace, so a new operation takes 28.
        /// </summary>
        public static readonly OPCode GetServiceComponent = Create(1);
        public static readonly OPCode CreateServiceInstanceFromTypeInfoCache = Create(2);
        public static readonly OPCode CreateServiceInstanceFromMetadata = Create(3);
        public static readonly OPCode CreateServiceInstanceFromReflection = Create(4);
        public static readonly OPCode DeserializeServiceMetadata = Create(5);
        public static readonly OPCode AddToTypeInfoCache = Create(6);
        public static readonly OPCode CreateServiceInstance = Create(7);
        public static readonly OPCode CreateNetServiceInstance = Create(8);
        public static readonly OPCode GetServiceAssembly = Create(9);
        public static readonly OPCode CreateTheServiceInstance = Create(10);
        public static readonly OPCode GetServiceType = Create(11);
        public static readonly OPCode GetService = Create(12);
        public static readonly OPCode GetLegacyComServerInstance = Create(13);
        public static readonly OPCode GetLegacyProgIdFromComProxyType = Create(14);
        public static readonly OPCode CreateComInstanceFromProgId = Create(15);
        public static readonly OPCode CreateDflServiceInstance = Create(16);
        public static readonly OPCode TriggerLoadOfDflPlugIn = Create(17);
        public static readonly OPCode GetDto = Create(18);
        public static readonly OPCode CreateDtoInstanceFromReflection = Create(19);
        public static readonly OPCode GetDtoTypeInfo = Create(20);
        public static readonly OPCode GetDtoAssembly = Create(21);
        public static readonly OPCode GetDtoTypeInfoFromAssembly = Create(22);
        public static readonly OPCode LoadDtoAssembly = Create(23);
        public static readonly OPCode CreateDtoInstanceFromTypeInfoCache = Create(24);
        public static readonly OPCode InitializeDto = Create(25);
        public static readonly OPCode GetInitializationStrategy = Create(26);
        public static readonly OPCode GuardConfiguredComponentPlugIn = Create(27);
    }
}
