/*
 * Runs multi-indexing of a field list on a task that delegates to the multi-index backend service,
 * either on the thread pool or synchronously, depending on configuration. Each call to
 * ExecuteMultiIndexing replaces the progress handler and the cancellation source, builds a new
 * task with three continuations, and then starts it. The continuations report completion,
 * cancellation or failure to the observer on the caller's synchronization context. Progress values
 * go into the observer's UIWorkItem state, and CancelMultiIndexing and IsMultiIndexingRunning act
 * only on the latest run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.ConfigurationModel;
// REMINDER: needed for '<ServiceAttribute>'
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// '<see cref="DmsMultiIndexProcessingService"/>' is the 'multi-index-backend-service' to process the multi-indexing.
  /// Normally this service is always in background-mode.
  /// </summary>
  [Service(typeof(IDmsMultiIndexProcessingService))]
  public sealed class DmsMultiIndexProcessingService : DmsBaseMicropartService, IDmsMultiIndexProcessingService
  {
    #region Member

    private IDmsMultiIndexBackendService _backendService;
    private IDmsMultiIndexObserver _multiIndexObserver;
    /// <summary>
    /// Stays null when no processing setup is found, and in that case configuration is read again
    /// on every access of ProcessingSetupData.
    /// </summary>
    private DmsMultiIndexProcessingSetupData _setupData;

    #endregion // Member


    #region Properties

    public IDmsMultiIndexObserver MultiIndexObserver
    {
      get
      {
        return _multiIndexObserver;
      }

      set
      {
        _multiIndexObserver = value;
        if (_multiIndexObserver != null)
        {
          // A non-null observer that is not a UIWorkItem makes this cast yield null, and progress
          // values are then dropped in OnMultiIndexingProgressChanged.
          MultiIndexWorkItem = _multiIndexObserver as UIWorkItem;
        }
      }
    }

    private UIWorkItem MultiIndexWorkItem { get; set; }

    /// <summary>
    /// Replaced on every run; the backend reports integer progress through it.
    /// </summary>
    private IProgress<int> ProgressHandler { get; set; }

    /// <summary>
    /// Belongs to the latest run; the previous source is disposed when a new run begins.
    /// </summary>
    private CancellationTokenSource CancellationHandler { get; set; }

    /// <summary>
    /// The task of the latest run; it has Created status from construction until Start or
    /// RunSynchronously is called.
    /// </summary>
    private System.Threading.Tasks.Task<IReadOnlyCollection<Interfaces.DomainModel.MultiIndexResultDocument>> MultiIndexingTask { get; set; }

    private IDmsMultiIndexBackendService BackendService
    {
      get
      {
        // Resolved from the work item's services on first use and reused after that.
        if (_backendService == null)
        {
          _backendService = WorkItem.Services.Get<IDmsMultiIndexBackendService>();
        }
        return _backendService;
      }
    }

    private DmsMultiIndexProcessingSetupData ProcessingSetupData
    {
      get
      {
        if (_setupData == null)
        {
          // The container's Setup never yields null, so a found container always sets _setupData.
          DmsMultiIndexProcessingSetup processingSetupDataContainer = GetProcessingServiceSetup();
          if (processingSetupDataContainer != null)
          {
            _setupData = processingSetupDataContainer.Setup;
          }
        }
        return _setupData;
      }
    }

    #endregion // Properties


    #region 'IDmsMultiIndexProcessingService'
    /// <summary>
    /// Executes the 'multi-indexing' with '<paramref name="fieldList"/>'.
    /// </summary>
    /// <param name="fieldList">The collection of field-informations.</param>
    /// <exception cref="System.ArgumentNullException">NO fieldList given!</exception>
    /// <exception cref="DmsAppComponentsBusinessException">ERROR: in ExecuteMultiIndexing</exception>
    public void ExecuteMultiIndexing(IReadOnlyCollection<Interfaces.DomainModel.MultiIndexValueField> fieldList)
    {
      if (fieldList == null)
      {
        throw new ArgumentNullException("fieldList", "NO fieldList given!");
      }

      using (IRecorderScope detailsScope = DmsRecorder.RecordScope(Reasons.Processing, OpCodes.MultiIndexDialog.MultiIndexDialogModule.BusinessExecuteMultiIndexing, fieldList.Count.ToString(System.Globalization.CultureInfo.CurrentCulture), "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
      {
        // The order matters: the progress handler and the token must exist before the task is
        // built, because the task captures the token and its body reads ProgressHandler.
        try
        {
          // prepare for progress
          PrepareProgressHandler();
          detailsScope.RecordInformation("progress ok");

          // prepare for cancellation
          CancellationToken cancellationToken = PrepareCancellationToken();
          detailsScope.RecordInformation("cancellation ok");

          // do the 'multi-indexing'
          ExecuteMultiIndexing(fieldList, cancellationToken);
        }
        catch (Exception exException)
        {
          // System exceptions propagate unchanged and unrecorded; all others are recorded, and
          // only those that are not already business exceptions get wrapped.
          if (exException.IsSystemException())
          {
            throw;
          }
          DmsRecorder.RecordError(Reasons.BusinessLogic, OpCodes.MultiIndexDialog.MultiIndexDialogModule.BusinessExecuteMultiIndexing, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", exException);

          if (exException.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }
          throw new DmsAppComponentsBusinessException("ERROR: in ExecuteMultiIndexing", exException);
        }
      }
    }

    /// <summary>
    /// Cancel the multi-indexing
    /// </summary>
    public void CancelMultiIndexing()
    {
      // Before the first run there is no source and nothing happens; afterwards this signals the
      // token given to the latest task and its backend call.
      if (CancellationHandler != null)
      {
        CancellationHandler.Cancel();
      }
    }

    /// <summary>
    /// Determines whether is multi indexing is running.
    /// </summary>
    /// <returns>Indicator is running or not.</returns>
    public bool IsMultiIndexingRunning()
    {
      var returnValue = false;

      // With no task yet the answer is false. A constructed but unstarted task reports true, and
      // one in RanToCompletion, Canceled or Faulted status reports false.
      if (MultiIndexingTask != null)
      {
        // REMINDER: multi-indexing is 'running' when 'Created', 'WaitingToRun' or 'Running'
        returnValue = MultiIndexingTask.Status == System.Threading.Tasks.TaskStatus.Created || MultiIndexingTask.Status == System.Threading.Tasks.TaskStatus.WaitingToRun || MultiIndexingTask.Status == System.Threading.Tasks.TaskStatus.Running;
      }

      return returnValue;
    }

    #endregion // 'IDmsMultiIndexProcessingService'


    #region Different Processing-Stuff

    /// <summary>
    /// Prepares the progress-handler.
    /// </summary>
    private void PrepareProgressHandler()
    {
      // remove old
      ResetProgressHandler();
      // create new
      CreateProgressHandler();
    }

    /// <summary>
    /// Resets the progress-handler.
    /// </summary>
    private void ResetProgressHandler()
    {
      if (ProgressHandler is Progress<int> progressor)
      {
        // Unsubscribing keeps progress reports from an earlier run from reaching the work item
        // state once a new run has started.
        progressor.ProgressChanged -= new EventHandler<int>(OnMultiIndexingProgressChanged);
      }
      ProgressHandler = default;
    }

    /// <summary>
    /// Creates the progress-handler.
    /// </summary>
    private void CreateProgressHandler()
    {
      // Progress<int> captures the SynchronizationContext current at construction and raises
      // ProgressChanged there, so building it on the calling thread routes backend reports back to
      // that thread.
      var newHandler = new Progress<int>();
      newHandler.ProgressChanged += new EventHandler<int>(OnMultiIndexingProgressChanged);
      ProgressHandler = newHandler;
    }

    /// <summary>
    /// Prepares the cancellation token.
    /// </summary>
    private CancellationToken PrepareCancellationToken()
    {
      ResetCancellationHandler();
      CreateCancellationHandler();

      return CancellationHandler.Token;
    }

    /// <summary>
    /// Resets the cancellation-handler.
    /// </summary>
    private void ResetCancellationHandler()
    {
      if (CancellationHandler != null)
      {
        // The old source is disposed before it is replaced, so a later CancelMultiIndexing only
        // affects the new run.
        CancellationHandler.Dispose();
        CancellationHandler = default;
      }
    }

    /// <summary>
    /// Creates the cancellation-handler.
    /// </summary>
    private void CreateCancellationHandler()
    {
      CancellationHandler = new CancellationTokenSource();
    }

    private void ExecuteMultiIndexing(IReadOnlyCollection<Interfaces.DomainModel.MultiIndexValueField> fieldList, CancellationToken cancellationToken)
    {
      if (fieldList == null)
      {
        throw new ArgumentNullException("fieldList", "NO fieldList given!");
      }
      using (IRecorderScope detailsScape = DmsRecorder.RecordScope(Reasons.Processing, OpCodes.MultiIndexDialog.MultiIndexDialogModule.BusinessExecuteMultiIndexing, "private execute ({0})", "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this, fieldList.Count))
      {
        // prepare for 'multi-indexing'
        SetUpExecutionEnvironment(fieldList, cancellationToken);
        // execute the 'multi-indexing'
        ExecuteTheMultiIndexing();
        detailsScape.RecordInformation("multi-index-processing started!");
      }
    }

    /// <summary>
    /// Sets up the environment for async execution of 'multi-indexing'.
    /// </summary>
    /// <param name="fieldList">The field list</param>
    /// <param name="cancellationToken">Cancellation-Token</param>
    /// <exception cref="System.ArgumentNullException">NO fieldList given!</exception>
    private void SetUpExecutionEnvironment(IReadOnlyCollection<Interfaces.DomainModel.MultiIndexValueField> fieldList, CancellationToken cancellationToken)
    {
      if (fieldList == null)
      {
        throw new ArgumentNullException("fieldList", "NO fieldList given!");
      }

      // The field list travels as task state, and the token also goes to the Task constructor. If
      // the backend ends by throwing OperationCanceledException for this cancelled token, the task
      // ends Canceled rather than Faulted.
      MultiIndexingTask = new System.Threading.Tasks.Task<IReadOnlyCollection<Interfaces.DomainModel.MultiIndexResultDocument>>((object state) =>
      {
        // The state is always the fieldList checked above, so this guard only protects the type
        // test.
        if (!(state is IReadOnlyCollection<Interfaces.DomainModel.MultiIndexValueField> value))
        {
          throw new ArgumentException("innerFieldList is <null>!");
        }

        // ProgressHandler and BackendService are read when the body runs, not when the task is
        // built.
        return BackendService.ExecuteMultiIndexing(value, ProgressHandler, cancellationToken);
      }, fieldList, cancellationToken);

      // ok
      _ = MultiIndexingTask.ContinueWith((Task<IReadOnlyCollection<Interfaces.DomainModel.MultiIndexResultDocument>> multiIndexingTask) =>
      {
        // Each continuation passes CancellationToken.None, so cancelling the run never suppresses
        // the notice. Each uses TaskScheduler.FromCurrentSynchronizationContext, which throws
        // InvalidOperationException when the caller has no synchronization context. This one runs
        // only on RanToCompletion, so Result returns without blocking or throwing.
        IReadOnlyCollection<Interfaces.DomainModel.MultiIndexResultDocument> resultDocumentList = multiIndexingTask.Result;
        if (MultiIndexObserver != null)
        {
          MultiIndexObserver.OnRanToCompletion(resultDocumentList);
        }
      }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());

      // cancelled
      _ = MultiIndexingTask.ContinueWith((Task<IReadOnlyCollection<Interfaces.DomainModel.MultiIndexResultDocument>> multiIndexingTask) =>
      {
        // Runs only when the task ended Canceled, for example after CancelMultiIndexing when the
        // backend has observed the token.
        if (MultiIndexObserver != null)
        {
          MultiIndexObserver.OnCancelled();
        }
      }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskContinuationOptions.OnlyOnCanceled, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());


      // error
      _ = MultiIndexingTask.ContinueWith((Task<IReadOnlyCollection<Interfaces.DomainModel.MultiIndexResultDocument>> multiIndexingTask) =>
      {
        if (MultiIndexObserver != null)
        {
          // Runs only on Faulted; Exception is the AggregateException that wraps what the backend
          // threw.
          MultiIndexObserver.OnError(multiIndexingTask.Exception);
        }
      }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Executes 'thee' multi-indexing.
    /// </summary>
    private void ExecuteTheMultiIndexing()
    {
      // per default we run in background
      bool isRunInBackGround;
      // With no processing setup found, the run defaults to background mode.
      if (ProcessingSetupData != null)
      {
        isRunInBackGround = ProcessingSetupData.RunInBackground;
      }
      else
      {
        isRunInBackGround = true;
      }

      if (MultiIndexingTask != null)
      {
        // Start queues the task on the default scheduler and returns at once. RunSynchronously
        // blocks the calling thread until the backend returns and stores any exception in the task
        // instead of throwing it, so failures still reach OnError through the continuation.
        if (isRunInBackGround)
        {
          // run asynchronously
          MultiIndexingTask.Start();
        }
        else
        {
          // run synchronously
          MultiIndexingTask.RunSynchronously();
        }
      }
    }

    /// <summary>
    /// Gets the processing service setup.
    /// </summary>
    private DmsMultiIndexProcessingSetup GetProcessingServiceSetup()
    {
      DmsMultiIndexProcessingSetup retSetup = null;
      // ensure to use own configuration-context
      var configContext = ConfigurationManager.GetConfigurationContext("Torderel.PeldeRel.AppComponents.MultiIndexDialog.PlugIn");
      // The processing setup is always read from the dialog plug-in's configuration context; a
      // missing context or setup returns null.
      if (configContext != null)
      {
        var isSetupFound = ConfigurationManager.TryRead(out DmsMultiIndexProcessingSetup setupContainer, configContext);
        if (isSetupFound)
        {
          retSetup = setupContainer;
        }
      }
      return retSetup;
    }

    #endregion // Processing-Stuff


    #region Helper-Methods

    /// <summary>
    /// Called when the 'multi-indexing' progress changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The progress-value.</param>
    private void OnMultiIndexingProgressChanged(object sender, int e)
    {
      if (MultiIndexWorkItem != null)
      {
        // Only the latest value is kept under "Microparts.ProgressChanged"; for example, reports
        // of 10 and then 20 leave 20 in the state.
        MultiIndexWorkItem.State["Microparts.ProgressChanged"] = e;
      }
    }
    #endregion //Helper-Methods
  }
}
