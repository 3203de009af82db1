/*
 * The work item of the report dialog. Its state handler holds the table (the report list model
 * that the type catalog names); the macro fills it cell by cell, row after row from column 0, and
 * names the columns. ShowReport shows the table in a window until the user closes it; the window
 * exports the table through the export service of this work item, asking for the folder with the
 * folder browser service.
 */
namespace Torderel.PeldeRel.AppComponents.Workflow.ReportDialog
{
    using System;
    using Torderel.Framework.Collections;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.AppComponents.Business.Microparts;
    using Torderel.PeldeRel.AppComponents.Presentation.ReportDialog;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog;

    public class ReportDialogWorkItem : WorkItem, IDmsReportDialogWorkItem
    {
        private string _remark;
        private string _resolveHint;
        private ReportDialogView _view;

        private IDmsReportListModel Model => Services.Get<IDmsReportListStateHandler>(true).ReportListModel;

        public WorkItem AsWorkItem()
        {
            return this;
        }

        protected override void OnRunStarted()
        {
            Services.AddNew<DmsReportListStateHandler, IDmsReportListStateHandler>();
            Services.AddNew<DmsReportListExportService, IDmsReportListExportService>();
            Services.Add<IDmsFolderBrowserService>(new FolderBrowserService());
        }

        public void Initialize(int numberOfColumns)
        {
            var modelType = Services.Get<ITypeCatalog>(true).GetRegisteredType(typeof(IDmsReportListModel));
            var model = (IDmsReportListModel)Activator.CreateInstance(modelType);
            model.InitializeDataColumns(numberOfColumns);
            Services.Get<IDmsReportListStateHandler>(true).ReportListModel = model;
        }

        public void AddColumnData(int columnIndex, string itemText)
        {
            Model.AddColumnValue(columnIndex, itemText);
        }

        public void SetColumnHeaderText(int columnIndex, string headerText)
        {
            Model.SetColumnHeader(columnIndex, headerText);
        }

        public void SetRemarkAndState(string remark)
        {
            _remark = remark;
        }

        public void SetResolveHint(string resolveHint)
        {
            _resolveHint = resolveHint;
        }

        public void ShowReport(bool show)
        {
            if (!show)
            {
                return;
            }

            using (_view = new ReportDialogView(Model, _remark, _resolveHint, Services.Get<IDmsReportListExportService>(true)))
            {
                _view.ShowDialog();
            }

            _view = null;
        }

        public void CloseReport()
        {
            _view?.Close();
        }
    }
}
