/*
 * Forwards service lookup and plug-in loading to an application manager obtained from
 * DmsServiceProvider, wrapping each call in a recorder scope. Name, key and location arguments are
 * checked for null or empty before anything is forwarded. The application manager is resolved on
 * first use and then reused by every later call on this instance.
 */
namespace Torderel.PeldeRel.Shared.Base
{
  using System;
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
  using Torderel.PeldeRel.Shared.PrivateInterfaces;

  /// <summary>
  /// Typisierung des Verzeichnisdienstes für die DMS Foundation Library.
  /// </summary>
  [DmsService(typeof(IDflEnvironmentManager))]
  public sealed class DflEnvironmentManager : IDflEnvironmentManager
  {
    /// <summary>
    /// Null until the ApplicationManager property is first read.
    /// </summary>
    private IApplicationManager _applicationManager;

    /// <summary>
    /// Dienst gemäß dem Schlüssel in der ServiceMap liefern.
    /// </summary>
    /// <param name="key">Schlüsselbezeichner für den Dienste.</param>
    /// <param name="continueSearch">
    /// Weitersuche in anderen Plugins noch möglich, wenn false zurück gegeben wird.
    /// </param>
    /// <returns>Angeforderte Dienste bei Erfolg sonst NULL.</returns>
    /// <remarks>
    /// Note: Sucht nicht in DIR-Dienst-IF.
    /// </remarks>
    public object GetService(string key, out bool continueSearch)
    {
      // check untrusted input
      if (string.IsNullOrEmpty(key))
      {
        // Thrown before continueSearch is assigned, so the caller gets no search flag on this
        // path.
        throw new ArgumentNullException(nameof(key), "NO key specified for service");
      }

      // Preset before delegating; the application manager's out value replaces it.
      continueSearch = true;

      object service;

      using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.NetServicesCollectionModule.GetService, key))
      {
        // Both the service and the continueSearch flag come straight from GetDflServiceFromKey.
        service = this.ApplicationManager.GetDflServiceFromKey(key, out continueSearch);
      }

      return service;
    }

    /// <summary>
    /// LoadPlugIn - .NET Konform.
    /// </summary>
    /// <param name="plugInName">Name des PlugIns.</param>
    /// <param name="plugInLocation">Ort des PlugIns.</param>
    /// <param name="plugInType">Type des Plugins.</param>
    public void LoadPlugIn(string plugInName, string plugInLocation, DflPlugInType plugInType)
    {
      // check untrusted input
      if (string.IsNullOrEmpty(plugInName))
      {
        throw new ArgumentNullException(nameof(plugInName), "plugInName is <null> or 'empty'.");
      }

      if (string.IsNullOrEmpty(plugInLocation))
      {
        throw new ArgumentNullException(nameof(plugInLocation), "plugInLocation is <null> or 'empty'.");
      }

      using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.NetServicesCollectionModule.LoadPlugIn, "{0} | {1}", plugInName, plugInLocation))
      {
        // plugInType is forwarded without a check, unlike the name and location.
        this.ApplicationManager.LoadDflPlugIn(plugInName, plugInLocation, plugInType);
      }
    }

    /// <summary>
    ///  Security Plugin in Anwendung laden und ausführen, falls im LN3 konfiguriert.
    /// </summary>
    /// <returns>Security Plugin geladen incl. Ausführung.</returns>
    public bool GuardSecurityPlugin()
    {
      bool success;

      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.NetServicesCollectionModule.GuardSecurityPlugin))
      {
        // The result is recorded as the scope return value and passed back unchanged.
        success = this.ApplicationManager.GuardSecurityPlugin();
        scope.SetScopeReturnValue(success);
      }

      return success;
    }

    /// <summary>
    /// Sicherstellen, dass PlugIn geladen wurde - wenn möglich (also nicht geladen, Name gegeben, Location gegeben).
    /// </summary>
    /// <param name="plugInName">Name des PlugIns = LN3.Module.</param>
    /// <param name="plugInLocation">Dateiname des Modules in LN3.Module.LN3.BinaryPath (BinaryPath=$BINDIR$/ReleaseService => $BINDIR$=D:\Programme (x86)\TORDEREL\DmsReleaseService).</param>
    public void GuardComponentPlugIn(string plugInName, string plugInLocation)
    {
      // check untrusted input
      if (string.IsNullOrEmpty(plugInName))
      {
        throw new ArgumentNullException(nameof(plugInName), "NO plugInName given");
      }

      if (string.IsNullOrEmpty(plugInLocation))
      {
        throw new ArgumentNullException(nameof(plugInLocation), "NO plugInLocation given");
      }

      using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.NetServicesCollectionModule.GuardComponentPlugIn, "{0} | {1}", plugInName, plugInLocation))
      {
        // Same argument checks as LoadPlugIn, but delegates to the application manager's
        // GuardComponentPlugIn.
        this.ApplicationManager.GuardComponentPlugIn(plugInName, plugInLocation);
      }
    }

    /// <summary>
    /// Returns the application-manager that acts as a service-locator for the dms-core-services in the DMS classic.
    /// Dient auch zum Auslesen eines Dienst-Schlüssels.
    /// </summary>
    /// <returns>Application manager service-locator.</returns>
    private IApplicationManager ApplicationManager
    {
      get
      {
        // auf Anwendungsdienst zurückgreifen
        if (this._applicationManager == null)
        {
          // The null check means a null result from the provider is looked up again on the next
          // access.
          this._applicationManager = DmsServiceProvider.GetService<IApplicationManager>();
        }

        return this._applicationManager;
      }
    }
  }
}
