/*
 * The work item of the report dialog: a table that a macro fills cell by cell, with column
 * titles, a remark and a hint, shown in a window that can export the table.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog
{
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;

    public interface IDmsReportDialogWorkItem : IMicropartWorkItem
    {
        void Initialize(int numberOfColumns);

        void AddColumnData(int columnIndex, string itemText);

        void SetColumnHeaderText(int columnIndex, string headerText);

        void SetRemarkAndState(string remark);

        void SetResolveHint(string resolveHint);

        void ShowReport(bool show);

        void CloseReport();
    }
}
