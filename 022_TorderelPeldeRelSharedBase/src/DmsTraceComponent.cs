/*
 * Filters trace lines by settings read from the configuration database and writes them through a
 * protocol component that is created lazily on the first write. Initialization stores the
 * application name and component id, loads the settings and picks a rollover action. Trace then
 * formats the text, optionally prefixes an error or warning token, lets the rollover action check
 * the estimated file size, and writes the line. When the estimate reaches the limit, the open file
 * is closed and renamed with a two-letter random ident and a running number, and a fresh file is
 * opened. Dispose clears all of this state, so a later Trace starts over with default settings.
 */
namespace Torderel.PeldeRel.Shared.Base
{
  using System;
  using System.Linq;
  using System.Threading;
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

  /// <summary>
  /// Implementierung von IDmsTraceComponent.
  /// </summary>
  [DmsService(typeof(IDmsTraceComponent))]
  public sealed class DmsTraceComponent : IDmsTraceComponent
  {
    #region member variables

    /// <summary>
    /// Created on the first read of ProtocolComponent and replaced on each rollover; null means no
    /// trace file is open.
    /// </summary>
    private IDmsProtocolComponent _protocolComponent;

    private string _applicationName;

    private string _componentId;

    #endregion

    #region constants

    private const string DefaultTraceComponentId = "K0005199";

    private const string DefaultTraceApplicationName = "DMS classic";

    private const string TokenLevelError = "$ERROR$";

    private const string TokenLevelWarning = "$WARNING$";

    private const string TokenTextDelimiter = " : ";

    /// <summary>
    /// 524288 characters; VerifyRolloverOptions raises any configured limit at or below this value
    /// to exactly this value.
    /// </summary>
    private const int RolloverMinimumFileSizeLimit = 512 * 1024;    // e.g. 512 KB

    /// <summary>
    /// These three lengths feed CalculateRolloverEstimatedFileSize. The estimate counts characters,
    /// not encoded bytes.
    /// </summary>
    private const int DefaultLengthTimeStamp = 23;                  // e.g. "2021-07-26T10:08:39.335Z";

    private const int DefaultLengthDelimiter = 3;                   // length of delimiter between timestamp and remaining text

    private const int DefaultLengthLineBreak = 2;                   // e.g. CRLF for Windows (LF for Linux and MacOS)

    #endregion

    #region constructor(s) / destructor

    /// <summary>
    /// Publicinitialisierter Konstruktor.
    /// </summary>
    public DmsTraceComponent()
    {
    }

    #endregion

    #region private properties

    /// <summary>
    /// Set by InitializeTraceFromComponentId and cleared by Dispose; Trace uses it to initialize
    /// itself with defaults on first use.
    /// </summary>
    private bool Initialized { get; set; } = false;

    private DmsTraceSettings TraceSettings { get; set; }

    /// <summary>
    /// Read whenever a protocol component is created, both to choose the file name and to open in
    /// append mode, so it must be set before the first write.
    /// </summary>
    private bool Append { get; set; } = false;

    private DmsTraceRolloverOptions RolloverOptions { get; set; }

    /// <summary>
    /// IgnoreRollover after the simple overload, GuardRollover after the extended one, null after
    /// Dispose; Trace invokes it with ?. so a null action is skipped.
    /// </summary>
    private Action<string> RolloverAction { get; set; }

    /// <summary>
    /// Characters written to the current file as estimated by CalculateRolloverEstimatedFileSize;
    /// reset to zero when a new file is opened.
    /// </summary>
    private long RolloverEstimatedFileSize { get; set; } = 0;

    /// <summary>
    /// Suffix for the next renamed file; set to 1 by VerifyRolloverOptions and advanced or wrapped
    /// by CalculateNextRolloverNumber.
    /// </summary>
    private int RolloverNextNumber { get; set; } = 0;

    /// <summary>
    /// Two random letters chosen once per extended initialization and shared by all files this
    /// instance rolls over.
    /// </summary>
    private string RolloverFilenameIdent { get; set; } = null;

    /// <summary>
    /// A null or empty value reads back as the default component id, and that default is then
    /// stored, so the getter never returns empty.
    /// </summary>
    private string ComponentId
    {
      get
      {
        if (string.IsNullOrEmpty(_componentId))
        {
          _componentId = DefaultTraceComponentId;
        }

        return _componentId;
      }

      set
      {
        _componentId = value;
      }
    }

