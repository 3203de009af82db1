/*
 * Writes protocol text lines to a file stream. InitializeListener either builds a timestamped file
 * name in the component's user log folder or takes a given path. It then opens the file for create
 * or append and wraps it in an auto-flushing writer, and it must run before WriteLine, which
 * writes through that writer. GetProtocolStoreInformation reports the folder and name of the open
 * file, and Dispose closes writer and stream so that a later initialization opens a new file.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System;
using System.Globalization;
using System.IO;

namespace Torderel.PeldeRel.Shared.Base
{
  /// <summary>
  /// Communicates designated protocol-events to plain text-file (TXT).
  /// </summary>
  [DmsService(typeof(IDmsProtocolListener), Argument = "Textfile")]
  public sealed class DmsTextFileListener : IDmsTextFileProtocolListener
  {
    /// <summary>
    /// Application-name (in case of non-existing one)
    /// </summary>
    private const string DefaultApplicationName = "DMS_classic";

    /// <summary>
    /// Gets or sets the protocol-file's stream.
    /// </summary>
    public Stream ProtocolStream { get; set; }

    #region Implementation of IDmsTextFileProtocolListener

    /// <summary>
    /// Initializes listener for a TXT-protocol residing in the component's user log folder.
    /// </summary>
    /// <param name="applicationName">App-name.</param>
    /// <param name="version">App-version.</param>
    /// <param name="componentId">Dedicated component-Id.</param>
    /// <param name="append">Flag indicating to whether the protocl-file is to be appended or overridden (default).</param>
    public void InitializeListener(string applicationName, string version, string componentId, bool append = false)
    {
      using (DmsRecorder.RecordScope(Reasons.Procedure, OpCodes.TextFileListenerModule.InitializeListener, "app-data: {0} | {1} | {2}", applicationName, version, componentId))
      {
        // An existing writable stream, such as one assigned through ProtocolStream, is kept and
        // only a new writer is wrapped around it; a missing or non-writable stream is replaced by
        // a newly named file.
        if (ProtocolStream == null || !ProtocolStream.CanWrite)
        {
          string physicalFileName = MakeFileNameFromTmp(applicationName, version, componentId);
          ProtocolStream = CreateTextFileStream(physicalFileName, append);
        }

        TextFileWriter = CreateTextFileWriter(ProtocolStream);
      }
    }

    /// <summary>
    /// Initializes listener for a protocol-file residing physically at the given path.
    /// </summary>
    /// <param name="physicalFileName">File-name incl. path.</param>
    /// <param name="append">Flag indicating to whether the protocl-file is to be appended or overridden (default).</param>
    public void InitializeListener(string physicalFileName, bool append = false)
    {
      using (DmsRecorder.RecordScope(Reasons.Procedure, OpCodes.TextFileListenerModule.InitializeListener, "phys. file: {0}", physicalFileName))
      {
        if (ProtocolStream == null || !ProtocolStream.CanWrite)
        {
          // Same reuse rule as the other overload, but here the given path is used unchanged,
          // without the invalid-character replacement.
          ProtocolStream = CreateTextFileStream(physicalFileName, append);
        }

        TextFileWriter = CreateTextFileWriter(ProtocolStream);
      }
    }

    /// <summary>
    /// Gets or sets the stream used to write the text.
    /// </summary>
    private StreamWriter TextFileWriter { get; set; }

    /// <summary>
    /// Writes given string to protocol (incl. a trailing newlinen).
    /// </summary>
    /// <param name="text">Text to be written.</param>
    /// <param name="precedingNewLines">Number of leading newlines to be inserted.</param>
    public void WriteLine(string text, int precedingNewLines = 0)
    {
      // A zero or negative count writes no blank lines; the writer exists only after
      // InitializeListener, so calling this earlier throws.
      for (int i = 0; i < precedingNewLines; ++i)
      {
        TextFileWriter.WriteLine();
      }

      TextFileWriter.WriteLine(text);
    }

    /// <summary>
    /// Queries additional information of the underlying protocol-store.
    /// </summary>
    public IDmsProtocolStoreInfo GetProtocolStoreInformation()
    {
      IDmsProtocolStoreInfo psInfo;

      if (ProtocolStream != null)
      {
        // Only FileStream exposes a path, so any other stream type is rejected below.
        var fs = ProtocolStream as FileStream;

        if (fs != null)
        {
          if (!String.IsNullOrEmpty(fs.Name))
          {
            // For a file named …\logs\app.log, Location is the …\logs folder and Name is app.log.
            psInfo = new DmsProtocolStoreInfo
            {
              Location = Path.GetDirectoryName(fs.Name),
              Name = Path.GetFileName(fs.Name)
            };
          }
          else
          {
            throw new DmsInfrastructureException("NO name of FileStream!");
          }
        }
        else
        {
          throw new DmsInfrastructureException(String.Format(CultureInfo.CurrentCulture, "NO file-stream! ({0} is unsupported!)", ProtocolStream.GetType().FullName));
        }
      }
      else
      {
        throw new DmsInfrastructureException("NO protocol-stream! (listener NOT initialized?)");
      }

      return psInfo;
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
    }

    #endregion

    /// <summary>
    /// Creates a new protocol-listener with given physical file.
    /// </summary>
    /// <param name="physicalFileName">File-name incl. path.</param>
    /// <param name="append">Flag indicating to whether the protocl-file is to be appended or overridden (default).</param>
    /// <returns>New stream for given physical file.</returns>
    private Stream CreateTextFileStream(string physicalFileName, bool append)
    {
      if (String.IsNullOrEmpty(physicalFileName))
      {
        throw new ArgumentNullException("physicalFileName", "physicalFileName is <null> or empty!");
      }

      try
      {
        // FileMode.Append allows only write access, which is why this branch does not ask for
        // ReadWrite; the file is created if absent and writes go to its end.
        if (append)
        {
          return new FileStream(physicalFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
        }

        // read-only sharing keeps other programs from writing to the protocol-file but still lets them read it
        return new FileStream(physicalFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
      }
      catch (Exception ex)
      {
        // The failure is recorded and rethrown, so the caller's initialization fails with the
        // original exception.
        DmsRecorder.RecordError(OpCodes.TextFileListenerModule.CreateTextFileStream, ex);
        throw;
      }
    }

    /// <summary>
    /// Creates a text-writer for given stream.
    /// </summary>
    /// <param name="baseStream">Stream for which text-writer is required.</param>
    /// <returns>Text-writer for given stream.</returns>
    private StreamWriter CreateTextFileWriter(Stream baseStream)
    {
      if (baseStream == null)
      {
        throw new ArgumentNullException("baseStream", "baseStream is <null>!");
      }

      // AutoFlush pushes each line to the file right away, so readers sharing the file see it
      // without an explicit flush or dispose.
      return new StreamWriter(baseStream) { AutoFlush = true };
    }

    private string MakeFileNameFromTmp(string applicationName, string version, string componentId)
    {
      string physicalFileName;

      // Local time is read once so that the date and time parts of the name agree.
      DateTime dtNow = DateTime.Now;

      if (String.IsNullOrEmpty(version))
      {
        // Without a version, application "Viewer" at 14:07:09.042 gives "Viewer_", then the date
        // as yyyy-MM-dd, then "_14-07-09.042.log"; an empty name falls back to the default.
        physicalFileName = String.Format(CultureInfo.CurrentCulture, "{0}_{1:yyyy-MM-dd}_{2:HH-mm-ss.fff}.log", !String.IsNullOrEmpty(applicationName) ? applicationName : DefaultApplicationName, dtNow, dtNow);
      }
      else
      {
        // With version "2.1", the version sits between name and date, giving "Viewer_2.1_"
        // followed by the date and "_14-07-09.042.log".
        physicalFileName = String.Format(CultureInfo.CurrentCulture, "{0}_{1}_{2:yyyy-MM-dd}_{3:HH-mm-ss.fff}.log", !String.IsNullOrEmpty(applicationName) ? applicationName : DefaultApplicationName, version, dtNow, dtNow);
      }

      // make sure the protocol-file name is valid
      physicalFileName = EnsureValidFileName(physicalFileName);

      // append the user-log folder to file-name ..
      physicalFileName = Path.Combine(DmsConfigDb.GetComponentUserLogPath(componentId), physicalFileName);

      // Records the full path chosen, after the user log folder was prefixed.
      DmsRecorder.RecordInformation(Reasons.Procedure, OpCodes.TextFileListenerModule.MakeFileNameFromAppData, physicalFileName);

      return physicalFileName;
    }

    /// <summary>
    /// Ensures that a component's protocol-file-name is valid.
    /// </summary>
    /// <param name="physicalFileName">File-name incl. path.</param>
    /// <returns>Valid file name.</returns>
    private string EnsureValidFileName(string physicalFileName)
    {
      // Null or empty input is returned unchanged.
      if (!String.IsNullOrEmpty(physicalFileName))
      {
        var chrs = physicalFileName.ToCharArray();
        bool isChanged = false;

        // Each character listed by Path.GetInvalidFileNameChars is replaced by an underscore, so
        // the name keeps its length.
        for (int idx = 0; idx < chrs.Length; idx++)
        {
          // This runs before the folder is combined in, so path separators inside the name are
          // replaced without touching the folder part; for example, a version "1/2" becomes "1_2".
          if (Array.IndexOf(Path.GetInvalidFileNameChars(), chrs[idx]) > -1)
          {
            chrs[idx] = '_';
            isChanged = true;
          }
        }

        // A new string is built only when something was replaced; otherwise the original instance
        // is returned.
        if (isChanged)
        {
          physicalFileName = new string(chrs);
        }
      }

      return physicalFileName;
    }

    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The writer is disposed first; a StreamWriter also closes its underlying stream, so
        // disposing ProtocolStream afterwards finds it already closed.
        if (TextFileWriter != null)
        {
          TextFileWriter.Dispose();
          TextFileWriter = null;
        }

        if (ProtocolStream != null)
        {
          ProtocolStream.Dispose();
          // With the stream cleared, a later InitializeListener opens a new file instead of
          // reusing this one.
          ProtocolStream = null;
        }
      }
    }
  }
}
