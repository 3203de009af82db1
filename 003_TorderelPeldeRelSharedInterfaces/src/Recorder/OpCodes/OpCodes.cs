/*
 * Assigns each traced archive operation a fixed OPCode, with one sealed class per module. Each
 * class holds a constant module value and a private Create helper. Create passes a shared domain,
 * the fixed numbers 9 and 3, the module as an int and a per-operation number to the OPCode
 * constructor. Callers use a static field such as DocumentHandlerModule.CheckoutDocument.
 * Operation numbers repeat across classes, so only the module argument separates, for example,
 * collection Count (1) from cursor Count (1). Every field is built once during static
 * initialization and never reassigned.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{

    #region Class NativeDocumentComposerModule

    /// <summary>
    /// NativeDocumentComposer module op codes.
    /// </summary>
    public sealed class NativeDocumentComposerModule : SaperionComponent
    {

        #region Private Members
        /// <summary>
        /// This is a compile-time constant, so it is already set when the static field initializers
        /// below call Create, whatever order they run in.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionNativeDocumentComposer;

        /// <summary>
        /// No field in this file passes tags, so every code here carries OPCodeTags.Unknown. A new
        /// entry that needs other tags can pass them as the second argument.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            // The domain and the numbers 9 and 3 are the same in all eight Create helpers. Only
            // the module cast and the code differ, so editing them in one helper alone would set
            // this module's codes apart from all the others.
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }
        #endregion

        /// <summary>
        /// Numbers in this class run from 1 to 14 with no gaps. A new operation should take 15,
        /// because reusing a number would give two fields the same module-and-code pair.
        /// </summary>
        public static readonly OPCode CreateNewNativeDocument = Create(1);

        public static readonly OPCode GuardDocumentContext = Create(2);

        public static readonly OPCode CreateNativeSaperionDocument = Create(3);

        public static readonly OPCode InsertPhysicalFile = Create(4);

        public static readonly OPCode IsImageFile = Create(5);

        public static readonly OPCode InsertDocumentFile = Create(6);

        public static readonly OPCode ReplacePhysicalFile = Create(7);

        public static readonly OPCode ReplaceDocumentFile = Create(8);

        public static readonly OPCode CheckDmsDocumentIsStructure = Create(9);

        public static readonly OPCode GetNextSubDocumentLeafPosition = Create(10);

        public static readonly OPCode InsertPhysicalFiles = Create(11);

        public static readonly OPCode GetSubDocuments = Create(12);

        public static readonly OPCode InsertOnlyOnePhysicalFile = Create(13);

        public static readonly OPCode RemoveSubDocuments = Create(14);

    }

    #endregion Class NativeDocumentComposerModule


    #region Class DocumentHandlerModule

    /// <summary>
    /// DocumentHandler module op codes.
    /// </summary>
    public sealed class DocumentHandlerModule : SaperionComponent
    {

        #region Private Members
        /// <summary>
        /// This module value is the only thing that separates these codes from equally numbered
        /// codes in the other classes. For example, CheckoutDocument (6) and ReplacePhysicalFile
        /// (6) differ only here.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionDocumentHandler;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }
        #endregion

        public static readonly OPCode GetDmsDocumentInformation = Create(1);

        public static readonly OPCode StoreNewDocument = Create(2);

        public static readonly OPCode GuardNativeDocument = Create(3);

        public static readonly OPCode EditDocumentProperties = Create(4);

        public static readonly OPCode CheckDocumentIsAccessible = Create(5);

        public static readonly OPCode CheckoutDocument = Create(6);

        public static readonly OPCode CheckinDocument = Create(7);

        public static readonly OPCode DiscardDocument = Create(8);

        public static readonly OPCode GetCheckOutUser = Create(9);

        public static readonly OPCode GetRootUidForSubDocument = Create(10);

        public static readonly OPCode GetLeafPositionFromRootDocument = Create(11);

        public static readonly OPCode LockDocument = Create(12);

        public static readonly OPCode UnlockDocument = Create(13);

        public static readonly OPCode GetSubDocumentByLeafPosition = Create(14);

        public static readonly OPCode GetRootDocumentFromSubDocument = Create(15);

        public static readonly OPCode CloneDmsDocument = Create(16);

        public static readonly OPCode CheckoutSubDocument = Create(17);

        public static readonly OPCode CheckinSubDocument = Create(18);

        public static readonly OPCode DiscardSubDocument = Create(19);

        public static readonly OPCode ExportSubDocument = Create(20);

        public static readonly OPCode LoadDmsDocument = Create(21);

        public static readonly OPCode IsDmsDocumentCheckedOut = Create(22);

        public static readonly OPCode IsDmsDocumentLockedByMe = Create(23);

        /// <summary>
        /// Numbering jumps from 23 to 30, so 24 through 29 are unused in this class. The select,
        /// read and validate operations run from 30 to 35.
        /// </summary>
        public static readonly OPCode SelectDmsDocument = Create(30);

        public static readonly OPCode SelectNativeDocument = Create(31);

        public static readonly OPCode GetUidFromSelectedDocument = Create(32);

        public static readonly OPCode GetDmsDocumentFromUid = Create(33);

        public static readonly OPCode ReadDmsDocumentData = Create(34);

        public static readonly OPCode ValidateDmsDocument = Create(35);

    }

    #endregion Class DocumentHandlerModule


    #region Class AdministrationModule

    /// <summary>
    /// Administration module op codes.
    /// </summary>
    public sealed class AdministrationModule : SaperionComponent
    {

        #region Private Members
        /// <summary>
        /// Every field below is tied to the administration module through this constant.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionAdministration;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }
        #endregion

        public static readonly OPCode Users = Create(1);

        public static readonly OPCode AddUser = Create(2);

        public static readonly OPCode DeleteUser = Create(3);

        public static readonly OPCode SearchUser = Create(4);

        public static readonly OPCode Groups = Create(5);

        public static readonly OPCode AddGroup = Create(6);

        public static readonly OPCode DeleteGroup = Create(7);

        public static readonly OPCode SearchGroup = Create(8);

        /// <summary>
        /// The number 9 is not assigned in this class, so AddRole starts at 10.
        /// </summary>
        public static readonly OPCode AddRole = Create(10);

        public static readonly OPCode DeleteRole = Create(11);

        public static readonly OPCode SearchRole = Create(12);

        public static readonly OPCode Profiles = Create(13);

        /// <summary>
        /// The numbers 14 and 15 are also unused here, so SearchProfile takes 16 and the sequence
        /// goes on without further gaps up to EnsureLogin at 23.
        /// </summary>
        public static readonly OPCode SearchProfile = Create(16);

        public static readonly OPCode Acls = Create(17);

        public static readonly OPCode AddAcl = Create(18);

        public static readonly OPCode DeleteAcl = Create(19);

        public static readonly OPCode SearchAcl = Create(20);

        public static readonly OPCode UserExport = Create(21);

        public static readonly OPCode WriteEventLog = Create(22);

        public static readonly OPCode EnsureLogin = Create(23);

    }

    #endregion Class AdministrationModule


    #region Class ArchivingModule

    /// <summary>
    /// Archiving module op codes.
    /// </summary>
    public sealed class ArchivingModule : SaperionComponent
    {

        #region Private Members
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionArchiving;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }
        #endregion

        /// <summary>
        /// The archiving module defines only three operations, numbered 1 to 3. Its Create helper
        /// is identical to the others apart from the module constant.
        /// </summary>
        public static readonly OPCode GetUniqueId = Create(1);

        public static readonly OPCode FileText = Create(2);

        public static readonly OPCode CreateDoc = Create(3);

    }

    #endregion Class ArchivingModule


    #region Class SaperionCachesModule

    /// <summary>
    /// SaperionCaches module op codes.
    /// </summary>
    public sealed class SaperionCachesModule : SaperionComponent
    {

        #region Private Members
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionCaches;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }
        #endregion

        /// <summary>
        /// Name, Default and the other short field names here are qualified by their class wherever
        /// they are used. Their numbers 1 to 8 are unique only when paired with the caches module.
        /// </summary>
        public static readonly OPCode Name = Create(1);

        public static readonly OPCode ObjectCount = Create(2);

        public static readonly OPCode SpaceUsed = Create(3);

        public static readonly OPCode Default = Create(4);

        public static readonly OPCode MediaList = Create(5);

        public static readonly OPCode Commit = Create(6);

        public static readonly OPCode Delete = Create(7);

        public static readonly OPCode Refresh = Create(8);

    }

    #endregion Class SaperionCachesModule


    #region Class SaperionCollectionsModule

    /// <summary>
    /// SaperionCollections module op codes.
    /// </summary>
    public sealed class SaperionCollectionsModule : SaperionComponent
    {

        #region Private Members
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionCollection;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }
        #endregion

        /// <summary>
        /// Count and SaperionCursorModule.Count both use number 1. The two codes differ only in the
        /// module argument that each class's Create passes.
        /// </summary>
        public static readonly OPCode Count = Create(1);

        public static readonly OPCode Item = Create(2);

        /// <summary>
        /// Add (3) here shares its number with CreateDoc in the archiving module and Version in the
        /// configuration module. Code values alone can never identify an operation.
        /// </summary>
        public static readonly OPCode Add = Create(3);

        public static readonly OPCode Remove = Create(4);

        public static readonly OPCode GetEnumerator = Create(5);

    }

    #endregion Class SaperionCollectionsModule


    #region Class ConfigurationModule

    /// <summary>
    /// Configuration module op codes.
    /// </summary>
    public sealed class ConfigurationModule : SaperionComponent
    {

        #region Private Members
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionConfiguration;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }
        #endregion

        /// <summary>
        /// The configuration codes run from 1 to 7 with no gaps. ReadString and WriteString keep
        /// numbers next to each other as a read/write pair.
        /// </summary>
        public static readonly OPCode ReadString = Create(1);

        public static readonly OPCode WriteString = Create(2);

        public static readonly OPCode Version = Create(3);

        public static readonly OPCode SerialNo = Create(4);

        public static readonly OPCode Databases = Create(5);

        public static readonly OPCode DdcFields = Create(6);

        /// <summary>
        /// IsIndexMask is the highest configuration code, so the next free number in this class is
        /// 8.
        /// </summary>
        public static readonly OPCode IsIndexMask = Create(7);

    }

    #endregion Class ConfigurationModule


    #region Class SaperionCursorModule

    /// <summary>
    /// SaperionCursor module op codes.
    /// </summary>
    public sealed class SaperionCursorModule : SaperionComponent
    {

        #region Private Members
        /// <summary>
        /// Cursor operations are numbered independently of the collection module's, even where the
        /// names match, because this constant differs.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionCursor;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }
        #endregion

        public static readonly OPCode Count = Create(1);

        /// <summary>
        /// First, Last, Next and Prev take the numbers 2 to 5 in that order, right after Count.
        /// </summary>
        public static readonly OPCode First = Create(2);

        public static readonly OPCode Last = Create(3);

        public static readonly OPCode Next = Create(4);

        public static readonly OPCode Prev = Create(5);

        public static readonly OPCode DbName = Create(6);

        public static readonly OPCode Export = Create(7);

        /// <summary>
        /// ImportEx and BulkImport (8 and 9) are separate codes, so the two import paths show up
        /// apart in traces.
        /// </summary>
        public static readonly OPCode ImportEx = Create(8);

        public static readonly OPCode BulkImport = Create(9);

        public static readonly OPCode GetIndexLine = Create(10);

        public static readonly OPCode Document = Create(11);

        public static readonly OPCode Show = Create(12);

        /// <summary>
        /// Close holds the highest cursor code, 13, so a new cursor operation would take 14.
        /// </summary>
        public static readonly OPCode Close = Create(13);

    }
    #endregion Class SaperionCursorModule
}
