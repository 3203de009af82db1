/*
 * Gives trace codes 1 to 4 to the file and executable lookup operations. All codes go through
 * Create with 2 and 40, which set this module apart from the collection module's 39 even where the
 * final code matches.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class SystemInfoModule : SharedLayerComponent
    {
        private const Module MODULE = Module.SystemInfo;
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 2, 40, code, tags);
        }

        public static readonly OPCode GetExecutableFromFile = Create(1);
        public static readonly OPCode EnsureExistingFile = Create(2);
        public static readonly OPCode CreateFileIfNotExists = Create(3);
        public static readonly OPCode DeriveExecutableFromFile = Create(4);
    }
}
