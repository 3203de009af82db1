/*
 * Decides whether a requested application and use case may start, using one record of the running
 * use case that is shared by all processes. Every operation first takes the instance lock and then
 * the named cross-process lock, so reading and writing the record is atomic across threads and
 * processes. A request claims the record when it is empty. Otherwise the request is refused and,
 * unless the same process already holds the same pair, the user may be warned. The returned
 * guard's Dispose calls UnguardOiUseCase, which clears the record for granted guards. Disposing
 * the guardian ends the shared process management. Non-system exceptions are recorded. During
 * guarding they become a failure guard, and during release they are rethrown as
 * OiUseCaseException.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using static Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;


namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
  /// <summary>
  /// System service that makes sure that only one OiUseCase is running at a time,
  /// even throughout multiple processes instances.
  /// </summary>
  [DmsService(typeof(IOiUseCaseGuardian))]
  public sealed class OiUseCaseGuardian : OiUseCaseBaseService, IOiUseCaseGuardian
  {
    // ------------------------------------------------------------------ Constructors

    /// <summary>
    /// Parameterless constructor, needed for autoservice instantiation
    /// </summary>
    public OiUseCaseGuardian()
    {}


    // ------------------------------------------------------------------ Constants & Statics

    private const string OiProcessMutexName = @"DMSclassicOiMutex";


    #region Public Interface
    // ------------------------------------------------------------------ Public Members

    /// <summary>
    /// Tries to set the requested Oi Use Case as active, thus allowing it to run.
    /// May fail, if there is allready another Oi Use Case runnung.
    /// </summary>
    /// <param name="application">The desired OiApplication to run a specific OiUseCase on</param>
    /// <param name="useCase">The Oi Use Case to run on</param>
    /// <param name="withUiFeedback">If true, shows a user message box in case of an already running other Oi Use Case.</param>
    /// <returns>A guard instance containing the guard decision</returns>
    public IOiUseCaseGuard GuardOiUseCase(OiApplication application, OiUseCase useCase, bool withUiFeedback)
    {
      // The scope records the requested pair and the feedback flag, and collects the information
      // lines written below.
      using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration,
                                                 UseCaseBusinessModule.GuardOiUseCase,
                                                 $"{application} | {useCase} | {withUiFeedback}",
                                                 null,
                                                 this)) // ==============
      {
        // The instance lock serializes threads in this process. The process lock then serializes
        // processes. All three locking methods take them in this same order.
        lock (InstanceLock)
        {
          try
          {
            // Every process uses the same mutex name, so the check-then-write on the shared record
            // below cannot interleave with another process.
            using (new ProcessSyncLock(OiProcessMutexName))
            {
              var currentOiProcess = OiSharedProcessInformation.GetCurrentOiProcess();
              scope.RecordInformation($"CURRENT: {currentOiProcess.Application} | {currentOiProcess.UseCase}");

              // An empty record means no use case is active anywhere, so this request claims the
              // slot.
              if (Equals(currentOiProcess, OiProcessInformation.Empty))
              {
                // No print, indexing, profiling or attribute-setting use case running -> may start this one
                OiSharedProcessInformation.WriteCurrentOiProcess(application, useCase);
                scope.RecordInformation($"MADE ACTIVE {application} | {useCase}");

                // A granted guard reports the requested pair as the running pair as well.
                return new OiUseCaseGuard(true, application, useCase, application, useCase, false);
              }

              // A repeat request skips the warning and is refused silently. For example, if
              // process 1200 holds application A and Print, another request for A and Print from
              // 1200 shows nothing. The same request from process 4400 would warn the user.
              if (!IsRequestedOiUseCaseTheSameAsCurrent(application, useCase, currentOiProcess))
              {
                // Only warn the user, that another (related) Oi Use Case is still active and should end first
                ProvideEndUserFeedback(application, useCase, currentOiProcess, withUiFeedback);
              }

              // Both remaining paths refuse the request. The guard carries the active pair so the
              // caller can report it.
              scope.RecordInformation($"NOT allowed to run!");
              return new OiUseCaseGuard(false, application, useCase, currentOiProcess.Application, currentOiProcess.UseCase, false);
            }
          }
          catch (Exception ex)
          {
            // System exceptions pass through unchanged. Others, including an OiUseCaseException
            // from ProvideEndUserFeedback unless IsSystemException flags it, are logged and turned
            // into a failure guard.
            if (DmsExceptionHelper.IsSystemException(ex))
            {
              throw;
            }

            DmsRecorder.RecordError(Reasons.OfficeIntegration,
                                    UseCaseBusinessModule.GuardOiUseCase,
                                    null, ex);

            // The failure guard is not granted, so disposing it never releases the shared record.
            return OiUseCaseGuard.GetTechnicalFailureGuard(application, useCase);
          }
        }
      }
    }


    /// <summary>
    /// Unguards a successfully running office integration user case.
    /// </summary>
    /// <param name="currentUseCase">The tuple of informations regarding the current Use Case</param>
    /// <exception cref="ArgumentNullException">If the arguemnt is NULL, which it should not be.</exception>
    /// <exception cref="OiUseCaseException">If there was a failure in the communication to the guardian or its usage.</exception>
    public void UnguardOiUseCase(IOiUseCaseGuard currentUseCase)
    {
      // This check comes before the scope because the scope's message reads the guard's
      // properties.
      if (null == currentUseCase)
      {
        throw new ArgumentNullException(nameof(currentUseCase), @"argument is MANDATORY!");
      }

      using (var scope =
        DmsRecorder.RecordScope(
          Reasons.OfficeIntegration,
          UseCaseBusinessModule.UnguardOiUseCase,
          $"{currentUseCase.CurrentRunningApplication} | {currentUseCase.CurrentRunningUseCase}",
          null,
          this)) // ==============
      {
        // Same lock order as GuardOiUseCase, which keeps the record consistent with concurrent
        // guard requests.
        lock (InstanceLock)
        {
          try
          {
            using (new ProcessSyncLock(OiProcessMutexName))
            {
              // The record is cleared without comparing it to the guard's pair, so only the holder
              // of a granted guard should call this.
              if (currentUseCase.UseCaseAllowedToRun && !currentUseCase.TechnicalFailure)
              {
                // Reset the current OiProcessinformation to empty.
                OiSharedProcessInformation.ResetCurrentOiProcess();
                scope.RecordInformation("RESET done.");
              }
              else
              {
                // We never were allowed to run, so why bother resetting the current OiProcessinformation state?
                scope.RecordInformation($"requirements for reset NOT given! ({currentUseCase.UseCaseAllowedToRun})");
              }
            }
          }
          catch (Exception ex)
          {
            if (DmsExceptionHelper.IsSystemException(ex))
            {
              throw;
            }

            DmsRecorder.RecordError(Reasons.OfficeIntegration,
                                    UseCaseBusinessModule.UnguardOiUseCase,
                                    null, ex);

            // The failure reaches the caller as an OiUseCaseException with a retry recommendation
            // and the use case name in its German message. The original exception is kept as the
            // inner exception.
            throw new OiUseCaseException(
              $"PELDEREL Ablauf '{currentUseCase.CurrentRunningUseCase.GetUseCaseName()}' " +
              "konnte nicht erfolgreich beendet werden.",
              ex,
              ActionRecommendations.PleaseRetry);
          }
        }
      }
    }


    /// <summary>
    /// Used for IDisposable Pattern
    /// </summary>
    public void Dispose()
    {
      // Disposes the whole guardian, not a single guard, and ends the shared process management
      // for this process.
      Dispose(true);
    }

    #endregion Public Interface


    #region Private Implementation
    // ------------------------------------------------------------------ Private Members

    private readonly object InstanceLock = new object();


    private void Dispose(bool disposing)
    {
      // The scope records the disposing flag.
      using (DmsRecorder.RecordScope(Reasons.OfficeIntegration, UseCaseBusinessModule.GuardianDispose, disposing.ToString(), null, this)) // ==============
      {
        if (disposing)
        {
          //Free managed resources here
          lock (InstanceLock)
          {
            try
            {
              using (new ProcessSyncLock(OiProcessMutexName))
              {
                // This runs under the mutex, like every other access to the shared record. Errors
                // are logged rather than thrown, so disposing fails only on system exceptions.
                OiSharedProcessInformation.TerminateOiProcessManagement();
              }
            }
            catch (Exception ex)
            {
              if (DmsExceptionHelper.IsSystemException(ex))
              {
                throw;
              }

              DmsRecorder.RecordError(Reasons.OfficeIntegration, UseCaseBusinessModule.GuardianDispose, null, ex);
            }
          }
        }
      }
    }


    /// <summary>
    /// In DialogMode or debug mode, feedback is given, that another Oi Use Case like indexing or printing is still running
    /// and prohibits the application and Oi Use Case from doing anything.
    /// The user may cancel the previous intended action, no second action may take place.
    /// </summary>
    /// <param name="application">The desired OiApplication to run a specific OiUseCase on</param>
    /// <param name="useCase">The Oi Use Case to run on</param>
    /// <param name="currentOiProcess">Identifier fo the current active oi process</param>
    /// <param name="withUiFeedback">If set to false, Uis may NOT be shown for any kind of user feedback.</param>
    /// <exception cref="OiUseCaseException">Encapsulates any problems occuring while trying to provide the requested user feedback.</exception>
    private void ProvideEndUserFeedback(OiApplication application, 
                                        OiUseCase useCase, 
                                        OiProcessInformation currentOiProcess, 
                                        bool withUiFeedback)
    {
      try
      {
        // When feedback is off, nothing is shown, but the caller still refuses the request.
        if (withUiFeedback)
        {
          var requestedApplicationName = application.GetApplicationName();
          var requestedUseCaseName = useCase.GetUseCaseName();

          var activeApplicationName = currentOiProcess.Application.GetApplicationName();
          var activeUseCaseName = currentOiProcess.UseCase.GetUseCaseName();

          // The message starts with message number 51 and names both the refused requested action
          // and the active action the user must finish first.
          var message = $"{OiUiGlobals.Messages.MakeMessageNumber(51)}\n\n" +
                        $"Die angeforderte Aktion '{requestedUseCaseName}' in der Anwendung '{requestedApplicationName}' " +
                        @"kann zum gegenwärtigen Zeitpunkt nicht durchgeführt werden, da in Verbindung mit der PELDEREL Office-Integration noch eine andere Aktion aktiv ist." +
                        "\n\n" +
                        $@"Bitte beenden Sie zunächst die bereits aktive Aktion '{activeUseCaseName}' " +
                        $@"in der Anwendung '{activeApplicationName}' (z.B. durch Bestätigung oder " +
                        @"Abbruch der Indexmaske, Profilauswahl oder Revisionsinformation).";

          MessageService.ShowWarningMessage(message);
        }
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.OfficeIntegration,
                                UseCaseBusinessModule.ProvideEndUserFeedback,
                                null, ex);

        // This wrapped exception propagates to the catch in GuardOiUseCase, which turns it into a
        // failure guard.
        throw new OiUseCaseException("Fehler bei der Aufbereitung einer Meldung", ex);
      }
    }


    /// <summary>
    /// Checks that on an equal OiApplication requested the OiUseCase is not already running to have more than one instance running 
    /// </summary>
    /// <param name="application">The desired OiApplication to run a specific OiUseCase on</param>
    /// <param name="useCase">The Oi Use Case to run on</param>
    /// <param name="currentOiProcess">Identifier fo the current active oi process</param>
    /// <returns>True, if the same app and the same use cause are already regiestered as runing</returns>
    private bool IsRequestedOiUseCaseTheSameAsCurrent(OiApplication application, 
                                                        OiUseCase useCase,
                                                        OiProcessInformation currentOiProcess)
    {
      // Any path that does not confirm a full match leaves the result false.
      bool result = false;

      using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration,
                                                 UseCaseBusinessModule.IsRequestedOiUseCaseTheSameAsCurrent,
                                                 $"{application} | {useCase}",
                                                 null,
                                                 this)) // ==============
      {
        // All three values must match: the calling process id, the application and the use case.
        // The same pair held by another process does not count.
        try
        {
          // Same process, application and use case already registered as running
          if (Process.GetCurrentProcess().Id == currentOiProcess.ProcessId &&
              application == currentOiProcess.Application &&
              useCase == currentOiProcess.UseCase)
          {
            result = true;
          }
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.OfficeIntegration,
                                  UseCaseBusinessModule.IsRequestedOiUseCaseTheSameAsCurrent,
                                  null, ex);

          // After an error, the request is treated as different, so GuardOiUseCase still tries to
          // warn the user.
          result = false;
        }

        // The result is recorded in invariant culture as the scope's return value.
        scope.SetScopeReturnValue(result.ToString(CultureInfo.InvariantCulture));
      }

      return result;
    }


    #endregion Private Implementation
  }
}
