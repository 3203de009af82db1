/*
 * Defines the trace operation codes of the add-in's exception handling, one per traced operation, built like those of
 * AdapterInfrastructureModule from the vendor domain, the office-integration component, this
 * module and a code number.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// The OpCodes of the add-in's exception handling.
    /// </summary>
    public sealed class ExceptionHandlingModule : OfficeIntegrationComponent
    {
        private const Module MODULE = OfficeIntegrationComponent.Module.ExceptionHandling;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Vendor, 9, 23, (int)MODULE, code, tags);
        }

        public static readonly OPCode Dispose = Create(1);
        public static readonly OPCode IniInitializeExceptionHandling = Create(2);
        public static readonly OPCode InitializeExceptionTraceProtocol = Create(3);
        public static readonly OPCode InitializeFirstChanceExceptionHandler = Create(4);
        public static readonly OPCode TerminateExceptionTraceProtocol = Create(5);
        public static readonly OPCode UnsubscribeFirstChanceExceptionHandler = Create(6);
    }
}
