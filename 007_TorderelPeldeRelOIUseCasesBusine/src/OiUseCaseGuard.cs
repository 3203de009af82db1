/*
 * Carries the outcome of one guard request: whether the requested application and use case may
 * run, which pair is active if not, and whether a technical failure got in the way. The guardian
 * creates each instance with every value set, and callers only read it. Disposing a granted guard
 * hands it back to the guardian's UnguardOiUseCase, which clears the shared slot. Dispose then
 * resets every field to None or false, so a second Dispose on the same value does not call the
 * guardian again.
 */
using System.Threading;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
  /// <summary>
  /// Represents the result of a guard attempt of some requested use case being allowed to start or be told to not run. 
  /// </summary>
  internal struct OiUseCaseGuard : IOiUseCaseGuard
  {
    // ------------------------------------------------------------------ Constructors

    internal OiUseCaseGuard(bool useCaseAllowed, OiApplication requestedApp, OiUseCase requestedUseCase, OiApplication activeApp, OiUseCase activeUseCase, bool technicalFailure) : this()
    {
      UseCaseAllowedToRun = useCaseAllowed;
      RequestedApplication = requestedApp;
      RequestedUseCase = requestedUseCase;
      CurrentRunningApplication = activeApp;
      CurrentRunningUseCase = activeUseCase;
      TechnicalFailure = technicalFailure;

      // The guardian is not passed in. The UseCaseGuardian property resolves it on first need.
      _oiUseCaseGuardian = null;
    }


    // ------------------------------------------------------------------ Public Interface

    /// <summary>
    /// Whether the guard allowed the requested use case to start or not
    /// </summary>
    public bool UseCaseAllowedToRun { get; private set; }

    /// <summary>
    /// The requested application to bind the OiUseCase to
    /// </summary>
    public OiApplication RequestedApplication { get; private set; }

    /// <summary>
    /// The requested Use Case to run
    /// </summary>
    public OiUseCase RequestedUseCase { get; private set; }

    /// <summary>
    /// If the requested use case has not been allowed to start, the active current application is returned
    /// </summary>
    public OiApplication CurrentRunningApplication { get; private set; }

    /// <summary>
    /// If the requested use case has not been allowed to start, the active current use case is returned
    /// </summary>
    public OiUseCase CurrentRunningUseCase { get; private set; }
    
    /// <summary>
    /// Signals a technical failire when trying to determin the current running use case
    /// </summary>
    public bool TechnicalFailure { get; private set; }
 
    
    /// <summary>
    /// Disposes a successful guard.
    /// </summary>
    public void Dispose()
    {
      // This is the only path into Dispose(bool). The struct has no finalizer, so disposing is
      // always true.
      Dispose(true);
    }


    // ------------------------------------------------------------------ Private Implementation

    private IOiUseCaseGuardian _oiUseCaseGuardian;


    private IOiUseCaseGuardian UseCaseGuardian
    {
      get
      {
        // The null check skips the LazyInitializer call once the field is set. The property is
        // read only when disposing a granted guard, so refused and failed guards never touch
        // DmsServiceProvider.
        if (null == _oiUseCaseGuardian)
        {
          _oiUseCaseGuardian = LazyInitializer.EnsureInitialized(
            ref _oiUseCaseGuardian,
            () => DmsServiceProvider.GetService<IOiUseCaseGuardian>());
        }

        return _oiUseCaseGuardian;
      }
    }


    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        //Free managed resources here
        if (UseCaseAllowedToRun)
        {
          // This passes a boxed copy of this guard with its current values. The guardian clears
          // the shared record only when the copy is granted and has no technical failure.
          UseCaseGuardian.UnguardOiUseCase(this);
        }

        // Dropping the reference means any later use would resolve the service again.
        _oiUseCaseGuardian = null;

        // Clearing the granted flag keeps a repeated Dispose on this same value from resetting the
        // shared record again, after another use case may have claimed it.
        UseCaseAllowedToRun = false;
        RequestedApplication = OiApplication.None;
        RequestedUseCase = OiUseCase.None;

        CurrentRunningApplication = OiApplication.None;
        CurrentRunningUseCase = OiUseCase.None;

        TechnicalFailure = false;
      }
    }


    /// <summary>
    /// For conveniance, returns an ancillary object marking a failing guard
    /// </summary>
    /// <param name="application">The OiApplication to guard on what the technical failure happened while guarding</param>
    /// <param name="useCase">The OiUseCase to guard on what the technical failure happened while guarding</param>
    /// <returns>The guard instance signalling a technical failure</returns>
    internal static IOiUseCaseGuard GetTechnicalFailureGuard(OiApplication application, OiUseCase useCase)
    {
      // The guard is refused with the technical-failure flag set, and the active pair is None
      // because the current state could not be read. Disposing it calls nothing; it only resets
      // fields.
      return new OiUseCaseGuard(false, application, useCase, OiApplication.None, OiUseCase.None, true);
    }
  }
}
