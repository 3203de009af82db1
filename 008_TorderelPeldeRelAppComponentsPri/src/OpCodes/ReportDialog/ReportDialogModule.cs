/*
 * Trace op codes for the report dialog, each public field built once by Create with module
 * ReportDialog. That module is 1 by its position in the micropart Module enum. Codes are grouped
 * by area: service 1–10, dialog 20–27, list controller 30–34 and 40–42, dialog controller 43–44,
 * and a second list controller block holding 45. The highest value assigned is therefore 45, not
 * the value named in the comment inside the service region. Because component and module are fixed
 * for the class, any two fields with the same code would produce identical op codes.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog
{
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Represents Opcodes within the scope of the ReportDialog module.
    /// </summary>
    public sealed class ReportDialogModule : MicropartsComponent
    {
        /// <summary>
        /// "ReportDialog" as <see cref="Module"/>
        /// </summary>
        private const Module MODULE = Module.ReportDialog;

        #region Constant OPCode-Definitions

        /// <summary>
        /// Create depends only on constants and its arguments, so the static fields may appear in
        /// any order in the file. The split list controller regions do not change any value.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // For example, ListControllerDispose gives domain, fixed value, Micropart component,
            // module 1 and code 45. ServiceInit gives the same prefix with code 1.
            // NoteDialogModule.ServiceInit also passes code 1 but module 2, so the two op codes
            // still differ. Reordering the micropart Module enum would change the module argument
            // for every code here.
            return new OPCode(
                OPDomain.F3Developing, 
                9,
                (int)COMPONENT,
                (int)MODULE,
                code,
                tags);
        }

        #region Service

        // Next Code = 11
        /// <summary>
        /// OPC for the ServiceInit-Method.
        /// </summary>
        public static readonly OPCode ServiceInit = Create(1);

        /// <summary>
        /// OPC for the ServiceCloseReport-Method.
        /// </summary>
        public static readonly OPCode ServiceCloseReport = Create(2);

        /// <summary>
        /// OPC for the ServiceShowReport-Method.
        /// </summary>
        public static readonly OPCode ServiceShowReport = Create(3);

        /// <summary>
        /// OPC for the ServiceSetColHeaderText-Method.
        /// </summary>
        public static readonly OPCode ServiceSetColHeaderText = Create(4);

        /// <summary>
        /// OPC for the ServiceSetRemarkText-Method.
        /// </summary>
        public static readonly OPCode ServiceSetRemarkText = Create(5);

        /// <summary>
        /// OPC for the ExportReportList-Method.
        /// </summary>
        public static readonly OPCode ExportReportList = Create(6);

        /// <summary>
        /// OPC for the ExportReportListToHtml-Method.
        /// </summary>
        public static readonly OPCode ExportReportListToHtml = Create(7);

        /// <summary>
        /// OPC for the ExportReportListToCsv-Method.
        /// </summary>
        public static readonly OPCode ExportReportListToCsv = Create(8);

        /// <summary>
        /// OPC for the OpenExportedHtml-Method.
        /// </summary>
        public static readonly OPCode OpenExportedHtml = Create(9);

        /// <summary>
        /// OPC for the ServiceSetResolveHint-Method.
        /// </summary>
        public static readonly OPCode ServiceSetResolveHint = Create(10);
        #endregion

        #region Dialog

        /// <summary>
        /// OPC for the InitializeSmartParts-Method.
        /// </summary>
        public static readonly OPCode InitializeSmartParts = Create(20);

        /// <summary>
        /// OPC for the InitializeWorkspaces-Method.
        /// </summary>
        public static readonly OPCode InitializeWorkspaces = Create(21);

        /// <summary>
        /// OPC for the Dialog-OnRunStarted-Method.
        /// </summary>
        public static readonly OPCode DialogOnRunStarted = Create(22);

        /// <summary>
        /// OPC for the Dialog-Initialize-Method.
        /// </summary>
        public static readonly OPCode DialogInitialize = Create(23);

        /// <summary>
        /// OPC for the Dialog-ShowReport-Method.
        /// </summary>
        public static readonly OPCode DialogShowReport = Create(24);

        /// <summary>
        /// OPC for the Dialog-CloseReport-Method.
        /// </summary>
        public static readonly OPCode DialogCloseReport = Create(25);

        /// <summary>
        /// OPC for the Dialog-OnTerminating-Method.
        /// </summary>
        public static readonly OPCode DialogOnTerminating = Create(26);

        /// <summary>
        /// OPC for the Dialog-SaveReport-Method.
        /// </summary>
        public static readonly OPCode DialogSaveReport = Create(27);
        #endregion

        #region ListController
        /// <summary>
        /// OPC for the List-Initialize-Methods.
        /// </summary>
        public static readonly OPCode ListInitialize = Create(30);

        /// <summary>
        /// OPC for the List-SetColumnHeaderText-Methods.
        /// </summary>
        public static readonly OPCode ListSetColumnHeaderText = Create(31);

        /// <summary>
        /// OPC for the List-AddColumnDat-Methods.
        /// </summary>
        public static readonly OPCode ListAddColumnData = Create(32);

        /// <summary>
        /// OPC for the List-OnTerminated-Methods.
        /// </summary>
        public static readonly OPCode ListOnTerminated = Create(33);

        /// <summary>
        /// OPC for the List-ResetState-Methods.
        /// </summary>
        public static readonly OPCode ListResetState = Create(34);

        /// <summary>
        /// OPC for the ListInitializeDatan-Method.
        /// </summary>
        public static readonly OPCode ListInitializeData = Create(40);

        /// <summary>
        /// OPC for the Fire PropertyChanged-Method.
        /// </summary>
        public static readonly OPCode FirePropertyChanged = Create(41);

        /// <summary>
        /// OPC for the List Dispose-Method.
        /// </summary>
        public static readonly OPCode ListDispose = Create(42);
        #endregion

        #region DialogController
        /// <summary>
        /// OPC for the Dialog Dispose-Method.
        /// </summary>
        public static readonly OPCode DialogDispose = Create(43);

        /// <summary>
        /// OPC for the Micropart Controller Dispose-Method.
        /// </summary>
        public static readonly OPCode MicropartControllerDispose = Create(44);
        #endregion

        #region ListController
        /// <summary>
        /// OPC for the ListController Dispose-Method.
        /// </summary>
        public static readonly OPCode ListControllerDispose = Create(45);
        #endregion

        #endregion
    }
}
