/*
 * Gives the traced operations on archive documents their fixed OPCodes, built like the other archive modules
 * from the shared domain, the fixed numbers 9 and 3, the module and a number unique in this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Operation codes for archive document calls; each field is built once during static
    /// initialization by Create, with a code from 1 to 54 that no other field here repeats.
    /// </summary>
    public sealed class SaperionDocumentModule : SaperionComponent
    {
        /// <summary>
        /// SaperionDocument is member 22 of the Module enum, counting None as 0, so every code here
        /// carries module 22; moving members in that enum would change every code of this class.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionDocument;

        /// <summary>
        /// Every field here takes the default OPCodeTags.Unknown; the domain and the numbers 9 and
        /// 3 are the same in each archive module, so only the module and the code tell two
        /// operations apart.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Traced: Create(1) gives new OPCode(OPDomain.Torderel, 9, 3, 22, 1, OPCodeTags.Unknown).
        /// </summary>
        public static readonly OPCode Acl = Create(1);
        public static readonly OPCode AddProperty = Create(2);
        public static readonly OPCode ArchivedSize = Create(3);
        public static readonly OPCode Bitmap = Create(4);
        public static readonly OPCode CheckAccess = Create(5);
        public static readonly OPCode CheckIn = Create(6);
        public static readonly OPCode CheckOut = Create(7);
        public static readonly OPCode CheckRootUid = Create(8);
        public static readonly OPCode CheckedBy = Create(9);
        public static readonly OPCode Clone = Create(10);
        public static readonly OPCode Copy = Create(11);
        public static readonly OPCode DbName = Create(12);
        public static readonly OPCode DeletePages = Create(13);
        public static readonly OPCode DirectUid = Create(14);
        public static readonly OPCode Discard = Create(15);
        public static readonly OPCode DocType = Create(16);
        public static readonly OPCode EditImage = Create(17);
        public static readonly OPCode EditIndex = Create(18);
        public static readonly OPCode EditRevisions = Create(19);
        public static readonly OPCode FileDate = Create(20);
        public static readonly OPCode FileName = Create(21);
        public static readonly OPCode FileTime = Create(22);
        public static readonly OPCode FormatName = Create(23);
        public static readonly OPCode Frames = Create(24);
        public static readonly OPCode GetFieldLen = Create(25);
        public static readonly OPCode GetProperty = Create(26);
        public static readonly OPCode HexUid = Create(27);
        public static readonly OPCode Index = Create(28);
        public static readonly OPCode IndexForm = Create(29);
        public static readonly OPCode InsertFile = Create(30);
        public static readonly OPCode InsertImage = Create(31);
        public static readonly OPCode InsertImageRef = Create(32);
        public static readonly OPCode Load = Create(33);
        public static readonly OPCode LoadLink = Create(34);
        public static readonly OPCode Lock = Create(35);
        /// <summary>
        /// Name is also code 11 in SaperionMediaModule and 10 in SaperionDrivesModule; the module
        /// number keeps these apart.
        /// </summary>
        public static readonly OPCode Name = Create(36);
        public static readonly OPCode NumElems = Create(37);
        public static readonly OPCode NumPages = Create(38);
        public static readonly OPCode PageId = Create(39);
        public static readonly OPCode PrintImage = Create(40);
        public static readonly OPCode RemoveProperty = Create(41);
        public static readonly OPCode ResolveLink = Create(42);
        public static readonly OPCode RevisionUid = Create(43);
        public static readonly OPCode Root = Create(44);
        public static readonly OPCode SaveAs = Create(45);
        public static readonly OPCode SaveChanges = Create(46);
        public static readonly OPCode SetProperty = Create(47);
        public static readonly OPCode Store = Create(48);
        public static readonly OPCode SubDocument = Create(49);
        /// <summary>
        /// TryIndex and TryLock have their own codes, 50 and 51, apart from Index (28) and Lock
        /// (35).
        /// </summary>
        public static readonly OPCode TryIndex = Create(50);
        public static readonly OPCode TryLock = Create(51);
        public static readonly OPCode Uid = Create(52);
        public static readonly OPCode Unlock = Create(53);
        /// <summary>
        /// View is the highest code, 54; a new operation should take 55 rather than renumber
        /// existing fields, so codes already recorded in traces keep their meaning.
        /// </summary>
        public static readonly OPCode View = Create(54);
    }
}
