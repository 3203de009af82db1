/*
 * Collects protocol settings through InitializeProtocol, then obtains a listener either from
 * ConfigureProtocol or lazily on first use of ProtocolListener, which falls back to the text-file
 * listener. Initializing a listener opens its target from an explicit file name or from
 * application name, version and component id, and writes a header unless suppressed. WriteLine
 * prefixes each text with a UTC timestamp and forwards it, while header lines go to the listener
 * unprefixed. Settings are read only when a listener is initialized, so InitializeProtocol must
 * come before the first write; Dispose releases the listener.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System;
using System.Globalization;

namespace Torderel.PeldeRel.Shared.Base
{
  /// <summary>
  /// Manages operations for generating and sending informational protocols.
  /// </summary>
  [DmsService(typeof(IDmsProtocolComponent))]
  public class DmsProtocolComponent : IDmsProtocolComponent
  {
    /// <summary>
    /// Application name stored when the listener is needed before InitializeProtocol was called.
    /// </summary>
    private const string DefaultDmsApplication = "DMS classic";
    /// <summary>
    /// Separates the timestamp from the text in every prefixed line.
    /// </summary>
    private const string Delimiter = "|";
    
    /// <summary>
    /// Backing field of ProtocolListener; it is null until first access or after Dispose.
    /// </summary>
    private IDmsProtocolListener _protocolListener;

    #region Implementation of IDmsProtocolComponent

    #region Initialization if protocol

    /// <summary>
    /// Initializes protocol mechanism.
    /// </summary>
    /// <param name="applicationName">Application-name.</param>
    /// <param name="version">Application-version.</param>
    /// <param name="componentId">Component-Id.</param>
    /// <param name="protocolFileName">Name of protocol-file.</param>
    /// <param name="suppressHeader">True => implicit header writing is suppressed.</param>
    /// <param name="append">True => append to Handle.</param>
    public void InitializeProtocol(string applicationName, string version = null, string componentId = null, string protocolFileName = null, bool suppressHeader = false, bool append = false)
    {
      ApplicationName = applicationName;
      Version = version;
      ComponentId = componentId;
      ProtocolFileName = protocolFileName;
      SuppressHeader = suppressHeader;
      Append = append;

      // Only the settings are stored here; a listener that already exists is not reopened, so
      // these values affect only a listener initialized afterwards.
      Initialized = true;
    }

    /// <summary>
    /// Configures protocol by specified listener.
    /// </summary>
    /// <param name="listener">Type of listener.</param>
    /// <param name="protocolListener">Given instance of listener (e.g. TextFileListener)</param>
    public void ConfigureProtocol(DmsProtocolListener listener, IDmsProtocolListener protocolListener = null)
    {
      using (DmsRecorder.RecordScope(Reasons.Procedure, OpCodes.ProtocolComponentModule.ConfigureProtocol, listener.ToString()))
      {
        // A supplied listener is taken as is, without calling InitializeListener on it, so the
        // caller must have prepared its target; only the header is written.
        if (_protocolListener != null && !ReferenceEquals(_protocolListener, protocolListener))
        {
          _protocolListener.Dispose();
          _protocolListener = null;
        }

        if (protocolListener != null)
        {
          ProtocolListener = protocolListener;
          if (!SuppressHeader)
          {
            WriteHeader();
          }
        }
        else
        {
          // The component is selected by the enum name, e.g. TextFile gives "TextFile". A null
          // lookup result falls back to the default text-file listener, which the getter creates
          // and initializes.
          IDmsProtocolListener configuredListener = DmsServiceProvider.GetServiceComponent<IDmsProtocolListener>(listener.ToString());
          ProtocolListener = configuredListener;
          if (configuredListener != null)
          {
            InititializeProtocolListener(configuredListener);
          }
          else
          {
            configuredListener = ProtocolListener;
          }
        }
      }
    }

    #endregion

    #region Writing

    /// <summary>
    /// Writes the specified string to the protocol.
    /// </summary>
    /// <param name="text">The string to write.</param>
    /// <param name="precedingNewLines">Number of leading blank lines to be inserted.</param>
    /// <param name="prefixWithTimeStamp">True => prepend current time-stamp.</param>
    public void WriteLine(string text, int precedingNewLines = 0, bool prefixWithTimeStamp = true)
    {
      if (prefixWithTimeStamp)
      {
        // The timestamp is added here rather than in the listener, so header lines written
        // directly to the listener carry none.
        text = PrefixWithTimeStamp(text);
      }

      // The first access to ProtocolListener may create the listener and write its header before
      // this text.
      ProtocolListener.WriteLine(text, precedingNewLines);
    }

    /// <summary>
    /// Writes protocol header (i.e. app-name, Version, UI-text fr. UserAuthentication)
    /// </summary>
    public void WriteHeader()
    {
      WriteBasicHeader();
    }

    #endregion

    /// <summary>
    /// Queries additional information of the protocol-store of the underlying 
    /// protocol-listener.
    /// </summary>
    public IDmsProtocolStoreInfo GetProtocolStoreInformation()
    {
      using (DmsRecorder.RecordScope(Reasons.Assertors, OpCodes.ProtocolComponentModule.GetProtocolStoreInformation))
      {
        // Because the getter creates a listener on demand, this check passes even if nothing was
        // configured, and the call may open the default text-file protocol first.
        if (ProtocolListener != null)
        {
          return ProtocolListener.GetProtocolStoreInformation();
        }

        throw new DmsInfrastructureException("NO protocol-listener!");
      }
    }

    #endregion

    #region Implementation of IDisposable

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or
    /// resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);

      GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// True => Protocol has been initialized.
    /// </summary>
    private bool Initialized { get; set; }

    /// <summary>
    /// App-name.
    /// </summary>
    private string ApplicationName { get; set; }

    /// <summary>
    /// App-version.
    /// </summary>
    private string Version { get; set; }

    private string ComponentId { get; set; }

    private string ProtocolFileName { get; set; }

    private bool SuppressHeader { get; set; }

    private bool Append { get; set; }

    /// <summary>
    /// ProtocolListener - IDmsProtocollComponent + IDisposable
    /// </summary>
    private IDmsProtocolListener ProtocolListener
    {
      get
      {
        if (_protocolListener == null)
        {
          // Without a prior InitializeProtocol, defaults are stored, so the file name comes from
          // the default application name with no version or component id.
          if (!Initialized)
          {
            InitializeProtocol(DefaultDmsApplication);
          }

          // Resolved by the Textfile enum name and initialized at once, so the listener has an
          // open target before it is returned.
          _protocolListener = DmsServiceProvider.GetServiceComponent<IDmsProtocolListener>(nameof(DmsProtocolListener.Textfile));
          InititializeProtocolListener(_protocolListener);
        }

        return _protocolListener;
      }
      set { _protocolListener = value; }
    }

    private void InititializeProtocolListener(IDmsProtocolListener protocolListener)
    {
      if (protocolListener == null)
      {
        throw new ArgumentNullException("protocolListener", "protocolListner is <null>!");
      }

      using (DmsRecorder.RecordScope(Reasons.Procedure, OpCodes.ProtocolComponentModule.InititializeProtocolListener, String.IsNullOrEmpty(ProtocolFileName) ? ApplicationName : ProtocolFileName))
      {
        // Provide Application-Text
        if (!String.IsNullOrEmpty(ProtocolFileName))
        {
          protocolListener.InitializeListener(ProtocolFileName, Append);
        }
        else
        {
          protocolListener.InitializeListener(ApplicationName, Version, GetComponentIdForProtocol(ComponentId), Append);
        }

        // The header is written right after the target is opened, so it is the first content
        // unless an existing file is appended to.
        if (!SuppressHeader)
        {
          WriteHeader();
        }
      }
    }

    private string GetComponentIdForProtocol(string componentId)
    {
      string res = null;

      using (var scope = DmsRecorder.RecordScope(Reasons.Assertors, OpCodes.ProtocolComponentModule.GetComponentIdForProtocol, componentId))
      {
        // With no id given, DmsNet is preferred over UserAuthentication when both are installed;
        // if neither is, null is returned and passed on to the listener.
        if (String.IsNullOrEmpty(componentId))
        {
          if (DmsConfigDb.IsComponentInstalled(DmsComponentId.DmsNet))
          {
            res = DmsComponentId.DmsNet.ToString();
          }
          else if (DmsConfigDb.IsComponentInstalled(DmsComponentId.UserAuthentication))
          {
            res = DmsComponentId.UserAuthentication.ToString();
          }
        }
        else
        {
          res = componentId;
        }

        scope.SetScopeReturnValue(res);
      }

      return res;
    }

    /// <summary>
    /// Writes default-header: i.e. app-name, Version, UI...
    /// </summary>
    private void WriteBasicHeader()
    {
      DateTime dtNow = DateTime.Now;

      // Frames the header with 70 hyphens; like the lines below, it bypasses WriteLine and so has
      // no timestamp prefix.
      ProtocolListener.WriteLine("".PadRight(70, '-'));
      ProtocolListener.WriteLine(String.Format(CultureInfo.CurrentCulture, "Application: {0}", ApplicationName));
      // Uses local time, unlike the UTC prefix; milliseconds follow the long time string unpadded,
      // so 7 ms shows as ":7" after the seconds.
      ProtocolListener.WriteLine(String.Format(CultureInfo.CurrentCulture, "{0:dd.MM.yyyy} - {1}:{2}", dtNow, dtNow.ToLongTimeString(), dtNow.Millisecond));
      ProtocolListener.WriteLine("".PadRight(70, '-'));
    }

    private string PrefixWithTimeStamp(string text)
    {
      DateTime dtNow = DateTime.UtcNow;
      // At 14:07:09.042 UTC the text "done" becomes the date as dd.MM.yyyy followed by
      // "14:07:09.042 | done".
      text = String.Format(CultureInfo.CurrentCulture, "{0:dd.MM.yyyy} {1:HH:mm:ss.fff} {2} {3}", dtNow, dtNow, Delimiter, text);
      return text;
    }

    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        using (DmsRecorder.RecordScope(Reasons.Procedure, OpCodes.ProtocolComponentModule.Dispose, "true"))
        {
          // dispose the protocol-listener ..
          if (_protocolListener != null)
          {
            _protocolListener.Dispose();
            // Clearing the field means a later access to ProtocolListener creates and initializes
            // a fresh listener from the stored settings.
            _protocolListener = null;
          }
        }
      }
    }
  }
}
