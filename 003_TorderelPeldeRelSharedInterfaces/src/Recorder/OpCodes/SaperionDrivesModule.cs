/*
 * Gives the traced operations on archive server drives their fixed OPCodes, built like the other archive modules
 * from the shared domain, the fixed numbers 9 and 3, the module and a number unique in this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class SaperionDrivesModule : SaperionComponent
    {
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionDrives;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }

        public static readonly OPCode Address = Create(1);
        public static readonly OPCode Delete = Create(2);
        public static readonly OPCode Format = Create(3);
        public static readonly OPCode FormatMediumCopy = Create(4);
        public static readonly OPCode Formattable = Create(5);
        public static readonly OPCode HasMedium = Create(6);
        public static readonly OPCode IsRemovable = Create(7);
        public static readonly OPCode Jukebox = Create(8);
        public static readonly OPCode Medium = Create(9);
        public static readonly OPCode Name = Create(10);
        public static readonly OPCode Path = Create(11);
        public static readonly OPCode Refresh = Create(12);
        public static readonly OPCode Reorganize = Create(13);
        public static readonly OPCode SizeMb = Create(14);
        public static readonly OPCode State = Create(15);
        public static readonly OPCode Type = Create(16);
    }
}
