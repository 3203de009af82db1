/*
 * Assigns codes 1 to 5 to configuring protocol output, setting up its listener, disposal, and the
 * lookups of component id and store details. Create passes 2 and 6, which keeps these codes apart
 * from the text file listener's 8 and the token resolver's 3.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class ProtocolComponentModule : SharedLayerComponent
    {
        private const Module MODULE = Module.ProtocolComponent;
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 2, 6, code, tags);
        }

        public static readonly OPCode ConfigureProtocol = Create(1);
        public static readonly OPCode InititializeProtocolListener = Create(2);
        public static readonly OPCode Dispose = Create(3);
        public static readonly OPCode GetComponentIdForProtocol = Create(4);
        public static readonly OPCode GetProtocolStoreInformation = Create(5);
    }
}
