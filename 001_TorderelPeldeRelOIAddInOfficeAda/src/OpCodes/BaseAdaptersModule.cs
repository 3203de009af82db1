/*
 * Defines the trace operation codes of the adapter base classes, one per traced operation, built like those of
 * AdapterInfrastructureModule from the vendor domain, the office-integration component, this
 * module and a code number.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// The OpCodes of the adapter base classes.
    /// </summary>
    public sealed class BaseAdaptersModule : OfficeIntegrationComponent
    {
        private const Module MODULE = OfficeIntegrationComponent.Module.BaseAdapters;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Vendor, 9, 23, (int)MODULE, code, tags);
        }

        public static readonly OPCode AddOrUpdateCustomDocumentProperty = Create(1);
        public static readonly OPCode CompareTargetFileTimeStamp = Create(2);
        public static readonly OPCode GuardSaveAction = Create(3);
        public static readonly OPCode GuardSaveAsAction = Create(4);
        public static readonly OPCode PerformBasicSaveAction = Create(5);
        public static readonly OPCode PerformGuardedSaveAction = Create(6);
        public static readonly OPCode ProvideNativeDocumentMetadata = Create(7);
        public static readonly OPCode SetDocumentProperties = Create(8);
        public static readonly OPCode UpdateDocumentLinks = Create(9);
    }
}
