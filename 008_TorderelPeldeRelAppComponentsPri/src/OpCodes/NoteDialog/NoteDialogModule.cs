/*
 * Trace op codes for the note dialog, one public field per traced method, all built by Create. The
 * codes are grouped by layer: service 1–6, work item 10–15, view model 20–22, view 23–26 and
 * domain model 30. Values are unique only within this module. ReportDialogModule.ServiceInit also
 * uses code 1, but its module value is 1, while NoteDialog's is 2 by its place in the micropart
 * Module enum. Adding an enum member before NoteDialog would shift that value and change every op
 * code here.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.NoteDialog
{
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Represents Opcodes within the scope of the NoteDialog module.
    /// </summary>
    public sealed class NoteDialogModule : MicropartsComponent
    {
        /// <summary>
        /// "NoteDialog" as <see cref="Module"/>
        /// </summary>
        private const Module MODULE = Module.NoteDialog;

        #region Constant OPCode-Definitions

        /// <summary>
        /// Create reads only constants and its parameters. Because of that, the order in which the
        /// static fields below are initialized does not change their values.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The module value is the same for every field in this class, so two fields given the
            // same code would produce the same op code. For example, Create(13) gives domain,
            // fixed value, Micropart component, module 2 and code 13, with no tags.
            return new OPCode(
                OPDomain.F3Developing, 
                9,
                (int)COMPONENT,
                (int)MODULE,
                code,
                tags);
        }

        #region Service

        /// <summary>
        /// OPC for the ServiceInit-Method.
        /// </summary>
        public static readonly OPCode ServiceInit = Create(1);

        /// <summary>
        /// OPC for the ServiceShowNotiz-Method.
        /// </summary>
        public static readonly OPCode ServiceShowNotiz = Create(2);

        /// <summary>
        /// OPC for the ServiceSetDokNr-Method.
        /// </summary>
        public static readonly OPCode ServiceSetDokNr = Create(3);

        /// <summary>
        /// OPC for the ServiceSetBetreff-Method.
        /// </summary>
        public static readonly OPCode ServiceSetBetreff = Create(4);

        /// <summary>
        /// OPC for the ServiceSetTitle-Method.
        /// </summary>
        public static readonly OPCode ServiceSetTitle = Create(5);

        /// <summary>
        /// OPC for the ServiceSetNotizText-Method.
        /// </summary>
        public static readonly OPCode ServiceSetNotizText = Create(6);
        #endregion
        #region WorkItem

        /// <summary>
        /// OPC for the InitializeSmartParts-Method.
        /// </summary>
        public static readonly OPCode InitializeSmartParts = Create(10);

        /// <summary>
        /// OPC for the InitializeWorkspaces-Method.
        /// </summary>
        public static readonly OPCode InitializeWorkspaces = Create(11);

        /// <summary>
        /// OPC for the WorkItem initialization.
        /// </summary>
        public static readonly OPCode WorkItemInit = Create(12);

        /// <summary>
        /// OPC for showing the NoteDialog from the WorkItem.
        /// </summary>
        public static readonly OPCode WorkItemShowNoteDialog = Create(13);

        /// <summary>
        /// OPC for the SetDialogResultFromState-Method.
        /// </summary>
        public static readonly OPCode SetDialogResultFromState = Create(14);

        /// <summary>
        /// OPC for the OnTerminating-Method.
        /// </summary>
        public static readonly OPCode OnTerminating = Create(15);

        #endregion
        #region ViewModel
        /// <summary>
        /// FirePropertyChanged
        /// </summary>
        public static readonly OPCode ViewModelFirePropertyChanged = Create(20);

        /// <summary>
        /// OPC for the InitializeDmsPicture-Method.
        /// </summary>
        public static readonly OPCode InitializeDmsPicture = Create(21);

        /// <summary>
        /// OPC for the InitializeWithData-Method.
        /// </summary>
        public static readonly OPCode InitializeWithData = Create(22);
        #endregion

        #region View
        /// <summary>
        /// Attaching parent's FormClosing event
        /// </summary>
        public static readonly OPCode AttachParentClosing = Create(23);

        /// <summary>
        /// PinHandling while Init, e.g. removing Pin when not necessary
        /// </summary>
        public static readonly OPCode InitializeDialogStyle = Create(24);

        /// <summary>
        /// Tracks TextChange for highlighting the Refresh Button
        /// </summary>
        public static readonly OPCode OnTextBoxNoteTextChanged = Create(25);

        /// <summary>
        /// Attaching to various View's Control'Changed events
        /// Ref http://msdn.microsoft.com/en-us/library/system.windows.forms.control_events.aspx
        /// </summary>
        public static readonly OPCode AttachControlEvents = Create(26);


        #endregion

        #region DomainModel

        /// <summary>
        /// Gets called by the Dispatcher when print button is clicked
        /// </summary>
        public static readonly OPCode DoPrint = Create(30);
        
        #endregion

        #endregion
    }
}
