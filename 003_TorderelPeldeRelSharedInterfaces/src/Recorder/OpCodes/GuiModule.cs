/*
 * Gives the traced operations on the archive client's windows their fixed OPCodes, built like the other archive modules
 * from the shared domain, the fixed numbers 9 and 3, the module and a number unique in this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class GuiModule : SaperionComponent
    {
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionGui;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }

        public static readonly OPCode Forms = Create(1);
        public static readonly OPCode ShowWindow = Create(2);
        public static readonly OPCode StatusLine = Create(3);
        public static readonly OPCode Title = Create(4);
        public static readonly OPCode TopLevelWindows = Create(5);
        public static readonly OPCode WindowState = Create(6);
    }
}
