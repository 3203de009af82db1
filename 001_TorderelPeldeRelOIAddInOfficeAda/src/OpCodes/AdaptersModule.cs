/*
 * Defines the trace operation codes of the application adapters, one per traced operation, built like those of
 * AdapterInfrastructureModule from the vendor domain, the office-integration component, this
 * module and a code number.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// The OpCodes of the application adapters.
    /// </summary>
    public sealed class AdaptersModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// Module.Adapters is 2. As a const, it holds that value before any static field
        /// initializer below runs.
        /// </summary>
        private const Module MODULE = OfficeIntegrationComponent.Module.Adapters;

        /// <summary>
        /// Every field below passes only a code number, so each code in this module carries
        /// OPCodeTags.None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Example: AddToDocument = Create(1) yields new OPCode(OPDomain.Vendor, 9, 23, 2, 1,
            // OPCodeTags.None). Across the modules only the module number and the code number
            // change.
            return new OPCode(OPDomain.Vendor, 9, 23, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Codes run from 1 to 49, alphabetically by field name, with no gaps or repeats. If two
        /// fields shared a number, their operations would record the same code.
        /// </summary>
        public static readonly OPCode AddToDocument = Create(1);
        public static readonly OPCode ArchiveActiveDocument = Create(2);
        public static readonly OPCode ArchiveNewDocument = Create(3);
        public static readonly OPCode CreateDocumentAdapter = Create(4);
        public static readonly OPCode CreateSpecificDocumentAdapter = Create(5);
        public static readonly OPCode ExcelCheckArchivePrerequisites = Create(6);
        public static readonly OPCode ExcelCheckInsertPrerequisites = Create(7);
        public static readonly OPCode ExcelGetDefaultSaveExtension = Create(8);
        public static readonly OPCode ExcelGuardLongRunningActions = Create(9);
        public static readonly OPCode ExcelHasTableprefix = Create(10);
        public static readonly OPCode ExcelIsEditing = Create(11);
        public static readonly OPCode ExcelIsFileSupported = Create(12);
        public static readonly OPCode ExcelMyActiveWorkbook = Create(13);
        public static readonly OPCode ExcelOpenDocument = Create(14);
        public static readonly OPCode ExcelSendToActiveWindow = Create(15);
        /// <summary>
        /// AdaptersModule.ExcelToggleEvents is 16, and a field of the same name in
        /// DocumentAdaptersModule is 17. The module numbers 2 and 3 keep the two apart as well.
        /// </summary>
        public static readonly OPCode ExcelToggleEvents = Create(16);
        public static readonly OPCode ExcelWorkbookBeforeClose = Create(17);
        public static readonly OPCode ExcelWorkbookBeforeSave = Create(18);
        public static readonly OPCode ExcelWorkbookOpen = Create(19);
        public static readonly OPCode GetActiveDocument = Create(20);
        public static readonly OPCode GetCrossAppDomainCaller = Create(21);
        public static readonly OPCode GetInitialStartupString = Create(22);
        public static readonly OPCode GetSaveFormatFromExtension = Create(23);
        public static readonly OPCode GuardFileDoesAlreadyExist = Create(24);
        public static readonly OPCode InsertLink = Create(25);
        /// <summary>
        /// Nar and InsertLink also exist in AddInModule, with codes 13 and 11. The module number
        /// keeps each pair apart.
        /// </summary>
        public static readonly OPCode Nar = Create(26);
        public static readonly OPCode OnAssemblyResolveInCurrentDomain = Create(27);
        public static readonly OPCode PowerPointCheckArchivePrerequisites = Create(28);
        public static readonly OPCode PowerPointCheckInsertPrerequisites = Create(29);
        public static readonly OPCode PowerPointGetDefaultSaveExtension = Create(30);
        public static readonly OPCode PowerPointIsFileSupported = Create(31);
        public static readonly OPCode PowerPointOpenDocument = Create(32);
        public static readonly OPCode PowerPointPresentationBeforeClose = Create(33);
        public static readonly OPCode PowerPointPresentationBeforeSave = Create(34);
        public static readonly OPCode PowerPointPresentationOpen = Create(35);
        public static readonly OPCode PowerPointToggleEvents = Create(36);
        /// <summary>
        /// BaseAdaptersModule has a field of the same name with code 7. The two codes differ in
        /// their module number, 2 against 5.
        /// </summary>
        public static readonly OPCode ProvideNativeDocumentMetadata = Create(37);
        public static readonly OPCode QueryDocument = Create(38);
        /// <summary>
        /// This field and the next have namesakes in OutlookAdaptersModule (37 and 38). So do
        /// CreateSpecificDocumentAdapter, GetActiveDocument and QueryDocument, which are told apart
        /// by module 4 against 2.
        /// </summary>
        public static readonly OPCode SubscribeOfficeIntegrationEvents = Create(39);
        public static readonly OPCode UnsubscribeOfficeIntegrationEvents = Create(40);
        public static readonly OPCode WordCheckArchivePrerequisites = Create(41);
        public static readonly OPCode WordCheckInsertPrerequisites = Create(42);
        public static readonly OPCode WordDocumentBeforeClose = Create(43);
        public static readonly OPCode WordDocumentBeforeSave = Create(44);
        public static readonly OPCode WordDocumentOpen = Create(45);
        public static readonly OPCode WordGetDefaultSaveExtension = Create(46);
        public static readonly OPCode WordIsFileSupported = Create(47);
        public static readonly OPCode WordOpenDocument = Create(48);
        /// <summary>
        /// This is the last code. A new one takes 50, because placing it among these by name would
        /// shift numbers already in use.
        /// </summary>
        public static readonly OPCode WordToggleEvents = Create(49);
    }
}
