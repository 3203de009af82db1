/*
 * Defines operation codes for reading configuration values from a file and for setting them. It
 * takes its component and module from its base class while keeping the Dms domain and application.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class DmsConfigurationModule : SaperionComponent
    {
        const SaperionComponent.Module MODULE = Module.SaperionConfigurationHandler;

        private static OPCode Create (int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DmsDomain.DOMAIN, (short)DmsDomain.Application.Dms, (short)COMPONENT, (short)MODULE, code, tags);
        }

        public static readonly OPCode ReadValueFromFile = Create(1);
        public static readonly OPCode SetConfigurationValue = Create(2);
    }
}
