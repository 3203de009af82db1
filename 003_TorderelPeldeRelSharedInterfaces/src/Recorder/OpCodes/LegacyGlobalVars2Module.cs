/*
 * Holds a second set of trace codes for the legacy global-vars area. It is kept as a separate
 * module, so its numbers restart at 1 and run to 31 instead of continuing after
 * LegacyGlobalVarsModule. The private factory gives every field the same domain, fixed numbers and
 * this module's byte, leaving the per-field code as the only distinguishing value.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyGlobalVars2Module : SharedLayerComponent
    {
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyGlobalVars2;
        /// <summary>
        /// Each field initializer calls this once, so all 31 OPCode instances exist before any of
        /// them is first read.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.Legacy, 9, 2, (byte)MODULE, code, tags);
        public static readonly OPCode GetWindowsDir = Create(1);
        public static readonly OPCode GetWindowsSysDir = Create(2);
        public static readonly OPCode FileExists = Create(3);
        public static readonly OPCode DirExists = Create(4);
        public static readonly OPCode GetTempPath = Create(5);
        public static readonly OPCode GetTempFileName = Create(6);
        public static readonly OPCode CreateTempFileName = Create(7);
        public static readonly OPCode CopyFile = Create(8);
        public static readonly OPCode GetDMSProgPath = Create(9);
        public static readonly OPCode GetPathToBrokerServer = Create(10);
        /// <summary>
        /// CopyFile, CopyFile2 and CopyFile3 are three separate codes (8, 11 and 12), so traces
        /// keep the variants apart even though their names share a stem.
        /// </summary>
        public static readonly OPCode CopyFile2 = Create(11);
        public static readonly OPCode CopyFile3 = Create(12);
        public static readonly OPCode GetWindowsArchiefPath = Create(13);
        public static readonly OPCode GetProgramIniPath = Create(14);
        public static readonly OPCode GetInstalledSaperionVersion = Create(15);
        public static readonly OPCode GetServiceStatus = Create(16);
        public static readonly OPCode GetMobileClientState = Create(17);
        public static readonly OPCode IsInstalled_Component = Create(18);
        public static readonly OPCode SaveChangesEx = Create(19);
        public static readonly OPCode GetProgPathOfComponent = Create(20);
        public static readonly OPCode GetDataPathOfComponent = Create(21);
        public static readonly OPCode IsRunningOnWTS = Create(22);
        public static readonly OPCode INIDeleteKey = Create(23);
        /// <summary>
        /// StartDMS2 here and StartDMS1 in LegacyGlobalVarsModule are built from different module
        /// bytes, so their codes do not overlap.
        /// </summary>
        public static readonly OPCode StartDMS2 = Create(24);
        public static readonly OPCode StartDMSforInstall = Create(25);
        public static readonly OPCode StartDMSSync = Create(26);
        public static readonly OPCode GetExecFromFileExtension = Create(27);
        public static readonly OPCode GetSYSROWID = Create(28);
        public static readonly OPCode ClearFromChars = Create(29);
        public static readonly OPCode GetNewSYSROWID = Create(30);
        /// <summary>
        /// 31 is the highest number in use, and the sequence has no gaps.
        /// </summary>
        public static readonly OPCode Show_DidYouAlreadyKnow = Create(31);
    }
}
