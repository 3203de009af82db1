/*
 * Forces two rounds of garbage collection with finalizer waits, and asks the application manager
 * to terminate the hosting application when one is registered. Both operations run inside a
 * recorder scope and record failures rather than pass them on. The one exception is that shutdown
 * rethrows exceptions classed as system exceptions.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.PrivateInterfaces;
using System;

namespace Torderel.PeldeRel.Shared.Interfaces
{
  /// <summary>
  /// Encapsulates all relevant functionality to finalize SDI-applications in order to
  /// orchestrate resource usage and preserve resourcs among application-restarts.
  /// </summary>
  [DmsService(typeof(IDmsFinalizeHelper))]
  public sealed class DmsFinalizeHelper : IDmsFinalizeHelper
  {
    /// <summary>
    /// Invoke Garbage-Collection an wait for pendng finalizers twice.
    /// </summary>
    public void TriggerGarbageCollection()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Procedure, OpCodes.NetServicesCollectionModule.TriggerGarbageCollection))
      {
        try
        {
          // A first collection queues objects that have finalizers; waiting lets those finalizers
          // run, so whatever they release can only be reclaimed by the second collection below.
          GC.Collect();
          GC.WaitForPendingFinalizers();
          scope.RecordInformation("first collect done!");

          GC.Collect();
          GC.WaitForPendingFinalizers();
          scope.RecordInformation("second collect done!");
        }
        catch (Exception ex)
        {
          // Any failure is recorded and swallowed, so the caller continues even if a collection
          // step throws.
          DmsRecorder.RecordError(OpCodes.NetServicesCollectionModule.TriggerGarbageCollection, ex);
        }
      }
    }

    /// <summary>
    /// Shuts the DFL-application down.
    /// </summary>
    public void ShutdownApplication()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Procedure, OpCodes.NetServicesCollectionModule.ShutdownApplication))
      {
        try
        {
          // get the DFL-application if any ..
          var appManager = DmsServiceProvider.GetService<IApplicationManager>();

          // When the lookup yields no manager, nothing is terminated and only that fact is
          // recorded.
          if (appManager != null)
          {
            // terminate the DFL-app ..
            appManager.Terminate();
            scope.RecordInformation("DFL-app terminated!");
          }
          else
          {
            scope.RecordInformation("NO app-manager");
          }
        }
        catch (Exception ex)
        {
          // Exceptions the helper classes as system exceptions propagate unchanged; all others are
          // recorded and swallowed.
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(OpCodes.NetServicesCollectionModule.ShutdownApplication, ex);
        }
      }
    }
  }
}
