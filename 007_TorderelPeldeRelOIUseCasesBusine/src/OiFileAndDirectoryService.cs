/*
 * Provides the add-in's temporary working folders under the user's temp directory, turns arbitrary
 * text into usable file names, deletes temporary files and reads or writes file attributes. The
 * links folder sits inside the temporary folder, so asking for it creates both levels when they
 * are missing. Deletion comes in two forms: a synchronous pass over a list that records and skips
 * failures file by file, and a fire-and-forget background task that retries with a delay taken
 * from the add-in settings. Every public member except the name guard records its work in a
 * recorder scope, and the settings service is resolved lazily on first use.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Text;
   using System.Threading;
   using System.Threading.Tasks;

   using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
   using Torderel.PeldeRel.Shared.Interfaces;
   using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

   /// <summary>
   /// File and Directory-service.
   /// It makes the handling of temporary opened files and the temporary directory.
   /// </summary>
   [DmsService(typeof(IOiFileAndDirectoryService))]
   public sealed class OiFileAndDirectoryService : IOiFileAndDirectoryService
   {
      #region Fields

      /// <summary>
      /// Nested relative folder appended to the system temp path, so creating it may also create
      /// its parent folder.
      /// </summary>
      private const string DocumentPath = @"Saperion\Office";

      /// <summary>
      /// Subfolder name appended to the temporary folder, not directly to the system temp path.
      /// </summary>
      private const string DocumentLinksPath = @"Links";

      /// <summary>
      /// Fallback used when the caller's replacement character is itself not allowed in file names.
      /// </summary>
      private const char DefaultReplacementChar = '-';

      /// <summary>
      /// Backing field for SettingsService; it stays null until the background delete first reads
      /// the settings.
      /// </summary>
      private IOiSettingsService _settingsService;

      #endregion

      #region Properties

      /// <summary>
      /// Resolves the settings service on first access and keeps it for later calls.
      /// </summary>
      private IOiSettingsService SettingsService => _settingsService ?? (
                                                        _settingsService = DmsServiceProvider.GetService<IOiSettingsService>());

      #endregion

      #region Public methods

      /// <summary>
      /// This routine returns the path of temporary directory.
      /// </summary>
      /// <returns>the path of the temporary OI file directory</returns>
      public string GetOiTemporaryPath()
      {
         string fullDirPath;
         using (var scope = DmsRecorder.RecordScope(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.GetOiTemporaryPath))
         {
            // The raw temp path is recorded before combining, so the base location appears in the
            // record.
            fullDirPath = Path.GetTempPath();
            scope.RecordInformation(fullDirPath);
            fullDirPath = Path.Combine(fullDirPath, DocumentPath);
            // Checked on every call, so the folder is recreated if it was removed between calls;
            // CreateDirectory also builds any missing parent folders.
            if (!Directory.Exists(fullDirPath))
            {
               Directory.CreateDirectory(fullDirPath);
               scope.RecordInformation($"CREATED {fullDirPath}");
            }

            scope.SetScopeReturnValue(fullDirPath);
         }

         return fullDirPath;
      }

      /// <summary>
      /// This routine returns the path of temporary LINKS directory.
      /// </summary>
      /// <returns>the path of the temporary LINKS OI file directory</returns>
      public string GetOiTemporaryLinksPath()
      {
         string fullDirPath;
         using (var scope = DmsRecorder.RecordScope(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.GetOiTemporaryLinksPath))
         {
            // Going through GetOiTemporaryPath makes sure the parent folder exists before the
            // links subfolder is created beneath it.
            fullDirPath = GetOiTemporaryPath();
            fullDirPath = Path.Combine(fullDirPath, DocumentLinksPath);
            if (!Directory.Exists(fullDirPath))
            {
               Directory.CreateDirectory(fullDirPath);
               scope.RecordInformation($"CREATED {fullDirPath}");
            }

            scope.SetScopeReturnValue(fullDirPath);
         }

         return fullDirPath;
      }

      /// <summary>
      /// This function substitutes all invalid filename-characters with the specified
      /// replacement character.
      /// </summary>
      /// <param name="inputName">the filename candidate</param>
      /// <param name="replacement">the replacement character for invalid filename-chars</param>
      /// <returns>the guarded filename</returns>
      public string GuardInvalidFileNameCharacters(string inputName, char replacement)
      {
         string guardedName;
         // Null and empty input are treated alike and take the temp-file branch below.
         if (!string.IsNullOrEmpty(inputName))
         {
            // char check
            char safeChar = Array.IndexOf(Path.GetInvalidFileNameChars(), replacement) > -1
                               ? DefaultReplacementChar
                               : replacement;

            // safeChar is now the caller's replacement, or '-' when that replacement is itself
            // forbidden, for example '/', so the result never reintroduces a forbidden character.
            var encodedName = new StringBuilder();
            foreach (char nameChar in inputName)
            {
               // Each character is looked up in the invalid set on its own; with replacement '_'
               // the input "a:b?c" becomes "a_b_c", and the length never changes.
               encodedName.Append(Array.IndexOf(Path.GetInvalidFileNameChars(), nameChar) > -1 ? safeChar : nameChar);
            }

            guardedName = encodedName.ToString();
         }
         else
         {
            // NO input filename -> create a temp-filename using Framework-logic
            string tempFileName = Path.GetTempFileName();
            // GetTempFileName creates an empty file on disk, so only its name part is kept and the
            // file is removed right after.
            guardedName = Path.GetFileName(tempFileName);
            if (File.Exists(tempFileName))
            {
               File.Delete(tempFileName);
            }
         }

         return guardedName;
      }

      /// <summary>
      /// This routine deletes the file-list that contains temporary OI files.
      /// </summary>
      /// <param name="filesToDelete">the file-names to delete</param>
      public void DeleteTemporaryFiles(IReadOnlyList<string> filesToDelete)
      {
         // The list size, or "<null>" for a null list, is recorded as the scope argument.
         using (var scope = DmsRecorder.RecordScope(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.DeleteTemporaryFiles, filesToDelete?.Count.ToString() ?? "<null>"))
         {
            // A null or empty list does nothing.
            if ((filesToDelete != null) && (filesToDelete.Count > 0))
            {
               foreach (string fileName in filesToDelete)
               {
                  // Each file gets its own try block, so one failing file does not stop the
                  // remaining deletions.
                  try
                  {
                     if (File.Exists(fileName))
                     {
                        File.Delete(fileName);
                        scope.RecordInformation($"file '{fileName}' DELETED!");
                     }
                     else
                     {
                        scope.RecordInformation($"file '{fileName}' does NOT EXIST!");
                     }
                  }
                  catch (Exception fileEx)
                  {
                     // System exceptions, as judged by DmsExceptionHelper, end the whole loop; all
                     // others are recorded and the next file is tried.
                     if (DmsExceptionHelper.IsSystemException(fileEx))
                     {
                        throw;
                     }
                     DmsRecorder.RecordError(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.DeleteTemporaryFiles, null, fileEx);
                  }
               }
            }
         }
      }

      /// <summary>
      /// This routine deletes the specified file in a separate thread.
      /// </summary>
      /// <param name="fileName">the filename to delete</param>
      public void DeleteFileAsync(string fileName)
      {
         // Validation runs on the caller's thread before any task is scheduled, so this argument
         // error is the only failure the caller can see.
         if (string.IsNullOrEmpty(fileName))
         {
            throw new ArgumentNullException(nameof(fileName), "NO filename given!");
         }

         // The Task is neither returned nor awaited, and the file name is passed in as the task
         // state rather than captured.
         Task.Factory.StartNew(
            state =>
            {
               var curFileName = state as string;
               using (var scope = DmsRecorder.RecordScope(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.DeleteFileAsync, $"filename = {curFileName}"))
               {
                  try
                  {
                     // Delay before each attempt, kept within 1 to 1000 ms; zero, negative or
                     // larger values fall back to 250 ms.
                     int interval = SettingsService.OiSettings.InfrastructureSettings.DelayForFileDelete;
                     if ((interval <= 0) || (interval > 1000))
                     {
                        interval = 250;
                     }

                     // Attempt count, kept within 1 to 10, else 4; with settings 0 and 20 the task
                     // makes up to 4 attempts after a 250 ms wait each, about one second in all.
                     int maxIterations = SettingsService.OiSettings.InfrastructureSettings.RepeatCountForFileDelete;
                     if ((maxIterations <= 0) || (maxIterations > 10))
                     {
                        maxIterations = 4;
                     }

                     scope.RecordInformation($@"file-delete parameters = {interval} ms | {maxIterations}");
                     int counter = 0;

                     // The do-while runs at least once; each attempt sleeps first, giving whoever
                     // still holds the file time to release it, and then deletes.
                     do
                     {
                        if (!string.IsNullOrEmpty(curFileName) && File.Exists(curFileName))
                        {
                           Thread.Sleep(interval);
                           try
                           {
                              File.Delete(curFileName);
                           }
                           catch (Exception ex)
                           {
                              // System exceptions leave the loop and reach the outer handler
                              // below, which does not record them; other failures are recorded and
                              // the loop tries again.
                              if (DmsExceptionHelper.IsSystemException(ex))
                              {
                                 throw;
                              }
                              DmsRecorder.RecordError(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.DeleteFileAsync, null, ex);
                           }

                           // The counter in this message is zero-based.
                           scope.RecordInformation($"delete in iteration {counter}");
                        }

                        // The counter advances even when the file was already absent; the loop
                        // ends once the file is gone or the attempts are used up.
                        counter++;
                     }
                     while ((counter < maxIterations) && File.Exists(curFileName));
                  }
                  catch (ThreadAbortException abortEx)
                  {
                     // ResetAbort cancels the pending abort so the pool thread keeps running, and
                     // the abort is recorded as an error.
                     Thread.ResetAbort();
                     DmsRecorder.RecordError(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.DeleteFileAsync, null, abortEx);
                  }
                  catch (Exception ex)
                  {
                     // Only non-system exceptions are recorded; system ones end the task without a
                     // record, since nothing observes the task.
                     if (!DmsExceptionHelper.IsSystemException(ex))
                     {
                        DmsRecorder.RecordError(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.DeleteFileAsync, null, ex);
                     }
                  }
               }
            },
            fileName);
      }
      /// <summary>
      /// This routine sets the specified attributes at the given file.
      /// If the attributes are not specific, the ARCHIV bit should be set to normalize the
      /// file-state.
      /// </summary>
      /// <param name="fileName">the file to set the attributes to</param>
      /// <param name="attributes">the attribute-set to set</param>
      /// <exception cref="ArgumentNullException">the filename must be specified</exception>
      /// <exception cref="FileNotFoundException">the specified file DOES NOT EXIST</exception>
      public void SetFileAttribute(string fileName, FileAttributes attributes)
      {
         // Both checks throw before the recorder scope opens, so rejected calls leave no scope
         // entry.
         if (string.IsNullOrEmpty(fileName))
         {
            throw new ArgumentNullException(nameof(fileName), "NO filename given!");
         }

         if (!File.Exists(fileName))
         {
            throw new FileNotFoundException("specified file DOES NOT EXIST!", fileName);
         }

         using (var scope = DmsRecorder.RecordScope(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.SetFileAttribute, $"file = '{fileName}' | attribs = {attributes}"))
         {
            // SetAttributes replaces the whole attribute set rather than adding flags to the
            // existing ones.
            File.SetAttributes(fileName, attributes);
            scope.RecordInformation($"specified attribs {attributes} SET!");
            // The attributes are read back only for the record, so the log shows what the file
            // system actually kept.
            var attribsReal = File.GetAttributes(fileName);
            scope.RecordInformation($"file-attribs RETRIEVED = {attribsReal}");
         }
      }

      /// <summary>
      /// This routine retrieves the attributes of the specified file.
      /// </summary>
      /// <param name="fileName">the file to get the attributes of</param>
      /// <returns>the attribute-set of the specified file</returns>
      /// <exception cref="ArgumentNullException">the filename must be specified</exception>
      /// <exception cref="FileNotFoundException">the specified file DOES NOT EXIST</exception>
      public FileAttributes GetFileAttributes(string fileName)
      {
         if (string.IsNullOrEmpty(fileName))
         {
            throw new ArgumentNullException(nameof(fileName), "NO filename given!");
         }

         if (!File.Exists(fileName))
         {
            throw new FileNotFoundException("specified file DOES NOT EXIST!", fileName);
         }

         FileAttributes attribs;
         using (var scope = DmsRecorder.RecordScope(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.GetFileAttributes, $"file = '{fileName}'"))
         {
            attribs = File.GetAttributes(fileName);
            scope.RecordInformation($"current attribs {attribs} RETR!");
         }

         return attribs;
      }

      #endregion
   }
}
