/*
 * Answers directory questions for callers: a cached temporary folder path, whether a directory
 * exists, and creation of a directory together with any missing parent folders. Each call records
 * its input and outcome in a recorder scope, and null or empty paths are never passed to
 * System.IO.
 */
namespace Torderel.PeldeRel.Shared.Base
{
  using System.IO;
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

  /// <summary>
  /// Typisierung des Verzeichnisdienstes für die DMS Foundation Library.
  /// </summary>
  [DmsService(typeof(IDirectoryServicesProvider))]
  public sealed class DirectoryServicesProvider : IDirectoryServicesProvider
  {
    /// <summary>
    /// Temporary path from Windows-Account running the dms-classic (DMSWCFService, DMSUserConnect, etc.).
    /// </summary>
    /// <remarks>Caching of specified directory in private member variable (no need for refresh).</remarks>
    public string TempPath
    {
      get
      {
        // cache temp-directory
        if (string.IsNullOrEmpty(this.TemporaryDirectory))
        {
          // Cached in TemporaryDirectory, so later reads skip both the lookup and the recording.
          this.TemporaryDirectory = Path.GetTempPath();

          // fallback -> C:\
          if (string.IsNullOrEmpty(this.TemporaryDirectory))
          {
            // Fallback used only when GetTempPath gives an empty result.
            this.TemporaryDirectory = "C:\\";
          }

          // Recorded only on the first resolution.
          DmsRecorder.Record(Reasons.Trace, OpCodes.NetServicesCollectionModule.TempPath, this.TemporaryDirectory);
        }

        return this.TemporaryDirectory;
      }
    }

    /// <summary>
    /// Check if directory (specified with path) exists.
    /// </summary>
    /// <param name="directoryName">Directory-path to query.</param>
    /// <returns>True, if directory exists, otherwise [false].</returns>
    public bool Exists(string directoryName)
    {
      // Null or empty input returns false without querying the file system.
      bool exists = false;

      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.NetServicesCollectionModule.Exists, directoryName))
      {
        // check untrusted input
        if (!string.IsNullOrEmpty(directoryName))
        {
          // Directory.Exists also gives false when the path is invalid or cannot be accessed, so
          // false does not prove absence.
          exists = Directory.Exists(directoryName);

          scope.SetScopeReturnValue(exists.ToString());
        }
      }

      return exists;
    }

    /// <summary>
    /// Create a new directory and all sub-directories (if needed).
    /// </summary>
    /// <param name="directoryName">Directory-path to query.</param>
    /// <returns>True, if directory was created, otherwise [false].</returns>
    public bool Create(string directoryName)
    {
      bool create = true;

      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.NetServicesCollectionModule.Create_, directoryName))
      {
        // check untrusted input
        if (!string.IsNullOrEmpty(directoryName))
        {
          try
          {
            // CreateDirectory creates missing parent folders and succeeds without error when the
            // directory already exists.
            Directory.CreateDirectory(directoryName);

            scope.RecordInformation("SUCCESS");
          }
          catch (System.Exception exception)
          {
            // Any exception is recorded and turned into a false result; nothing propagates to the
            // caller.
            DmsRecorder.RecordError(OpCodes.NetServicesCollectionModule.Create_, exception);

            create = false;
          }
        }
        else
        {
          scope.RecordInformation("NO path given (<null> or 'empty')");
        }
      }

      return create;
    }

    /// <summary>
    /// Create the directory if it does not exist already.
    /// </summary>
    /// <param name="directoryName">Directory-path to query.</param>
    /// <returns>True, if directory already exists or was created, otherwise [false].</returns>
    public bool CreateIfNotExists(string directoryName)
    {
      bool create = true;

      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.NetServicesCollectionModule.CreateIfNotExists, directoryName))
      {
        // check untrusted input
        if (!string.IsNullOrEmpty(directoryName))
        {
          try
          {
            // The existence check and the creation are separate steps; if the directory appears in
            // between, CreateDirectory still succeeds.
            if (!Directory.Exists(directoryName))
            {
              Directory.CreateDirectory(directoryName);

              scope.RecordInformation($"{directoryName} CREATED!");
            }
            else
            {
              scope.RecordInformation($"{directoryName} already EXISTS!");
            }
          }
          catch (System.Exception exception)
          {
            // IsSystemException decides the outcome: those exceptions are rethrown with throw; so
            // the stack trace is kept, and all others are recorded and turned into false.
            if (exception.IsSystemException())
            {
              // throw equivalent system-exception to not loss any information
              throw;
            }
            else
            {
              DmsRecorder.RecordError(OpCodes.NetServicesCollectionModule.CreateIfNotExists, exception);

              create = false;
            }
          }
        }
        else
        {
          scope.RecordInformation("NO path given (<null> or 'empty')");
        }
      }

      return create;
    }

    /// <summary>
    /// Caching of TMP-directory.
    /// </summary>
    private string TemporaryDirectory { get; set; } = null;
  }
}
