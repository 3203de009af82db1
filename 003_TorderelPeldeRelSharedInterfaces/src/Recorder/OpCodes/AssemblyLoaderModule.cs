/*
 * Defines operation codes for loading assemblies and resolving where they live, under module
 * AssemblyLoader, member 2 of the shared-layer module list.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class AssemblyLoaderModule : SharedLayerComponent
    {
        const SharedLayerComponent.Module MODULE = Module.AssemblyLoader;

        private static OPCode Create (int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DmsDomain.DOMAIN, (short)DmsDomain.Application.Dms, (short)COMPONENT, (short)MODULE, code, tags);
        }

        /// <summary>
        /// Numbers 1 to 4 are fixed, so a new loader operation takes 5 and traces keep matching the
        /// earlier codes.
        /// </summary>
        public static readonly OPCode LoadAssembly = Create(1);
        public static readonly OPCode TryResolvePhysicalPath = Create(2);
        public static readonly OPCode TryResolveGacLocation = Create(3);
        public static readonly OPCode LoadAssemblyFromPath = Create(4);
    }
}