    /// <summary>
    /// Same fallback as ComponentId, using the default application name constant.
    /// </summary>
    private string ApplicationName
    {
      get
      {
        if (string.IsNullOrEmpty(_applicationName))
        {
          _applicationName = DefaultTraceApplicationName;
        }

        return _applicationName;
      }

      set
      {
        _applicationName = value;
      }
    }

    /// <summary>
    /// Zugrifff auf die ProtokollKomponente.
    /// </summary>
    private IDmsProtocolComponent ProtocolComponent
    {
      get
      {
        // initialize only if needed by using the .NET lazy-initialization-services
        if (_protocolComponent == null)
        {
          // The outer null check skips this call once initialized; under concurrent first access
          // EnsureInitialized keeps only one created instance. The factory opens the file named by
          // MakePhysicalTraceFileName, so ApplicationName, ComponentId, Append and RolloverOptions
          // must be set before the first access.
          LazyInitializer.EnsureInitialized(ref _protocolComponent, () =>
          {
            // get service-component via service-location
            var protocolComponent = DmsServiceProvider.GetServiceComponent<IDmsProtocolComponent>();

            // initialize protocol-component
            protocolComponent.InitializeProtocol(ApplicationName, null, ComponentId, MakePhysicalTraceFileName(), false, Append);

            return protocolComponent;
          });
        }

        return _protocolComponent;
      }
    }

    /// <summary>
    /// Uppercase letters A-Z.
    /// </summary>
    private static readonly char[] Letters = Enumerable.Range(65, 26).Select(number => (char)(number)).ToArray();

    #endregion

    #region method-stubs not supported - [NotSupportedException]

    /// <summary>
    /// ***ACHTUNG*** NICHT IMPLEMENTIERT.
    /// </summary>
    /// <param name="listener">.</param>
    /// <param name="protocolListener">.</param>
    /// <exception cref="NotSupportedException">.</exception>
    public void ConfigureProtocol(DmsProtocolListener listener, IDmsProtocolListener protocolListener = null)
    {
      // This and the three members below always throw; the file is set up through InitializeTrace
      // and written through Trace.
      throw new NotSupportedException();
    }

    /// <summary>
    /// ***ACHTUNG*** NICHT IMPLEMENTIERT.
    /// </summary>
    /// <param name="applicationName">.</param>
    /// <param name="version">.</param>
    /// <param name="componentId">.</param>
    /// <param name="protocolFileName">.</param>
    /// <param name="suppressHeader">.</param>
    /// <param name="append">.</param>
    /// <exception cref="NotSupportedException">.</exception>
    public void InitializeProtocol(string applicationName, string version = null, string componentId = null, string protocolFileName = null, bool suppressHeader = false, bool append = false)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// ***ACHTUNG*** NICHT IMPLEMENTIERT.
    /// </summary>
    /// <param name="text">.</param>
    /// <param name="precedingNewLines">.</param>
    /// <param name="prefixWithTimeStamp">.</param>
    /// <exception cref="NotSupportedException">.</exception>
    public void WriteLine(string text, int precedingNewLines = 0, bool prefixWithTimeStamp = true)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// ***ACHTUNG*** NICHT IMPLEMENTIERT.
    /// </summary>
    /// <exception cref="NotSupportedException">.</exception>
    public void WriteHeader()
    {
      throw new NotSupportedException();
    }

    #endregion

    #region implementation of IDmsTraceComponent

