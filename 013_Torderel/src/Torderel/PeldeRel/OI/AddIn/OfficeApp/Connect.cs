/*
 * Acts as the COM-registered add-in entry point for Word, Excel and PowerPoint. The constructor
 * turns on tracing and exception handling, and OnConnection wraps the host application object in
 * an adapter that the service provider chooses by the host's Name property. The ribbon XML is then
 * chosen from the adapter's application name. Each ribbon callback either supplies images and
 * tooltips or forwards a button press to the adapter, and in a finally block passes its
 * IRibbonControl or IRibbonUI argument to Nar to release the COM wrapper. OnDisconnection
 * unsubscribes the adapter's events and disposes it, then tears down exception handling and
 * tracing in that order.
 */
#region Using directives

using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Torderel.PeldeRel.OI.AddIn.OfficeApp.Properties;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Microsoft.Office.Core;
using Extensibility;

#endregion // Using directives

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{
    /// <summary>
    /// PELDEREL desktop-integration COM-Add-In for MS-Word/Excel/PowerPoint
    /// </summary>
    [ComVisible(true)]
    [Guid("56AAFD31-96C9-4693-BCD5-C7489E78A602")]
    [ProgId("Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect")]
    public sealed class Connect 
        : ConnectBase, IDTExtensibility2, IRibbonExtensibility
    {
        #region Constructor

        /// <summary>
        /// Construktor, intialisiert Tracing, etc.pp.
        /// </summary>
        public Connect()
        {
            // Any failure here, other than a system exception, is recorded and swallowed, so the
            // COM object is still created and the host can go on to call OnConnection.
            try
            {
                // Tracing comes first so that the information record below and the recorder scope
                // in InitializeExceptionHandlers have the environment tracer attached.
                InitializeTracing();

                DmsRecorder.RecordInformation(Reasons.Development, AddInModule.Connect, "OI-Tracing initialized");

                // Runs after tracing so that its scope and any failure are recorded.
                InitializeExceptionHandlers();
            }
            catch (Exception exc)
            {
                // Only system exceptions escape the constructor.
                if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                DmsRecorder.RecordError(Reasons.Production, AddInModule.Connect, null, exc);
                // out of disaster!!
            }
        }

        #endregion // Constructor

        #region IDTExtensibility2 Members

        /// <summary>
        /// Called by the host when the add-in loads. It stores the adapter that all later ribbon
        /// callbacks depend on, and connectMode, addInInst and custom are not used.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.OnConnection, null, null, this))
            {
                try
                {
                    // If GetApplicationAdapter throws, ApplicationAdapter keeps its previous
                    // value, normally null. Every button then records "application-adapter is
                    // <null>!" and GetCustomUI returns an empty string.
                    ApplicationAdapter = GetApplicationAdapter(application);

                    // Records whether the adapter is present rather than its details.
                    scope.RecordInformation(string.Format("application-adapter {0}", ApplicationAdapter == null ? "<null>" : "OK"));
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.OnConnection, null, exc);
                    // out of disaster!!
                }
            }
        }

        /// <summary>
        /// The outer try/finally ensures that exception handlers and tracing are torn down even
        /// when the inner block rethrows a system exception.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.OnDisconnection, null, null, this))
                {
                    try
                    {
                        // Events are unsubscribed before the adapter is disposed, so no event
                        // reaches a disposed adapter.
                        if (ApplicationAdapter != null)
                        {
                            ApplicationAdapter.UnsubscribeOfficeIntegrationEvents();
                            scope.RecordInformation("events unsubscribed!");
                        }
                        else
                        {
                            scope.RecordInformation("ERROR: application-adapter is <null>!");
                        }

                        // Null is checked again because ApplicationAdapter is a settable property.
                        // After disposal it is reset so that later callbacks see null and take
                        // their error paths.
                        if (ApplicationAdapter != null)
                        {
                            ApplicationAdapter.Dispose();
                            ApplicationAdapter = null;
                            scope.RecordInformation("application-adapter disposed and reset!");
                        }
                    }
                    catch (Exception exc)
                    {
                        if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                        DmsRecorder.RecordError(Reasons.Production, AddInModule.OnDisconnection, null, exc);
                        // out of disaster!!
                    }
                }
            }
            finally
            {
                // Runs before TerminateTracing, so the recorder scope inside it is opened while
                // the environment tracer is still registered.
                TerminateExceptionHandlers();

                // Must come last: after this, the environment tracer is disposed.
                TerminateTracing();
            }
        }

        /// <summary>
        /// Has no behaviour of its own. The empty recorder scope only traces that the host made the
        /// call, and the same holds for OnStartupComplete and OnBeginShutdown.
        /// </summary>
        public void OnAddInsUpdate(ref Array custom)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development, AddInModule.OnAddInsUpdate, null, null, this))
            {
            }
        }

        public void OnStartupComplete(ref Array custom)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development, AddInModule.OnStartupComplete, null, null, this))
            {
            }
        }

        public void OnBeginShutdown(ref Array custom)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development, AddInModule.OnBeginShutdown, null, null, this))
            {
            }
        }
        #endregion IDTExtensibility2 Members

        #region IRibbonExtensibility Members

        /// <summary>
        /// Returns the ribbon XML for the host. The choice depends on ApplicationName and therefore
        /// on OnConnection having set the adapter; with no adapter the name is empty and the
        /// default branch returns an empty string.
        /// </summary>
        public string GetCustomUI(string ribbonId)
        {
            string result;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.GetCustomUi, ApplicationName, null, this))
            {
                try
                {
                    // Matches the adapter's ApplicationName exactly and case-sensitively. For
                    // example, "Microsoft Excel" selects UI_WW_EX, while any other spelling falls
                    // through to the default branch.
                    switch (ApplicationName)
                    {
                        // Word and Excel share the same resource UI_WW_EX, while PowerPoint uses
                        // UI_PP.
                        case ("Microsoft Word"):
                            result = Resources.UI_WW_EX;
                            break;
                        case ("Microsoft Excel"):
                            result = Resources.UI_WW_EX;
                            break;
                        case ("Microsoft PowerPoint"):
                            result = Resources.UI_PP;
                            break;
                        // An unrecognized name is recorded as information, not as an error, and
                        // yields an empty string.
                        default:
                            scope.RecordInformation(string.Format("ERROR: invalid application-name {0}", ApplicationName));
                            result = string.Empty;
                            break;
                    }

                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.GetCustomUi, null, exc);
                    // After a non-system exception the host also receives an empty string.
                    result = string.Empty;
                }
                scope.SetScopeReturnValue(result);
            }
            return result;
        }

        /// <summary>
        /// Ribbon onLoad callback. It invalidates the ribbon so that every control's callbacks,
        /// such as images and tooltips, run again.
        /// </summary>
        public void CallBackOnLoad(IRibbonUI ribbon)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.CallBackOnLoad, ApplicationName, null, this))
            {
                try
                {
                    if (ribbon != null)
                    {
                        // Invalidate makes the host call GetSuperTip and LoadImage again for the
                        // controls.
                        ribbon.Invalidate();
                        scope.RecordInformation("ribbon refreshed!");
                    }
                    else
                    {
                        scope.RecordInformation("ribbon is <null>!");
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.CallBackOnLoad, null, exc);
                }
                finally
                {
                    // The IRibbonUI reference is not stored. It is released here on every path,
                    // including when it is null.
                    Nar(ribbon);
                }
            }
        }

        /// <summary>
        /// Returns a tooltip chosen by the control id, in English or German. Each call asks the
        /// adapter for the "Language" startup string.
        /// </summary>
        public string GetSuperTip(IRibbonControl oControl)
        {
            string result;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development, AddInModule.GetSuperTip, oControl.Id, null, this))
            {
                try
                {
                    // The ids must match the control ids in the ribbon XML resources. Any other id
                    // returns the literal "Error".
                    switch (oControl.Id)
                    {
                        case ("cmdQuery"):
                            // Only an exact "English" selects English. For example, when no
                            // adapter is set, StartUpString returns an empty string, so the German
                            // text is returned.
                            result = StartUpString("Language") == "English" ? "Open documents from PELDEREL" : "Dokumente aus PELDEREL öffnen";
                            break;
                        case ("cmdArchive"):
                            result = StartUpString("Language") == "English" ? "Archive active document to PELDEREL" : "Aktives Dokument in PELDEREL archivieren";
                            break;
                        case ("cmdArchiveNew"):
                            result = StartUpString("Language") == "English" ? "Archive active document as a new PELDEREL document" : "Aktives Dokument als neues PELDEREL Dokument archivieren";
                            break;
                        case ("cmdArchiveAdd"):
                            result = StartUpString("Language") == "English" ? "Add active document to an existing PELDEREL document" : "Aktives Dokument an vorhandes PELDEREL Dokument anhängen";
                            break;
                        case ("cmdOpenConfig"):
                            result = StartUpString("Language") == "English" ? "PELDEREL Configuration" : "PELDEREL Konfiguration";
                            break;
                        case ("cmdInsertLink"):
                            result = StartUpString("Language") == "English" ? "Inserts a Link to a PELDEREL Document" : "Fügt einen Verweis zu einem PELDEREL Dokument hinzu";
                            break;
                        // An unknown control id does not throw; it returns the visible text
                        // "Error".
                        default:
                            result = "Error";
                            break;
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    // Unlike the other callbacks, this catch returns an empty string without
                    // recording the exception.
                    result = string.Empty;
                }
                finally
                {
                    // Releases the control's COM wrapper after the switch, on both the success
                    // path and the failure path.
                    Nar(oControl);
                }
                scope.SetScopeReturnValue(result);
            }
            return result;
        }

        #endregion IRibbonExtensibility Members

        #region Internal Properties

        /// <summary>
        /// Never null: it returns an empty string when there is no adapter or the adapter reports
        /// null.
        /// </summary>
        private string ApplicationName
        {
            get
            {
                return GetApplicationNameFromAdapter(ApplicationAdapter);
            }
        }

        #endregion Internal Properties

        #region internal Methods

        /// <summary>
        /// Creates and wires the adapter for the host application object. Exceptions are not caught
        /// here; they propagate to the catch in OnConnection.
        /// </summary>
        private IOfficeApplicationAdapter GetApplicationAdapter(object application)
        {
            // Thrown before the recorder scope opens, because the scope needs
            // application.GetType().
            if (application == null) { throw new ArgumentNullException("application", "application-object is <null>!"); }

            IOfficeApplicationAdapter result;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.GetApplicationAdapter, application.GetType().Name, null, this))
            {
                // Reads the host's Name property by late-bound reflection, so the same code works
                // for any of the three host object models.
                var name = (string)application.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, application, null);

                scope.RecordInformation(name);
                // The host name is the key the service provider uses to choose the adapter
                // implementation for Word, Excel or PowerPoint.
                result = DmsServiceProvider.GetService<IOfficeApplicationAdapter>(name);

                // The adapter receives the native host object before it subscribes, because
                // subscribing to the host's events needs that object.
                result.NativeApplication = application;
                // These subscriptions are undone by UnsubscribeOfficeIntegrationEvents in
                // OnDisconnection.
                result.SubscribeOfficeIntegrationEvents();

                scope.RecordInformation("application-adapter created and initialized!");
            }
            return result;
        }

        /// <summary>
        /// Turns a null adapter, or a null name reported by the adapter, into an empty string so
        /// that callers can compare and switch without checking for null.
        /// </summary>
        private string GetApplicationNameFromAdapter(IOfficeApplicationAdapter applicationAdapter)
        {
            var result = applicationAdapter?.ApplicationName;

            if (result == null)
            {
                result = string.Empty;
            }
            return result;
        }

        #endregion internal Methods

        #region ribbon Callbacks

        /// <summary>
        /// Ribbon image callback. It maps the fixed image names used in the ribbon XML to bitmap
        /// resources, converted to IPictureDisp for COM.
        /// </summary>
        public stdole.IPictureDisp LoadImage(string imageName)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development, AddInModule.LoadImage, imageName, null, this))
            {
                try
                {
                    // Each case returns from inside the using block, so the recorder scope is
                    // still disposed on every return.
                    switch (imageName)
                    {
                        case ("query.bmp"):
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.query);
                        case ("archive.bmp"):
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.archive);
                        case ("archivenew.bmp"):
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.archivenew);
                        case ("archiveadd.bmp"):
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.archiveadd);
                        case ("config.bmp"):
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.config);
                        case ("insert.bmp"):
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.insert);
                        // An unknown image name is recorded as an error and returns null instead
                        // of throwing.
                        default:
                            DmsRecorder.RecordError(Reasons.Production, AddInModule.LoadImage, null, string.Format("ERROR : {0} UNKNOWN!", imageName));
                            return null;
                    }
                }
                catch (Exception exc)
                {
                    // A failing conversion also yields null after the error is recorded.
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.LoadImage, null, exc);
                    return null;
                }
            }
        }

        /// <summary>
        /// Button callback that forwards to the adapter's QueryDocument. Archive, ArchiveNew,
        /// AddToDoc and InsertLink follow the same pattern with their own adapter method.
        /// </summary>
        public void Query(IRibbonControl ctrl)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.Query, null, null, this))
            {
                try
                {
                    // The adapter is null if OnConnection failed or the add-in has disconnected.
                    if (ApplicationAdapter != null)
                    {
                        ApplicationAdapter.QueryDocument();
                        scope.RecordInformation("QueryDocument DONE!");
                    }
                    else
                    {
                        // The exception is thrown only so that the shared catch below records the
                        // missing adapter in the same way as a failing adapter call. It is
                        // swallowed there unless IsSystemException classifies it otherwise.
                        throw new MemberAccessException("application-adapter is <null>!");
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.Query, null, exc);
                }
                finally
                {
                    // The control's COM wrapper is released whether the action succeeded, failed
                    // or found no adapter.
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Forwards to ArchiveActiveDocument. A missing adapter and adapter failures are handled as
        /// in Query, and the control is released in finally.
        /// </summary>
        public void Archive(IRibbonControl ctrl)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.Archive, null, null, this))
            {
                try
                {
                    if (ApplicationAdapter != null)
                    {
                        ApplicationAdapter.ArchiveActiveDocument();
                        scope.RecordInformation("ArchiveActiveDocument DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("application-adapter is <null>!");
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.Archive, null, exc);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Forwards to ArchiveNewDocument, with the same null check, recording of errors and
        /// release of the control as the other buttons.
        /// </summary>
        public void ArchiveNew(IRibbonControl ctrl)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.ArchiveNew, null, null, this))
            {
                try
                {
                    if (ApplicationAdapter != null)
                    {
                        ApplicationAdapter.ArchiveNewDocument();
                        scope.RecordInformation("ArchiveNewDocument DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("application-adapter is <null>!");
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.ArchiveNew, null, exc);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Forwards to AddToDocument. Errors are recorded and swallowed unless they are system
        /// exceptions.
        /// </summary>
        public void AddToDoc(IRibbonControl ctrl)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.AddToDoc, null, null, this))
            {
                try
                {
                    if (ApplicationAdapter != null)
                    {
                        ApplicationAdapter.AddToDocument();
                        scope.RecordInformation("AddToDocument DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("application-adapter is <null>!");
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.AddToDoc, null, exc);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Forwards to the adapter's InsertLink, with the same null check, error recording and
        /// release of the control as the other buttons.
        /// </summary>
        public void InsertLink(IRibbonControl ctrl)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.InsertLink, null, null, this))
            {
                try
                {
                    if (ApplicationAdapter != null)
                    {
                        ApplicationAdapter.InsertLink();
                        scope.RecordInformation("InsertLink DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("application-adapter is <null>!");
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.InsertLink, null, exc);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }
        #endregion ribbon Callbacks
    } // Connect
} // namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
