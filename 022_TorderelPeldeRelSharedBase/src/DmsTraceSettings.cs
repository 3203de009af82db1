/*
 * Holds the four tracing switches for one component, read from the "Tracing" subkey of that
 * component's settings in the configuration database. The only way to get an instance is
 * FromConfigDbComponent, which rejects an empty id and then reads every value, so all properties
 * are set when the object is returned. The private setters keep the values fixed for the life of
 * the object, and the trace component loads a new instance each time it initializes.
 */
namespace Torderel.PeldeRel.Shared.Base
{
  using System;
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

  /// <summary>
  /// Internes Modell für die Traceeinstellungen.
  /// </summary>
  /// <remarks>Bound to node/subnode in configdb (Tracing)</remarks>
  internal sealed class DmsTraceSettings
  {
    /// <summary>
    /// This subkey name and the four setting names below must match the keys stored in the
    /// configuration database; changing one reads a different setting.
    /// </summary>
    private const string SettingsSubkeyTracing = "Tracing";

    private const string SettingEnabled = "Enabled";

    private const string SettingLevel = "Level";

    private const string SettingPrefixWithTokens = "PrefixWithTokens";

    private const string SettingNotPrefixWithTimestamp = "NotPrefixWithTimestamp";

    /// <summary>
    /// Initializes trace-settings modell from Configdb.LN3 settingsstrategy (default | vb6 | net).
    /// </summary>
    /// <param name="componentId">Trace-component (7-number).</param>
    /// <returns>Fully assigned trace-settings object..</returns>
    internal static DmsTraceSettings FromConfigDbComponent(string componentId)
    {
      // Raised for an empty id as well as for null, before any instance is created.
      if (string.IsNullOrEmpty(componentId))
      {
        throw new ArgumentNullException(nameof(componentId), "componentId is <null> or empty!");
      }

      // The constructor is implicit and sets nothing; the values come only from
      // InitializeFromConfigDb.
      var instance = new DmsTraceSettings();

      instance.InitializeFromConfigDb(componentId);

      return instance;
    }

    /// <summary>
    /// Traceausgabe einschalten.
    /// </summary>
    internal bool Enabled { get; private set; }

    /// <summary>
    /// Traceansgabe auf bestimmte Ausgabestufe beschränken.
    /// </summary>
    internal DmsTraceLevel TraceLevel { get; private set; }

    /// <summary>
    /// Indiziert ob Text für die Fehlersuche mit Spezialtokens signalisiert wird.
    /// </summary>
    internal bool PrefixWithTokens { get; private set; }

    /// <summary>
    /// Indiziert ob die Ausgabezeile für den Trace mit Zeitstempel versehen wird.
    /// </summary>
    internal bool NotPrefixWithTimestamp { get; private set; }

    /// <summary>
    /// Initializes Component-Settings from Configdb.LN3 settingsstrategy (default|vb6|net).
    /// </summary>
    /// <param name="componentId">service-component resolved from ConfigDB (LN3.Com-Module - zum Beispiel: DMS#2006 = DmsTraceComponent).</param>
    private void InitializeFromConfigDb(string componentId)
    {
      // check untrusted input
      if (string.IsNullOrEmpty(componentId))
      {
        throw new ArgumentNullException(nameof(componentId), "componentId is <null> or empty!");
      }

      // Each value is read with GetComponentSettingByStrategy, typed to its property. The recorded
      // line lists all four values together so that a trace configuration can be checked from the
      // recording.
      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.TraceSettingsModule.InitializeFromConfigDb, componentId))
      {
        // Einschalten der Traceausgabe aus der Konfigurationsdatenbank
        Enabled = DmsConfigDb.GetComponentSettingByStrategy<bool>(componentId, SettingsSubkeyTracing, SettingEnabled);

        // Trace-LevelEinstellung aus der Konfigurationsdatenbank
        TraceLevel = DmsConfigDb.GetComponentSettingByStrategy<DmsTraceLevel>(componentId, SettingsSubkeyTracing, SettingLevel);

        // Einstellung für PrefixWithToken aus der Konfigurationsdatenbank
        PrefixWithTokens = DmsConfigDb.GetComponentSettingByStrategy<bool>(componentId, SettingsSubkeyTracing, SettingPrefixWithTokens);

        // Einstellung für Timestamp aus der Konfigurationsdatenbank
        NotPrefixWithTimestamp = DmsConfigDb.GetComponentSettingByStrategy<bool>(componentId, SettingsSubkeyTracing, SettingNotPrefixWithTimestamp);

        // tracing settings
        scope.RecordInformation("Enabled: {0} | Level: {1} | PrefixWithTokens: {2} | NotPrefixWithTimestamp: {3}", Enabled, TraceLevel, PrefixWithTokens, NotPrefixWithTimestamp);
      }
    }
  }
}
