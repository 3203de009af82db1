/*
 * Names document-tray events as strings that share one EventKey prefix: document selection, clicks
 * for export, grouping, removal, moving and renaming, clipboard import and export, deletion,
 * viewer saving, highlighting, saving, closing and geo data.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class EventKey
    {
        public const string ActiveDocumentSelected = "PeldeRel.Dokumentekorb.EventKey.ActiveDocumentSelected";

        /// <summary>
        /// Deselecting and Selected are separate topics with separate values.
        /// </summary>
        public const string ActiveDocumentDeselecting = "PeldeRel.Dokumentekorb.EventKey.ActiveDocumentDeselecting";

        public const string DocumentListSelected = "PeldeRel.Dokumentekorb.EventKey.DocumentListSelected";

        public const string ExportDocumentClicked = "PeldeRel.Dokumentekorb.EventKey.ExportDocumentClicked";

        public const string GroupDocumentsClicked = "PeldeRel.Dokumentekorb.EventKey.GroupDocumentsClicked";

        public const string RemoveDocumentClicked = "PeldeRel.Dokumentekorb.EventKey.RemoveDocumentClicked";

        /// <summary>
        /// These say File where the remove and rename events say Document, so match the exact text.
        /// </summary>
        public const string MoveFileUpClicked = "PeldeRel.Dokumentekorb.EventKey.MoveFileUpClicked";

        public const string MoveFileDownClicked = "PeldeRel.Dokumentekorb.EventKey.MoveFileDownClicked";

        public const string RenameDocumentClicked = "PeldeRel.Dokumentekorb.EventKey.RenameDocumentClicked";

        public const string ImportFilesFromClipboardClicked = "PeldeRel.Dokumentekorb.EventKey.ImportFilesFromClipboardClicked";

        public const string ExportFilesToClipboardClicked = "PeldeRel.Dokumentekorb.EventKey.ExportFilesToClipboardClicked";

        public const string DeleteDocumentAndContainer = "PeldeRel.Dokumentekorb.EventKey.DeleteDocumentAndContainer";

        /// <summary>
        /// ViewerSaveFile and ViewerFileSaved differ only in word order, and the compiler cannot
        /// catch a swap because both are strings.
        /// </summary>
        public const string ViewerSaveFile = "PeldeRel.Dokumentekorb.EventKey.ViewerSaveFile";

        public const string ViewerFileSaved = "PeldeRel.Dokumentekorb.EventKey.ViewerFileSaved";

        /// <summary>
        /// This is separate from DocTrayGlobalsEventKeys.ViewerResetHighlightingRequested, which
        /// has another prefix.
        /// </summary>
        public const string AutomationHighlightingRequested = "PeldeRel.Dokumentekorb.EventKey.AutomationHighlightingRequested";

        /// <summary>
        /// SaveDocument and SaveContainer are two topics, just as CustomId has separate
        /// TrayContent.Document and TrayContent.Container ids.
        /// </summary>
        public const string SaveDocument = "PeldeRel.Dokumentekorb.EventKey.SaveDocument";

        public const string SaveContainer = "PeldeRel.Dokumentekorb.EventKey.SaveContainer";

        public const string DocTrayClosing = "PeldeRel.Dokumentekorb.EventKey.DocTrayClosing";

        public const string GeoDataFound = "PeldeRel.Dokumentekorb.EventKey.GeoDataFound";
    }
}