    /// <summary>
    /// Initialisiert die Zugriff auf ein Protokoll.
    /// </summary>
    /// <param name="applicationName">Anwendungsname (DMS classic | DMS connect (system)/(user) | DMS diagnostic).</param>
    /// <param name="componentId">Komponenten-Id (7-Steller).</param>
    public void InitializeTrace(string applicationName, string componentId)
    {
      using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.TraceComponentModule.InitializeTrace, "{0} | {1}", applicationName, componentId))
      {
        // Empty values are accepted here; the property getters then return the defaults.
        ApplicationName = applicationName;
        ComponentId = componentId;

        // The simple overload disables rollover; the extended overload calls this first and then
        // replaces the action.
        RolloverAction = IgnoreRollover;

        // An empty argument falls back to ComponentId inside, which already yields the default id.
        InitializeTraceFromComponentId(componentId);
      }
    }

    /// <summary>
    /// Initialisiert die Zugriff auf ein Protokoll mit erweiterten Möglichkeiten.
    /// </summary>
    /// <param name="applicationName">Anwendungsname (DMS classic | DMS connect (system)/(user) | DMS diagnostic).</param>
    /// <param name="componentId">Komponenten-Id (7-Steller).</param>
    /// <param name="append">Append existing protocol or create new protocol-file?.</param>
    /// <param name="rolloverOptions">Optionales Modell steuerung das automatische Erstellen von neuen Protokolldateien.</param>
    public void InitializeTrace(string applicationName, string componentId, bool append, DmsTraceRolloverOptions rolloverOptions = null)
    {
      // Must run first because it resets RolloverAction to IgnoreRollover, which the lines below
      // overwrite.
      InitializeTrace(applicationName, componentId);

      // remember functional options
      RolloverOptions = rolloverOptions;
      // Only affects a protocol component created later, on the first Trace or a rollover; a file
      // that is already open is not reopened.
      Append = append;

      // With null rolloverOptions the guard is installed but does nothing, because it checks
      // RolloverOptions on every call.
      RolloverAction = GuardRollover;

      // verify options to ensure consistent settings
      VerifyRolloverOptions();
    }

    /// <summary>
    /// Beendet die Traceanalyse und gibt die durch die Klasse verwendeten Ressourcen frei.
    /// </summary>
    public void TerminateTrace()
    {
      using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.TraceComponentModule.TerminateTrace))
      {
        // Afterwards the next Trace reloads the default component id's settings; the stored
        // application name and id are kept, but no rollover action is set.
        Dispose(true);
      }
    }

    /// <summary>
    /// Eintrag in das Protokoll, wenn die Traceeinstellung der Datenquelle mit der der
    /// Protokollstufe entspricht oder niedriger ist.
    /// Traceeinstellungen überprüfen.
    /// </summary>
    /// <param name="level">Protokollstufe.</param>
    /// <param name="text">Text für den Protokolleintrag (mit optionalen Parametern).</param>
    /// <param name="arguments">Optionale Parameter des Textes.</param>
    public void Trace(DmsTraceLevel level, string text, params object[] arguments)
    {
      // Self-initialization always reads the settings of the default component id, not of
      // ComponentId.
      if (Initialized == false)
      {
        // initialize with defaults if not already done
        InitializeTraceFromComponentId(DefaultTraceComponentId);
      }

      // filter only wanted levels (below or equal to Tracesetting-Level)
      if (TraceSettings.Enabled && (int)level <= (int)TraceSettings.TraceLevel)
      {
        // Text formatieren
        string formattedText = MakeText(text, arguments);

        // do we prefix the text with (Servicereport) special tokens (Info/Warning/Error)
        if (TraceSettings.PrefixWithTokens)
        {
          // Only Error and Warning get a token, e.g. "$ERROR$ : disk full". The token is part of
          // the text whose length the rollover action estimates, and that action runs before the
          // write, so a line that would reach the limit goes into the new file.
          formattedText = PrefixTraceTextWithSpecialToken(level, formattedText);
        }

        // rollover of componentfile if functional options are enabled
        RolloverAction?.Invoke(formattedText);

        // Eintrag im Protokoll vormerken
        ProtocolComponent.WriteLine(formattedText, 0, !TraceSettings.NotPrefixWithTimestamp);
      }
    }

    /// <summary>
    /// Holt Infos zur Protokolldatei.
    /// </summary>
    /// <returns>Infoobjekt mit DataBinding-Unterstützung.</returns>
    public IDmsProtocolStoreInfo GetProtocolStoreInformation()
    {
      IDmsProtocolStoreInfo info;

      // Reading ProtocolComponent creates and opens the trace file if none is open, so this also
      // works before any Trace call.
      if (ProtocolComponent != null)
      {
        info = ProtocolComponent.GetProtocolStoreInformation();
      }
      else
      {
        throw new DmsInfrastructureException("NO protocol-component! (trace-component NOT initialized?)");
      }

      return info;
    }

    /// <summary>
    /// Dispose-Pattern.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
    }

    #endregion

    #region private implementation

    /// <summary>
    /// Parsing des Textes für Trace mit optionalen Parametern.
    /// </summary>
    /// <param name="text">Original string with optional replacement marker.</param>
    /// <param name="arguments">Array of arguments for replacement marker [{n}].</param>
    /// <returns>String with substtituted arguments for format-marker [{n}].</returns>
    private static string MakeText(string text, params object[] arguments)
    {
      // MakeText("Count {0}", 5) gives "Count 5"; without arguments the text is returned as is, so
      // "{x}" passes through without a FormatException, and null text stays null.
      var strOutputLine = text;

      if (arguments != null && arguments.Length > 0)
      {
        if (!string.IsNullOrEmpty(text))
        {
          strOutputLine = string.Format(text, arguments);
        }
      }

      return strOutputLine;
    }

    /// <summary>
    /// Builds the full path for a new trace file. The folder comes from RolloverOptions.TracePath
    /// or else the component's user log path in the configuration database, and the base name from
    /// RolloverOptions.BaseFilename or else ApplicationName. Used when the first protocol component
    /// is created and on every rollover.
    /// </summary>
    private string MakePhysicalTraceFileName()
    {
      string path = null;
      string filename = null;

      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.TraceComponentModule.MakePhysicalTraceFileName, "{0} | {1}", ApplicationName, ComponentId))
      {
        // Names are timestamped unless a BaseFilename is set and Append is true. Base "Svc" with
        // Append false gives "Svc_<yyyy-MM-dd>_<HH-mm-ss.fff>.log", and with Append true it gives
        // "Svc.log".
        bool statefulFilename = true;

        if (RolloverOptions != null)
        {
          // Marks rollover mode in the recording; the final path set below replaces this value.
          scope.SetScopeReturnValue("rollover");

          if (!string.IsNullOrEmpty(RolloverOptions.TracePath))
          {
            path = RolloverOptions.TracePath;
          }

          if (!string.IsNullOrEmpty(RolloverOptions.BaseFilename))
          {
            filename = RolloverOptions.BaseFilename;
            statefulFilename = !Append;
          }
        }

        if (string.IsNullOrEmpty(path))
        {
          path = DmsConfigDb.GetComponentUserLogPath(ComponentId);
        }

        if (string.IsNullOrEmpty(filename))
        {
          filename = ApplicationName;
        }

        // One DateTime.Now reading feeds both the date and time parts, so they cannot fall on
        // either side of a clock change between two readings.
        var now = DateTime.Now;
        if (statefulFilename)
        {
          // build filename with timestamps => unique [e.g. DMSWCFService_2017-07-18_09-18-25.618.log]
          path = System.IO.Path.Combine(path, string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}_{1:yyyy-MM-dd}_{2:HH-mm-ss.fff}.log", filename, now, now));
        }
        else
        {
          // static filename [e.g. DMSWCFService.log]
          path = System.IO.Path.Combine(path, string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.log", filename));
        }

        scope.SetScopeReturnValue(path);
      }

      return path;
    }

    /// <summary>
    /// If enabled we switch DmsTrace-levels with specialised (Servicereport) tokens.
    /// </summary>
    /// <param name="level">Trace-level to query.</param>
    /// <param name="formattedText">Raw trace-text.</param>
    /// <returns>Specialised servicereport-token + trace-text.</returns>
    private string PrefixTraceTextWithSpecialToken(DmsTraceLevel level, string formattedText)
    {
      // Returns null when tokens are disabled; Trace only calls this when they are enabled.
      string text = null;

      if (TraceSettings.PrefixWithTokens == true)
      {
        string token = null;

        switch (level)
        {
          case DmsTraceLevel.Error:
            token = TokenLevelError;
            break;

          case DmsTraceLevel.Warning:
            token = TokenLevelWarning;
            break;

          // no default, use no prefix
        }

        // do we have a token which we can use as prefix
        if (!string.IsNullOrEmpty(token))
        {
          // A warning "low space" becomes "$WARNING$ : low space".
          text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}{2}", token, TokenTextDelimiter, formattedText);
        }
        else
        {
          // no, we don't have a token => use unmodified text
          text = formattedText;
        }
      }

      return text;
    }

    /// <summary>
    /// Clears the protocol component, settings, rollover state and action. Initialized false makes
    /// the next Trace reload settings.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_protocolComponent != null)
        {
          // The field is checked first so that reading ProtocolComponent does not create a new
          // component only to dispose it.
          ProtocolComponent.Dispose();
          _protocolComponent = null;
        }

        // release settings
        TraceSettings = null;

        // release options
        RolloverOptions = null;
        RolloverNextNumber = 0;
        RolloverEstimatedFileSize = 0;

        // release functional action
        RolloverAction = null;

        Initialized = false;
      }
    }

    #region component-serivce InitializeTrace(applicationName, componentId)

    /// <summary>
    /// Loads the tracing settings for the component and marks the instance initialized; an empty id
    /// falls back to ComponentId, which is never empty.
    /// </summary>
    private void InitializeTraceFromComponentId(string componentId)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.TraceComponentModule.InitializeTraceFromComponentId, componentId))
      {
        if (string.IsNullOrEmpty(componentId))
        {
          componentId = ComponentId;
          scope.RecordInformation("set to DEFAULT: {0}", componentId);
        }

        // Einstellungen aus der Configdatenbank auslesen.
        TraceSettings = DmsTraceSettings.FromConfigDbComponent(componentId);

        Initialized = true;
      }
    }

    #endregion component-serivce InitializeTrace(applicationName, componentId)

    #region rollover component-services

    /// <summary>
    /// Placeholder -> ignore the rollover-options.
    /// </summary>
    /// <param name="text">Not used.</param>
    private void IgnoreRollover(string text)
    {
      // NOOP
    }

    /// <summary>
    /// Check if we need to make a rollover. If one is needed, we merge the current trace-component to a new generated rollover-file.
    /// </summary>
    /// <param name="text">incoming traced text for size-calculation.</param>
    private void GuardRollover(string text)
    {
      // Null when the extended overload got no options, or after Dispose; then no size is tracked.
      if (RolloverOptions != null)
      {
        // avoid ArgumentNullExpection for calculation
        if (text == null) text = String.Empty;

        // check for rollover => create new rollover trace-component(file) if limit reached and rename current trace-component to <filename>_A0.log
        if ((this.RolloverEstimatedFileSize + text.Length + DefaultLengthLineBreak) >= RolloverOptions.RolloverFileSizeLimit)
        {
          // The check runs before the line is counted. With the 524288 minimum and 100-character
          // lines with timestamps (128 each), 4096 lines bring the estimate to 524288, so the next
          // line rolls over.
          this.DoRollover();
        }

        // update EstimatedFileSize of next rollover-file
        CalculateRolloverEstimatedFileSize(text);
      }
    }

    /// <summary>
    /// Called once by the extended InitializeTrace. It raises the limit in the caller's own options
    /// object, restarts numbering at 1 and picks the file ident.
    /// </summary>
    private void VerifyRolloverOptions()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.TraceComponentModule.VerifyRolloverOptions))
      {
        if (RolloverOptions != null)
        {
          // normalize rollover options
          RolloverNextNumber = 1;

          // settings: minimum filesize 512KB
          if (RolloverOptions.RolloverFileSizeLimit <= RolloverMinimumFileSizeLimit)
          {
            RolloverOptions.RolloverFileSizeLimit = RolloverMinimumFileSizeLimit;

            scope.RecordInformation("rollover filesize-limit adjusted");
          }

          // generate random rollover-identifier for rollover of currency trace-component [e.g. DMSWCFService_AA1.log, DMSWCFService_BS2.log]
          var random = new Random();

          // Two independent picks from Letters, e.g. "KQ"; a doubled letter such as "AA" can
          // occur.
          RolloverFilenameIdent = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}", Letters[random.Next(0, 26)], Letters[random.Next(0, 26)]);
        }
      }
    }

    /// <summary>
    /// The file is closed first so it can be moved, then renamed, then the number is advanced and a
    /// new file is opened. If a step throws, the error is recorded and rethrown, and steps already
    /// done are not undone.
    /// </summary>
    private void DoRollover()
    {
      using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.TraceComponentModule.DoRollover))
      {
        try
        {
          var currentTraceComponent = CloseCurrentTraceComponent();

          RenameToRolloverTraceComponent(currentTraceComponent);

          CalculateNextRolloverNumber();

          ReopenCurrentTraceComponent();
        }
        catch (Exception exception)
        {
          DmsRecorder.RecordError(OpCodes.TraceComponentModule.DoRollover, exception);

          throw;
        }
      }
    }

    // ------------------------------------------------------------

    private string CloseCurrentTraceComponent()
    {
      // Location and name are read before Dispose, while the component is still open.
      var info = ProtocolComponent.GetProtocolStoreInformation();

      var fqn = System.IO.Path.Combine(info.Location, info.Name);

      // release trace-component / file
      ProtocolComponent.Dispose();

      // The disposed component is dropped here; ReopenCurrentTraceComponent assigns the
      // replacement directly.
      _protocolComponent = null;

      return fqn;
    }

    private void RenameToRolloverTraceComponent(string currentTraceComponent)
    {
      // check untrusted input
      if (string.IsNullOrEmpty(currentTraceComponent))
      {
        // Raised for an empty string as well as for null.
        throw new ArgumentNullException(nameof(currentTraceComponent), "NO current trace-component");
      }

      // split trace-component to path & filename
      var path = System.IO.Path.GetDirectoryName(currentTraceComponent);
      // GetDirectoryName returns null for a root path, and then the component's configured log
      // path is used.
      if (path == null)
      {
        // fallback - use default log-path for Trace as path for rollover-traces
        path = DmsConfigDb.GetComponentUserLogPath(ComponentId);
      }

      // cut off extension
      var filename = System.IO.Path.GetFileNameWithoutExtension(currentTraceComponent);
      // With ident "KQ" and number 2, "logs\Svc.log" becomes "logs\Svc_KQ2.log".
      var extension = System.IO.Path.GetExtension(currentTraceComponent);

      // build rollover-filename [DMSWCFService_AA1.log]
      var target = System.IO.Path.Combine(path, string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}_{1}{2}{3}", filename, RolloverFilenameIdent, RolloverNextNumber, extension));

      // move file for rollover - the current trace-component takes the place of the rollover-trace-component with this number (after a wrap, the oldest)
      System.IO.File.Delete(target);
      System.IO.File.Move(currentTraceComponent, target);
    }

    private void CalculateNextRolloverNumber()
    {
      // With RolloverFileNumber 3 the numbers run 1, 2, 3, 1; a value of 1 or less never wraps, so
      // the number keeps growing.
      RolloverNextNumber++;

      // check maximum file rollover-count - if we reached the limit, we do start with ident .._A1 (again)
      if (RolloverOptions.RolloverFileNumber > 1 && RolloverNextNumber > RolloverOptions.RolloverFileNumber)
      {
        RolloverNextNumber = 1;
      }
    }

    /// <summary>
    /// The name is computed again, so timestamped names give each new file a fresh timestamp, while
    /// a static name reopens the path just vacated by the move.
    /// </summary>
    private void ReopenCurrentTraceComponent()
    {
      // create new trace-component (file)
      var physicalTraceFileName = MakePhysicalTraceFileName();

      // Assigned to the field directly instead of through the lazy property, which
      // CloseCurrentTraceComponent left empty.
      var traceComponent = DmsServiceProvider.GetServiceComponent<IDmsProtocolComponent>();

      // Protkollkomponente initialisieren.
      traceComponent.InitializeProtocol(ApplicationName, null, ComponentId, physicalTraceFileName, false, Append);

      // set new trace-component
      _protocolComponent = traceComponent;

      // new trace-component - reset bytecounter
      RolloverEstimatedFileSize = 0;
    }

    /// <summary>
    /// A 100-character line with timestamps adds 100 + 2 + 23 + 3 = 128; an empty line adds only
    /// the 26 timestamp and delimiter characters. Reads TraceSettings, so it needs an initialized
    /// instance.
    /// </summary>
    private void CalculateRolloverEstimatedFileSize(string text)
    {
      // EstimatedFileSize = text + LineBreak
      if (string.IsNullOrEmpty(text) == false)
      {
        RolloverEstimatedFileSize += (text.Length + DefaultLengthLineBreak);
      }

      // EstimatedFileSize = Timestamp + Delimiter
      if (TraceSettings.NotPrefixWithTimestamp == false)
      {
        RolloverEstimatedFileSize += DefaultLengthTimeStamp;

        RolloverEstimatedFileSize += DefaultLengthDelimiter;
      }
    }

    #endregion rollover component-services

    #endregion private implementation
  }
}
