/*
 * Lists the operation codes for document access: fetching, locking, checking out and in, saving,
 * checking mandatory fields and synchronising properties, for whole documents and for
 * sub-documents. Every field passes through Create with component Saperion (3) and module
 * SaperionDocumentAccess, so any two codes here differ only by their number.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class DocumentAccess : SaperionComponent
    {
        private const Module MODULE = Module.SaperionDocumentAccess;
        /// <summary>
        /// None of the fields below passes a tag, so every code in this class carries
        /// OPCodeTags.None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Dms, (int)Application.Dms, (int)Component.Saperion, (int)MODULE, code, tags);
        }

        public static readonly OPCode GetDocumentFileList = Create(1);
        public static readonly OPCode GetSaperionDocument = Create(2);
        public static readonly OPCode CleanDocumentDirectory = Create(3);
        /// <summary>
        /// A field named WriteDocumentContentToDisk also exists in DocumentContenWriter as code 1.
        /// The two are separate OPCodes because their module parts differ, even though their names
        /// match.
        /// </summary>
        public static readonly OPCode WriteDocumentContentToDisk = Create(4);
        public static readonly OPCode CreateTemporaryDocumentFolder = Create(5);
        public static readonly OPCode CreateTitle = Create(6);
        public static readonly OPCode GetTitleBarConfiguration = Create(7);
        public static readonly OPCode GetSectionNameDependingOnContext = Create(8);
        public static readonly OPCode GetValuesFromConfigurationFile = Create(9);
        public static readonly OPCode ReadPropertyFromDocument = Create(10);
        public static readonly OPCode GetPropertyList = Create(11);
        public static readonly OPCode GetSaperionDocumentWithOptionalLock = Create(12);
        public static readonly OPCode CloseDocument = Create(13);
        public static readonly OPCode SaveModifiedDocument = Create(14);
        public static readonly OPCode CheckMandatoryFields = Create(15);
        public static readonly OPCode SaveAndCheckMandatoryFieldsBasedOnMask = Create(16);
        public static readonly OPCode SaveDocument = Create(17);
        public static readonly OPCode StoreNewDocument = Create(18);
        public static readonly OPCode SaveDocumentWithMask = Create(19);
        public static readonly OPCode UpdateDocumentDtoFromNewNativeDocument = Create(20);
        public static readonly OPCode TryToLockNativeDocument = Create(21);
        public static readonly OPCode EditDocumentProperties = Create(22);
        public static readonly OPCode ShowIndexMask = Create(23);
        public static readonly OPCode StoreDocument = Create(24);
        public static readonly OPCode CheckDocumentIsAccessible = Create(25);
        public static readonly OPCode CheckoutDocument = Create(26);
        public static readonly OPCode CheckinDocument = Create(27);
        public static readonly OPCode DiscardDocument = Create(28);
        public static readonly OPCode GetCheckOutUser = Create(29);
        public static readonly OPCode GetRootUidForSubDocument = Create(30);
        public static readonly OPCode GetLeafPositionFromRootDocument = Create(31);
        public static readonly OPCode QueryLeafDocumentFromLink = Create(32);
        public static readonly OPCode LockDocument = Create(33);
        public static readonly OPCode UnlockDocument = Create(34);

        /// <summary>
        /// The blank-line groups from 35 on cover sub-documents, cloning and loading. The grouping
        /// only aids reading and has no effect on the values.
        /// </summary>
        public static readonly OPCode GetSubDocumentByLeafPosition = Create(35);
        public static readonly OPCode GetRootDocumentFromSubDocument = Create(36);
        public static readonly OPCode CloneDmsDocument = Create(37);
        public static readonly OPCode CheckoutSubDocument = Create(38);
        public static readonly OPCode CheckinSubDocument = Create(39);
        public static readonly OPCode DiscardSubDocument = Create(40);

        public static readonly OPCode ExportSubDocument = Create(41);
        public static readonly OPCode LoadDmsDocument = Create(42);
        public static readonly OPCode IsDmsDocumentLockedByMe = Create(43);
        /// <summary>
        /// The numbering jumps from 43 to 45 here. Each value is written out explicitly, so a
        /// skipped number does not shift any other field.
        /// </summary>
        public static readonly OPCode SynchronizeDocumentPropertiesFromDtoToNative = Create(45);

        /// <summary>
        /// The revision-comment and mandatory-property codes take 46 to 49, which places them
        /// between the property synchronisation codes at 45 and those at 50 to 52.
        /// </summary>
        public static readonly OPCode PerformRevisionCommentStrategy = Create(46);
        public static readonly OPCode EnsureMandatoryDocumentProperties = Create(47);
        public static readonly OPCode CheckMandatoryProperties = Create(48);
        public static readonly OPCode CreateRevisionCommentStrategy = Create(49);

        public static readonly OPCode SynchronizeDocumentPropertiesFromNativeToDto = Create(50);
        public static readonly OPCode SynchronizeDocumentPropertiesFromPhysicalDocumentToDto = Create(51);
        public static readonly OPCode SynchronizeSubDocumentPropertiesFromNativeToDto = Create(52);

        public static readonly OPCode AddNotPersistentProperty = Create(53);
        public static readonly OPCode AddPersistentProperty = Create(54);

        /// <summary>
        /// After 54 the numbering resumes at 60, and no field in this class uses 55 to 59.
        /// </summary>
        public static readonly OPCode ConvertFrontendUidToHexUid = Create(60);
    }
}
