/*
 * Defines the trace operation codes of the Outlook adapters, one per traced operation, built like those of
 * AdapterInfrastructureModule from the vendor domain, the office-integration component, this
 * module and a code number.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// The OpCodes of the Outlook adapters.
    /// </summary>
    public sealed class OutlookAdaptersModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// Module.OutlookAdapters is 4. Being a const, it is set before the static fields below are
        /// created.
        /// </summary>
        private const Module MODULE = OfficeIntegrationComponent.Module.OutlookAdapters;

        /// <summary>
        /// The fields here pass only a code, so every Outlook code carries OPCodeTags.None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Example: Save = Create(34) yields new OPCode(OPDomain.Vendor, 9, 23, 4, 34,
            // OPCodeTags.None).
            return new OPCode(OPDomain.Vendor, 9, 23, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Codes 1 to 36 are numbered alphabetically by name, without gaps. No two fields may share
        /// a number, or their operations would record one code.
        /// </summary>
        public static readonly OPCode AddNewAttachment = Create(1);
        public static readonly OPCode AddSelectedDocumentsToDocument = Create(2);
        public static readonly OPCode AddUserProperty = Create(3);
        public static readonly OPCode ArchiveSelectedDocuments = Create(4);
        public static readonly OPCode AttachmentSaveAs = Create(5);
        public static readonly OPCode CheckArchivePrerequisites = Create(6);
        public static readonly OPCode CheckArchiveSelectedPrerequisites = Create(7);
        public static readonly OPCode CheckForDmsOutlookItem = Create(8);
        public static readonly OPCode Close = Create(9);
        /// <summary>
        /// CreateSpecificDocumentAdapter, GetActiveDocument and QueryDocument share names with
        /// AdaptersModule codes: 10, 12 and 32 here against 5, 20 and 38 there. The module numbers
        /// 4 and 2 tell them apart.
        /// </summary>
        public static readonly OPCode CreateSpecificDocumentAdapter = Create(10);
        public static readonly OPCode Delete = Create(11);
        public static readonly OPCode GetActiveDocument = Create(12);
        public static readonly OPCode GetAllRecipients = Create(13);
        public static readonly OPCode GetAttachmentsCount = Create(14);
        public static readonly OPCode GetCreationTimePart = Create(15);
        public static readonly OPCode GetCurrentItemFromSelection = Create(16);
        public static readonly OPCode GetDefaultSaveExtension = Create(17);
        public static readonly OPCode GetField = Create(18);
        public static readonly OPCode GetMailItemField = Create(19);
        public static readonly OPCode GetParentFolderHierarchy = Create(20);
        public static readonly OPCode GetProperty = Create(21);
        public static readonly OPCode IsEmaMail = Create(22);
        public static readonly OPCode IsFileSupported = Create(23);
        public static readonly OPCode IsItemValid = Create(24);
        public static readonly OPCode NativeSave = Create(25);
        public static readonly OPCode NativeSaveAs = Create(26);
        public static readonly OPCode OnSentMailsItemAdd = Create(27);
        public static readonly OPCode OpenDocument = Create(28);
        public static readonly OPCode ParseSelection = Create(29);
        public static readonly OPCode ProcessSendModeConfiguration = Create(30);
        public static readonly OPCode ProvideAttachments = Create(31);
        public static readonly OPCode QueryDocument = Create(32);
        public static readonly OPCode RemoveProperty = Create(33);
        public static readonly OPCode Save = Create(34);
        public static readonly OPCode SaveAs = Create(35);
        /// <summary>
        /// This is Outlook's own toggle code. The Excel, PowerPoint and Word toggles have separate
        /// codes in AdaptersModule and DocumentAdaptersModule.
        /// </summary>
        public static readonly OPCode ToggleEvents = Create(36);
        /// <summary>
        /// Codes 37 and 38 come after the alphabetical run. A new code takes 39, because inserting
        /// it by name would renumber codes already in use.
        /// </summary>
        public static readonly OPCode SubscribeOfficeIntegrationEvents = Create(37);
        public static readonly OPCode UnsubscribeOfficeIntegrationEvents = Create(38);
    }
}
