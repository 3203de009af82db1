/*
 * Drives a report dialog through a child work item. Init starts the work item if none is held and
 * sets the column count. The setters fill headers, rows, remark and resolve hint, and ShowReport
 * shows the dialog and then closes and drops the work item. After ShowReport or CloseReport, the
 * setters therefore fail in their guard until Init runs again. Errors other than system exceptions
 * are recorded and returned as false, or simply recorded in the void SetResolveHint, rather than
 * thrown.
 */
using System;

using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
#pragma warning disable 1591
  /// <summary>
  /// Reportdialog-Service
  /// </summary>
  [Service(typeof (IDmsReportDialogService))]
  [DmsService(typeof(IDmsReportDialogService))]
  public sealed class DmsReportDialogService : DmsBaseMicropartService, IDmsReportDialogService
  {
    #region Implementation of IDmsReportDialogService

    public bool Init(string strMakroName, short intCols)
    {
      var returnResult = true;

      try
      {
        // A work item still held from earlier calls is reused rather than replaced; only a null
        // field starts a new one.
        GuardReportDialogWorkItem(true);

        ReportDialogWorkItem.Initialize(intCols);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, ReportDialogModule.ServiceInit, TraceCategory.Microparts, ex);

        // Non-system failures, including the guard's own exception, end as false instead of
        // propagating.
        returnResult = false;
      }

      return returnResult;
    }

    public bool AddReportItem(short intColNr, string strItemText)
    {
      var returnResult = true;

      try
      {
        // Without a prior Init the guard throws; that exception is caught below and yields false.
        GuardReportDialogWorkItem();

        ReportDialogWorkItem.AddColumnData(intColNr, strItemText);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, ReportDialogModule.ServiceInit, TraceCategory.Microparts, ex);

        returnResult = false;
      }
      return returnResult;
    }

    public bool ShowReport(bool blnShow)
    {
      var returnResult = true;

      try
      {
        GuardReportDialogWorkItem();

        this.ReportDialogWorkItem.ShowReport(blnShow);
        // CloseReport handles its own errors, so a failure there is recorded but leaves this
        // method's result true.
        CloseReport();
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, ReportDialogModule.ServiceShowReport, TraceCategory.Microparts, ex);

        returnResult = false;
      }
      return returnResult;
    }

    public bool CloseReport()
    {
      var returnResult = true;
      try
      {
        // Checks the field rather than calling the guard, so closing with no work item does
        // nothing and returns true.
        if (_reportDialogWorkItem != null)
        {
          ReportDialogWorkItem.CloseReport();
          // Reached only if CloseReport succeeded; when it throws, the work item stays held and a
          // later Init reuses it.
          DisposeReportDialogWorkItem();
        }
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, ReportDialogModule.ServiceCloseReport, TraceCategory.Microparts, ex);

        returnResult = false;
      }
      return returnResult;
    }

    public bool SetColHeaderText(short intColNr, string strColHeaderText)
    {
      var returnResult = true;
      try
      {
        GuardReportDialogWorkItem();

        this.ReportDialogWorkItem.SetColumnHeaderText(intColNr, strColHeaderText);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, ReportDialogModule.ServiceSetColHeaderText, TraceCategory.Microparts, ex);

        returnResult = false;
      }
      return returnResult;
    }

    public bool SetRemarkText(string strRemark)
    {
      var returnResult = true;
      try
      {
        GuardReportDialogWorkItem();

        this.ReportDialogWorkItem.SetRemarkAndState(strRemark);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, ReportDialogModule.ServiceSetRemarkText, TraceCategory.Microparts, ex);

        returnResult = false;
      }
      return returnResult;
    }

    public bool SetTitle(string strTitle)
    {
      return true;
    }


    public void SetResolveHint(string resolveHint)
    {
      try
      {
        GuardReportDialogWorkItem();

        ReportDialogWorkItem.SetResolveHint(resolveHint);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        // Recorded but not rethrown, so the caller gets no sign of the failure.
        DmsRecorder.RecordError(Reasons.Technical, ReportDialogModule.ServiceSetResolveHint, TraceCategory.Microparts, ex);
      }
    }
    #endregion


    #region Class members

    /// <summary>
    /// Plain accessor with no lazy creation; the field is set only by the guard with initialize and
    /// cleared by DisposeReportDialogWorkItem.
    /// </summary>
    private IDmsReportDialogWorkItem ReportDialogWorkItem { get { return this._reportDialogWorkItem; } }

    private IDmsReportDialogWorkItem _reportDialogWorkItem;

    private void GuardReportDialogWorkItem(bool initialize = false)
    {
      // is work-item null and required, but can be (re)initialized ...
      if (this._reportDialogWorkItem == null)
      {
        if (initialize)
        {
          this._reportDialogWorkItem = StartReportDialogWorkItem();
        }
        else
        {
          throw new DmsBusinessException("report-dialog-workitem is <null>");
        }
      }
    }


    private IDmsReportDialogWorkItem StartReportDialogWorkItem()
    {
      // Checked here because both the WorkItemManager getter and GetWorkItem depend on it.
      if (this.WorkItem == null)
      {
        throw new DmsBusinessException("required workitem is <null>");
      }

      var reportDialogWorkItem = this.WorkItemManager.GetWorkItem<IDmsReportDialogWorkItem>(this.WorkItem);
      // Run before it is returned, so the guard always stores a started work item.
      reportDialogWorkItem.AsWorkItem().Run();

      return reportDialogWorkItem;
    }

    private void DisposeReportDialogWorkItem()
    {
      if (this._reportDialogWorkItem != null)
      {
        // Skips Terminate for a work item that is already terminated, then clears the field in
        // either case so the next Init starts a new one.
        if (this._reportDialogWorkItem.AsWorkItem().Status != WorkItemStatus.Terminated)
        {
          this._reportDialogWorkItem.AsWorkItem().Terminate();
        }
        
        this._reportDialogWorkItem = null;
      }
    }

    #endregion

  }

#pragma warning restore 1591
}
