/*
 * Gives the traced operations on archive media their fixed OPCodes, built like the other archive modules
 * from the shared domain, the fixed numbers 9 and 3, the module and a number unique in this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Operation codes for archive media calls, numbered 1 to 22, each under module SaperionMedia.
    /// </summary>
    public sealed class SaperionMediaModule : SaperionComponent
    {
        /// <summary>
        /// SaperionMedia is member 24 of the Module enum with None as 0, two after
        /// SaperionDocument.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionMedia;

        /// <summary>
        /// Same shape as in the other archive modules, so Delete here (code 6) differs from Delete
        /// in SaperionDrivesModule (code 2) by both module and code.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Traced: Create(1) gives new OPCode(OPDomain.Torderel, 9, 3, 24, 1, OPCodeTags.Unknown).
        /// </summary>
        public static readonly OPCode Buffered = Create(1);
        public static readonly OPCode ClusterSize = Create(2);
        public static readonly OPCode Copy = Create(3);
        public static readonly OPCode CreationDate = Create(4);
        public static readonly OPCode CreationTime = Create(5);
        public static readonly OPCode Delete = Create(6);
        public static readonly OPCode Dump = Create(7);
        public static readonly OPCode Eject = Create(8);
        /// <summary>
        /// FreeMb, SizeMb and UsedMb are three separate codes: 9, 18 and 22.
        /// </summary>
        public static readonly OPCode FreeMb = Create(9);
        public static readonly OPCode Hash = Create(10);
        public static readonly OPCode Name = Create(11);
        public static readonly OPCode ObjectCount = Create(12);
        public static readonly OPCode Paste = Create(13);
        public static readonly OPCode ReadOnly = Create(14);
        public static readonly OPCode Removable = Create(15);
        public static readonly OPCode Reorganize = Create(16);
        public static readonly OPCode Scan = Create(17);
        public static readonly OPCode SizeMb = Create(18);
        public static readonly OPCode Type = Create(19);
        public static readonly OPCode Uid = Create(20);
        public static readonly OPCode Unmount = Create(21);
        /// <summary>
        /// UsedMb is the last code, 22; a new media operation takes 23.
        /// </summary>
        public static readonly OPCode UsedMb = Create(22);
    }
}
