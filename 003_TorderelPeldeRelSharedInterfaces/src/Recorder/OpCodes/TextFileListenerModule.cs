/*
 * Names three traced steps of file logging: listener setup, opening the text file stream and
 * building a file name. All three use Create's fixed arguments 2 and 8.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class TextFileListenerModule : SharedLayerComponent
    {
        private const Module MODULE = Module.TextFileListener;
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 2, 8, code, tags);
        }

        public static readonly OPCode InitializeListener = Create(1);
        public static readonly OPCode CreateTextFileStream = Create(2);
        public static readonly OPCode MakeFileNameFromAppData = Create(3);
    }
}
