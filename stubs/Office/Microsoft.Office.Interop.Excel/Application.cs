// Stand-in for Microsoft Excel (interop): the Excel application with its open workbooks and the workbook events.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }

        public string Name { get { return "Microsoft Excel"; } }
        public Microsoft.Office.Core.COMAddIns COMAddIns { get; } = new Microsoft.Office.Core.COMAddIns();
        public string Version { get { return "16.0"; } }
        public string Caption { get; set; } = "Microsoft Excel";
        public XlFileFormat DefaultSaveFormat { get; set; } = XlFileFormat.xlOpenXMLWorkbook;
        public bool EnableEvents { get; set; } = true;
        public bool Interactive { get; set; } = true;
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook { get { return Workbooks.Active; } }
        public Range ActiveCell { get { return ActiveWorkbook?.ActiveSheet.Cells[1, 1]; } }
        public dynamic Selection { get { return ActiveCell; } }
        public bool Quitted { get; private set; }

        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;

        public void Quit() { Quitted = true; }

        internal void RaiseWorkbookOpen(Workbook workbook) { if (EnableEvents) { WorkbookOpen?.Invoke(workbook); } }

        internal bool RaiseWorkbookBeforeClose(Workbook workbook)
        {
            bool cancel = false;
            if (EnableEvents) { WorkbookBeforeClose?.Invoke(workbook, ref cancel); }
            return cancel;
        }

        internal bool RaiseWorkbookBeforeSave(Workbook workbook, bool saveAsUi)
        {
            bool cancel = false;
            if (EnableEvents) { WorkbookBeforeSave?.Invoke(workbook, saveAsUi, ref cancel); }
            return cancel;
        }
    }
}
