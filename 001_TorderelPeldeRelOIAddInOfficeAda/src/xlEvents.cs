/*
 * Connects to an Excel application's workbook events (open, before close, before save) and hands
 * them on through its own events, so that ExcelApplicationAdapter can subscribe and unsubscribe in
 * one place. With DisableEventsIfEmbedded set, events of workbooks shown in place inside another
 * application are not handed on.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Hooks one Excel application at a time. Dispose detaches the handlers from it.
    /// </summary>
    internal sealed class xlEvents : IDisposable
    {
        internal delegate void WorkbookOpenHandler(Excel._Workbook workbook);
        internal delegate void WorkbookBeforeCloseHandler(Excel._Workbook workbook, ref bool cancel);
        internal delegate void WorkbookBeforeSaveHandler(Excel._Workbook workbook, bool saveAsUi, ref bool cancel);

        internal event WorkbookOpenHandler ExcelApp_WorkbookOpen;
        internal event WorkbookBeforeCloseHandler ExcelApp_WorkbookBeforeClose;
        internal event WorkbookBeforeSaveHandler ExcelApp_WorkbookBeforeSave;

        /// <summary>
        /// IsSuppressed reads this at each event, so a change applies to the next event without
        /// reconnecting.
        /// </summary>
        internal bool DisableEventsIfEmbedded { get; set; }

        /// <summary>
        /// Holds the application hooked now, or null. RemoveConnection unhooks from this same
        /// object.
        /// </summary>
        private Excel.Application _application;

        internal void SetupConnection(Excel.Application application)
        {
            // Unhooks any earlier application first. A second call then neither leaves the old one
            // hooked nor adds each handler twice, which would hand every event on twice.
            RemoveConnection();
            _application = application;
            _application.WorkbookOpen += OnWorkbookOpen;
            _application.WorkbookBeforeClose += OnWorkbookBeforeClose;
            _application.WorkbookBeforeSave += OnWorkbookBeforeSave;
        }

        internal void RemoveConnection()
        {
            if (_application != null)
            {
                _application.WorkbookOpen -= OnWorkbookOpen;
                _application.WorkbookBeforeClose -= OnWorkbookBeforeClose;
                _application.WorkbookBeforeSave -= OnWorkbookBeforeSave;
                // Cleared so that a second RemoveConnection or Dispose does nothing.
                _application = null;
            }
        }

        public void Dispose()
        {
            RemoveConnection();
        }

        private bool IsSuppressed(Excel._Workbook workbook)
        {
            // A null workbook is never suppressed. Example: with the flag true, a workbook shown
            // in place yields true and its event is dropped; with the flag false, nothing is
            // dropped.
            return DisableEventsIfEmbedded && workbook != null && workbook.IsInplace;
        }

        private void OnWorkbookOpen(Excel.Workbook workbook)
        {
            if (!IsSuppressed(workbook)) { ExcelApp_WorkbookOpen?.Invoke(workbook); }
        }

        private void OnWorkbookBeforeClose(Excel.Workbook workbook, ref bool cancel)
        {
            // cancel is passed on by ref, so a subscriber that sets it to true cancels the close
            // in Excel. When the event is suppressed or has no subscriber, Excel's value is left
            // as it came.
            if (!IsSuppressed(workbook)) { ExcelApp_WorkbookBeforeClose?.Invoke(workbook, ref cancel); }
        }

        private void OnWorkbookBeforeSave(Excel.Workbook workbook, bool saveAsUi, ref bool cancel)
        {
            if (!IsSuppressed(workbook)) { ExcelApp_WorkbookBeforeSave?.Invoke(workbook, saveAsUi, ref cancel); }
        }
    }
}
