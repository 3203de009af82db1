/*
 * Answers two questions about the local system. IsRunningOnWts starts a minimal
 * SystemInfoApplication, which points the configuration at ConfigDB storage, loads the ConfigDB
 * and environment plug-ins, and hands the environment manager to a callback that reads the
 * terminal server flag. GetExecutableFromFile finds the program associated with a file. It turns a
 * bare extension into a file name, creates an empty file in the temp folder when the name does not
 * exist, and asks FindExecutable for the associated program. It deletes the file again only if it
 * was created here.
 */
using System;
using System.IO;
using System.Text;

using Torderel.PeldeRel.Shared.Interfaces.Utilities;
using Torderel.Framework.ApplicationModel;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Recorder = Torderel.PeldeRel.Shared.Interfaces.Recorder;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// provides system information
    /// </summary>
    public static class DmsSystemInfo
    {
        /// <summary>
        /// Base name used when only an extension is given, so 'doc' becomes 'tmpDMS.doc'.
        /// </summary>
        private const string TemporaryFilePrefix = "tmpDMS";

        #region WTS

        /// <summary>
        /// checks if application is running in context of a WTS
        /// </summary>
        /// <returns>True if application is running in context of a WTS; otherwise false.</returns>
        public static bool IsRunningOnWts()
        {
            // Stays false unless the callback runs and the environment reports a terminal server.
            // A null info object also leaves it false.
            var runningOnWts = false;

            // A new application instance is built on every call, so each query loads and activates
            // the plug-ins again.
            new SystemInfoApplication().Run(environmentManager =>
            {
                ITerminalServerInfo terminalServerInfo = environmentManager.GetTerminalServerInfo();
                if (terminalServerInfo != null)
                {
                    runningOnWts = terminalServerInfo.IsWts;
                }
            });

            return runningOnWts;
        }

        #endregion

        #region Get Programm For Ext

        /// <summary>
        /// gets executable for given file
        /// </summary>
        /// <param name="fileName">file to get executable for</param>
        /// <returns></returns>
        public static string GetExecutableFromFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) {
                throw new ArgumentNullException("fileName", "NO fileName/extension given!");
            }

            string result;

            // Inside this scope fileName is passed by ref to EnsureExistingFile and may come back
            // as a temp path. The lookup and the cleanup then use that updated value, and the file
            // is deleted only if this call created it.
            using (var scope = Recorder.Implementation.DmsRecorder.RecordScope(Recorder.Implementation.Reasons.LiveRecording,
                Recorder.OpCodes.SystemInfoModule.GetExecutableFromFile, fileName)) {
                
                // ensure existing (1 byte!) file
                var created = EnsureExistingFile(ref fileName);
                // get the executable
                result = DeriveExecutableFromFile(fileName);

                // cleanup!
                RemoveTemporaryFile(fileName, created);

                scope.SetScopeReturnValue(result);
            }

            return result;
        }

        /// <summary>
        /// ensures existing file. creates 1 byte file in temp folder if necessary
        /// </summary>
        /// <param name="fileName">file to test - or to create</param>
        /// <returns></returns>
        private static bool EnsureExistingFile(ref string fileName) {
            if (string.IsNullOrEmpty(fileName)) {
                throw new ArgumentNullException("fileName", "NO fileName/extension given!");
            }

            bool created;

            using (var scope = Recorder.Implementation.DmsRecorder.RecordScope(Recorder.Implementation.Reasons.LiveRecording,
                Recorder.OpCodes.SystemInfoModule.EnsureExistingFile, fileName)) {
                // adjust given filename to in order to conform to filename convention
                if (!fileName.Contains(".") || fileName.StartsWith(".")) {
                    // Reached for names with no dot or with a leading dot, which are treated as a
                    // bare extension.
                    scope.RecordInformation("assume extension");

                    // Only lengths 3 and 4 are rewritten: 'doc', 'docx', '.doc' and '.pdf' become
                    // 'tmpDMS.doc', 'tmpDMS.docx', 'tmpDMS.doc' and 'tmpDMS.pdf'. Names such as
                    // '.docx' (5 characters) or 'readme' are left as they are.
                    if (fileName.Length == "doc".Length || fileName.Length == "docx".Length) {
                        if (fileName.StartsWith(".")) {
                            fileName = TemporaryFilePrefix + fileName;
                            // result : "<TemporaryFilePrefix>.ext", e.g. "tmpDMS.doc"
                        } else {
                            fileName = TemporaryFilePrefix + "." + fileName;
                            // result : "<TemporaryFilePrefix>.<ext>", e.g. "tmpDMS.doc"
                        }
                    }
                }

                scope.RecordInformation("filename = {0}", fileName);
                // ensure - create - dummy file if it does not exists;
                // doing this we ensure "FindExecutable" will work!
                created = CreateFileIfNotExists(ref fileName);
                
                scope.SetScopeReturnValue(created);
            }

            // True tells the caller that fileName now points to a file created here, which must be
            // removed afterwards.
            return created;
        }

        /// <summary>
        /// creates a dummy file in temppath if given fileName does not exists
        /// </summary>
        /// <param name="fileName">will contain new fileName in case file is created</param>
        /// <returns>TRUE if file was created; otherwise FALSE</returns>
        private static bool CreateFileIfNotExists(ref string fileName) {
            bool created = false;

            if (string.IsNullOrEmpty(fileName)) {
                throw new ArgumentNullException("fileName", "NO fileName/extension given!");
            }

            using (var scope =
                Recorder.Implementation.DmsRecorder.RecordScope(Recorder.Implementation.Reasons.LiveRecording,
                    Recorder.OpCodes.SystemInfoModule.CreateFileIfNotExists, fileName)) {

                // Existence is checked against the name as given. A name without a directory is
                // looked up relative to the current directory.
                if (!File.Exists(fileName)) {
                    // Any directory part is dropped, so a missing 'C:\x\a.doc' is recreated in the
                    // temp folder under a unique name ending in 'a.doc'.
                    fileName = Path.GetFileName(fileName);
                    scope.RecordInformation(fileName);

                    // create tmp file in order to be able to get the executable file...
                    var newFilename = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + fileName);
                    scope.RecordInformation(newFilename);


                    // just create empty file
                    File.Open(newFilename, FileMode.CreateNew).Close();
                    
                    scope.RecordInformation("file CREATED!");

                    created = true;
                    // The caller continues with the temp path, and the true result marks it for
                    // deletion by RemoveTemporaryFile.
                    fileName = newFilename;
                }

                scope.SetScopeReturnValue(created);
            }

            return created;
        }

        /// <summary>
        /// derive an executable for given file
        /// </summary>
        /// <param name="fileName">file to get executable for</param>
        /// <returns>file or null if NO assocoation was found</returns>
        private static string DeriveExecutableFromFile(string fileName) {
            if (string.IsNullOrEmpty(fileName)) {
                throw new ArgumentNullException("fileName", "NO fileName/extension given!");
            }

            // Calls from GetExecutableFromFile always pass this check, because EnsureExistingFile
            // has already created any missing file.
            if (!File.Exists(fileName)) {
                throw new FileNotFoundException("file does NOT EXIST!", fileName);
            }

            string result;

            using (var scope =
                Recorder.Implementation.DmsRecorder.RecordScope(Recorder.Implementation.Reasons.LiveRecording,
                    Recorder.OpCodes.SystemInfoModule.DeriveExecutableFromFile, fileName)) {

                // A 260-character buffer that receives the executable path written by the native
                // call.
                var sb = new StringBuilder(260);

                var hinst = NativeMethods.FindExecutable(fileName, null, sb);
                // Return values below 33 are treated as failure and give null. The raw value is
                // recorded either way for diagnosis.
                if (hinst.ToInt32() < 33) {
                    scope.RecordInformation("ERROR: {0}", hinst.ToInt32());
                    result = null;
                } else {
                    scope.RecordInformation("Success : {0}", hinst.ToInt32());
                    result = sb.ToString();
                }

                scope.SetScopeReturnValue(result);
            }

            return result;
        }

        /// <summary>
        /// removes temporary file
        /// </summary>
        /// <param name="fileName">file to remove</param>
        /// <param name="created">if TRUE than this file will be removed; otherwise nothing happens</param>
        private static void RemoveTemporaryFile(string fileName, bool created) {
            // Files that existed before the call are never deleted; only a file created by
            // CreateFileIfNotExists is.
            if (created && File.Exists(fileName)) {
                File.Delete(fileName);
            }
        }

        #endregion
    }

    /**
     * a simple DMS application
     * provides access to ConfigDB
     */
    internal sealed class SystemInfoApplication : Application<WorkItem>
    {
        #region members

        /// <summary>
        /// Set by Run(action) just before the base Run, so that Start can invoke it. When it is
        /// null, Start only configures and loads the plug-ins.
        /// </summary>
        private Action<IEnvironmentManager> _action;

        #endregion

        #region object creation
       
        /// <summary>
        /// Initializes a new instance of the Application class.
        /// </summary>
        internal SystemInfoApplication()
        {
            // No PlugIns
            ConfigurationProfile = new EmptyProfile();
        }

        /// <summary>
        /// runs the application
        /// </summary>
        /// <param name="actionToPerform">action to perform</param>
        internal void Run(Action<IEnvironmentManager> actionToPerform) {
            _action = actionToPerform;
            Run();
        }

        #endregion

        #region Application methods

        /// <summary>
        /// Order matters here. The section handler and the storage provider are registered before
        /// AddSection names them. The plug-ins are then loaded and activated. The action runs last,
        /// with the environment manager taken from the root work item's services.
        /// </summary>
        protected override void Start()
        {
            // ensure using ConfigDBStorage...
            IConfigurationManager configurationManager = RootWorkItem.Services.Get<IConfigurationManager>();
            // Create a default section handler.
            configurationManager.AddSectionHandler(null, "DefaultSectionHandler", "Torderel.Framework.ConfigurationModel.XmlSectionHandler");
            // Create a configdb storage provider.
            configurationManager.AddStorageProvider(null, "ConfigDBStorage", "Torderel.ConfigDB.StorageProvider.ConfigDBStorageProvider");
            // Create a default section (Using the configdb storage)
            configurationManager.AddSection(null, "Torderel.Framework.PlugInModel.PlugInSetup", "1.0", "DefaultSectionHandler", "ConfigDBStorage");

            IPlugInManager plugInManager = RootWorkItem.Services.Get<IPlugInManager>();
            plugInManager.LoadPlugIn("Torderel.ConfigDB");
            plugInManager.LoadPlugIn("Torderel.Framework.Environment");
            plugInManager.ActivatePlugIns();

            if(_action != null) {
                // The environment manager is passed on as returned. The callback in IsRunningOnWts
                // checks the terminal server info it gets from it for null.
                _action(RootWorkItem.Services.Get<IEnvironmentManager>());
            }
        }

        #endregion
    }
}
