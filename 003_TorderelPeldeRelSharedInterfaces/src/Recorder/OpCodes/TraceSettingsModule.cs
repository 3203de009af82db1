/*
 * Holds the single operation code for loading trace settings from the configuration database,
 * using module TraceSettings, member 10 of the shared-layer module list.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class TraceSettingsModule : SharedLayerComponent
    {
        const SharedLayerComponent.Module MODULE = Module.TraceSettings;

        private static OPCode Create (int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DmsDomain.DOMAIN, (short)DmsDomain.Application.Dms, (short)COMPONENT, (short)MODULE, code, tags);
        }

        public static readonly OPCode InitializeFromConfigDb = Create(1);
    }
}
