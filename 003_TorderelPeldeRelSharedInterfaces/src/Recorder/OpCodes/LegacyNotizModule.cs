/*
 * Defines operation codes for the note object's lifecycle and properties, from construction
 * through showing, text and field setters to disposal. All of them fall under module LegacyNotiz,
 * member 28 of the shared-layer module list.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyNotizModule : SharedLayerComponent
    {
        const SharedLayerComponent.Module MODULE = Module.LegacyNotiz;

        private static OPCode Create (int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DmsDomain.DOMAIN, (short)DmsDomain.Application.Dms, (short)COMPONENT, (short)MODULE, code, tags);
        }

        /// <summary>
        /// Numbers follow declaration order from 1 to 12. Dispose and Init are only names of fields
        /// holding codes, and nothing in this class runs when they are read.
        /// </summary>
        public static readonly OPCode CNotizConstructor = Create(1);
        public static readonly OPCode Init              = Create(2);
        public static readonly OPCode ShowNotiz         = Create(3);
        public static readonly OPCode CloseNotiz        = Create(4);
        public static readonly OPCode SetNotizText      = Create(5);
        public static readonly OPCode GetNotizText      = Create(6);
        public static readonly OPCode SetTitle          = Create(7);
        public static readonly OPCode GetResult         = Create(8);
        public static readonly OPCode SetDokNr          = Create(9);
        public static readonly OPCode SetBetreff        = Create(10);
        public static readonly OPCode NoteText          = Create(11);
        public static readonly OPCode Dispose           = Create(12);
    }
}
