/*
 * Outlook loads this COM class as its add-in and drives it through two interfaces: the connection
 * lifecycle, which creates and later tears down an application adapter chosen by Outlook's own
 * application name, and the ribbon callbacks, which supply ribbon XML, tips, images and button
 * states and forward button clicks to that adapter. The adapter and the stored ribbon are the
 * shared state. OnConnection must set the adapter before any button action can do work, and
 * CallBackOnLoad must store the ribbon before later refreshes can happen. Settings read through
 * StartUpString decide the language, which buttons are enabled and the initial send mode; the send
 * mode is read once, then kept in memory and passed to the adapter on every change. Each entry
 * point records its work in a recorder scope, rethrows exceptions the helper classes as system
 * exceptions, and records and swallows all others.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.OI.AddIn.OfficeApp.Properties;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System;
using System.Globalization;
using System.Reflection;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{

    /// <summary> Main class for the office-add-in of Outlook. </summary>
    /// <remarks>
    /// This is the interface for Outlook add-ins. The OnConnection method
    /// is executed (by Outlook) when the add-in is initialized and exists
    /// only for COM add-ins. OnConnection supplies a parameter that contains
    /// the Outlook application object, where an Outlook add-in can be hooked up.
    /// </remarks>
    [ComVisible(true)]
    [ProgId("Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect")]
    [Guid("AEFE8DF8-42F8-450C-9785-7EE6DF7BB643")]
    public sealed class OutlookConnect : ConnectBase, Extensibility.IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary> Current send-mode (<c>null</c> until it is read from the start-up settings).</summary>
        private OutlookSendMode? _sendMode;

        /// <summary> Reference to the loaded ribbon.</summary>
        private IRibbonUI _theRibbon;

        /// <summary> The C'tor of the COM object for Outlook. </summary>
        /// <exception cref="ReflectionTypeLoadException">If an assembly could not be loaded (will be rethrown).</exception>
        /// <exception cref="ExportException">If an exception occurs while exporting (will be rethrown).</exception>
        /// <exception cref="DmsRuntimeException">All DMS-exceptions and those caused by a DMS-exception.</exception>
        /// <exception cref="COMException">Any COM-exception (HRESULT-value).</exception>
        /// <exception cref="InvalidCastException">In case of type-casting failures.</exception>
        /// <returns>New COM object that supports OI for Outlook.</returns>
        public OutlookConnect()
        {
            // Tracing is set up before anything else, so the information record below and any
            // failure while installing the exception handlers can be recorded.
            try
            {
                InitializeTracing();
                // ReSharper disable once ExplicitCallerInfoArgument
                DmsRecorder.RecordInformation(Reasons.Diagnostics, AddInModule.OutlookConnect, @"OI-Tracing for Outlook initialized");
                InitializeExceptionHandlers();
            }
            catch (Exception ex)
            {
                // Exceptions the helper classes as system exceptions escape the constructor, so
                // the COM object is not created; any other failure is only recorded, and the
                // object is still created with tracing or handlers possibly not set up.
                if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookConnect, null, ex);
            }
        }

        /// <summary> Called when the add-in is initialized.</summary>
        /// <param name="application"> Root application-object of office program.</param>
        /// <param name="connectMode"> Load/Start/Setup behavior.</param>
        /// <param name="addInInst"> Add-in information.</param>
        /// <param name="custom"> Added user data.</param>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookOnConnection))
            {
                // If creating the adapter fails, the assignment to ApplicationAdapter is skipped
                // and the error is swallowed, so later command callbacks that find no adapter take
                // their MemberAccessException path instead of doing work.
                try
                {
                    ApplicationAdapter = GetApplicationAdapter(application);

                    scope.RecordInformation(string.Format(CultureInfo.InvariantCulture,
                        // ReSharper disable once ExplicitCallerInfoArgument
                        @"Outlook - application-adapter {0}", ApplicationAdapter == null ? @"<null>" : @"OK"));
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    // ReSharper disable once ExplicitCallerInfoArgument
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookOnConnection, null, ex);
                }
            }
        }

        /// <summary> Called when an add-in is removed from memory.</summary>
        /// <param name="disconnectMode"> Load/Start/Setup behavior.</param>
        /// <param name="custom"> Additional user data.</param>
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // The outer try/finally makes sure exception handlers and tracing are shut down even
            // when a system exception is rethrown from the inner catch.
            try
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookOnDisconnection))
                {
                    try
                    {
                        // Events are unsubscribed first, so Outlook events stop reaching the
                        // adapter before it is disposed further down; this undoes the subscription
                        // made in GetApplicationAdapter.
                        if (ApplicationAdapter != null)
                        {
                            ApplicationAdapter.UnsubscribeOfficeIntegrationEvents();
                            scope.RecordInformation(@"Outlook - events unsubscribed!");
                        }
                        else { scope.RecordInformation(@"ERROR: Outlook - application-adapter is <null>!"); }

                        // The stored ribbon is passed to Nar and the field is cleared; after this,
                        // GetLabelTb and OnActionTb skip their ribbon refresh because they check
                        // the field for null.
                        if (_theRibbon != null)
                        {
                            Nar(_theRibbon);
                            _theRibbon = null;
                        }

                        // Disposing and then nulling the adapter means a ribbon callback arriving
                        // after disconnection takes the null-adapter path and records a
                        // MemberAccessException rather than calling a disposed object.
                        if (ApplicationAdapter != null)
                        {
                            ApplicationAdapter.Dispose();
                            ApplicationAdapter = null;
                            scope.RecordInformation(@"Outlook - application-adapter disposed and reset!");
                        }
                    }
                    catch (Exception ex)
                    {
                        if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                        DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookOnDisconnection, null, ex);
                    }
                }
            }
            finally
            {
                // Exception handlers end first and tracing ends last, the reverse of the
                // constructor's order, so every step above can still record.
                TerminateExceptionHandlers();
                TerminateTracing();
            }
        }

        /// <summary> Called when the number of add-ins changed.</summary>
        /// <param name="custom"> Additional user data.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
            // Only opens and closes a diagnostics scope, which marks that Outlook made the call;
            // no state changes here.
            using (DmsRecorder.RecordScope(Reasons.Diagnostics, AddInModule.OutlookOnAddInsUpdate))
            {
            }
        }

        /// <summary> Called if the host-application is up and running.</summary>
        /// <param name="custom"> Additional user data.</param>
        public void OnStartupComplete(ref Array custom)
        {
            // Only records the call; the adapter was already created and subscribed in
            // OnConnection, so startup needs no further work.
            using (DmsRecorder.RecordScope(Reasons.Diagnostics, AddInModule.OutlookOnStartupComplete))
            {
            }
        }

        /// <summary> Called if the host-application is prepared to shut down.</summary>
        /// <param name="custom"> Additional user data.</param>
        public void OnBeginShutdown(ref Array custom)
        {
            // Only records the call; the actual teardown of adapter, ribbon, handlers and tracing
            // happens in OnDisconnection.
            using (DmsRecorder.RecordScope(Reasons.Diagnostics, AddInModule.OutlookOnBeginShutdown))
            {
            }
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <remarks> The <paramref name="ribbonId"/> is one out of:
        /// "Microsoft.Outlook.Mail.Compose",
        /// "Microsoft.Outlook.Mail.Read",
        /// "Microsoft.Outlook.Appointment",
        /// "Microsoft.Outlook.Contact",
        /// "Microsoft.Outlook.Task",
        /// "Microsoft.Outlook.Explorer" </remarks>
        /// <param name="ribbonId"> Id of the ribbon for the invoiced Outlook item. </param>
        /// <returns> The XML-string to draw a ribbon. </returns>
        public string GetCustomUI(string ribbonId)
        {
            // customUi is assigned on every path (each case, the default and the catch), so it is
            // always set when it is recorded and returned after the scope.
            string customUi;
            // ReSharper disable once ExplicitCallerInfoArgument
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookGetCustomUi,
                string.Format(CultureInfo.InvariantCulture,
                @"ribbon-Id = {0}", ribbonId)))
            {
                try
                {
                    // Outlook asks with one id per window type, and each known id maps to its own
                    // XML resource, so for example mail compose and mail read can carry different
                    // buttons.
                    switch (ribbonId)
                    {
                        case "Microsoft.Outlook.Mail.Compose":
                            customUi = Resources.UI_MailCompose;
                            break;
                        case "Microsoft.Outlook.Mail.Read":
                            customUi = Resources.UI_MailRead;
                            break;
                        case "Microsoft.Outlook.Appointment":
                            customUi = Resources.UI_Appointment;
                            break;
                        case "Microsoft.Outlook.Contact":
                            customUi = Resources.UI_Contact;
                            break;
                        case "Microsoft.Outlook.Task":
                            customUi = Resources.UI_Task;
                            break;
                        case "Microsoft.Outlook.Explorer":
                            customUi = Resources.UI_OutlookExplorer;
                            break;
                        default:
                            // An unknown id is recorded, and an empty string is returned instead
                            // of null, so no add-in XML is supplied for that window type.
                            scope.RecordInformation(string.Format(
                                CultureInfo.InvariantCulture,
                                // ReSharper disable once ExplicitCallerInfoArgument
                                @"Outlook - UNKNOWN ribbon-id {0}", ribbonId));
                            customUi = string.Empty;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookGetCustomUi, null, ex);
                    // A non-system failure also yields the empty string, so a broken resource only
                    // removes the add-in ribbon for that one id.
                    customUi = string.Empty;
                }
                // The returned XML is also written into the scope record before the scope closes.
                scope.SetScopeReturnValue(customUi);
            }
            return customUi;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <param name="ribbon"> Reference to the actual ribbon.</param>
        public void CallBackOnLoad(IRibbonUI ribbon)
        {
            // ReSharper disable once ExplicitCallerInfoArgument
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookCallBackOnLoad, ApplicationName))
            {
                try
                {
                    // Office passes the ribbon once after loading the XML; storing it lets
                    // GetLabelTb and OnActionTb refresh controls later and lets OnDisconnection
                    // release it.
                    if (ribbon != null)
                    {
                        _theRibbon = ribbon;
                        // Invalidating the send-mode toggle makes Office ask that control's
                        // callbacks again, so its label and state reflect the send mode read from
                        // the settings.
                        ribbon.InvalidateControl("cmdShowSendMode");

                        scope.RecordInformation(@"ribbon refreshed!");
                    }
                    else { scope.RecordInformation(@"ribbon is <null>!"); }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookCallBackOnLoad, null, ex);
                }
            }
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <remarks> <paramref name="oControl"/> one out of:
        /// "cmdQuery";
        /// "cmdArchive";
        /// "cmdArchiveNew";
        /// "cmdArchiveAdd";
        /// "cmdOpenConfig";
        /// "cmdShowSendMode";
        /// "cmdInsertLink" </remarks>
        /// <param name="oControl"> Object of the calling control.</param>
        /// <returns> Super-tip (string). </returns>
        public string GetSuperTip(IRibbonControl oControl)
        {
            string res;
            using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AddInModule.OutlookGetSuperTip, oControl.Id))
            {
                try
                {
                    // Only the exact, case-sensitive setting value "English" selects English text;
                    // any other value, including "english" or an empty one, falls back to German.
                    // The language setting is read again on every call, so a change to it shows on
                    // the next tooltip request.
                    switch (oControl.Id)
                    {
                        case "cmdQuery":
                            res = (StartUpString("Language") == "English") ? @"Open documents from PELDEREL" : @"Dokumente aus PELDEREL öffnen";
                            break;
                        case "cmdArchive":
                            res = (StartUpString("Language") == "English") ? @"Archive active document to PELDEREL" : @"Aktives Dokument in PELDEREL archivieren";
                            break;
                        case "cmdArchiveNew":
                            res = (StartUpString("Language") == "English") ? @"Archive active document as a new PELDEREL document" : @"Aktives Dokument als neues PELDEREL Dokument archivieren";
                            break;
                        case "cmdArchiveAdd":
                            res = (StartUpString("Language") == "English") ? @"Add active document to an existing PELDEREL document" : @"Aktives Dokument an vorhandes PELDEREL Dokument anhängen";
                            break;
                        case "cmdOpenConfig":
                            res = (StartUpString("Language") == "English") ? @"PELDEREL Configuration" : @"PELDEREL Konfiguration";
                            break;
                        case "cmdShowSendMode":
                            res = (StartUpString("Language") == "English") ? @"Activates or Deactivates SendMode Button" : @"Aktiviert oder Deaktiviert den SendeModus";
                            break;
                        case "cmdInsertLink":
                            res = (StartUpString("Language") == "English") ? @"Inserts a Link to a PELDEREL Document" : @"Fügt einen Verweis zu einem PELDEREL Dokument hinzu";
                            break;
                        default:
                            // A control id not in this list gets the literal tip "Error", which
                            // makes an unmapped button noticeable in the ribbon.
                            res = @"Error";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    // Unlike the other callbacks, this catch does not record the exception; the
                    // tip simply becomes an empty string.
                    res = string.Empty;
                }
                finally { Nar(oControl); }
                // The chosen tip is stored as the scope's return value so the record shows what
                // Outlook received.
                scope.SetScopeReturnValue(res);
            }
            return res;
        }


        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <remarks> <paramref name="ArchiveButton"/> indicates if the button should be shown.</remarks>
        /// <param name="oControl"> Object of the calling control.</param>
        /// <returns> True = enabled, False = disabled. </returns>
        public bool GetEnabledABtn(IRibbonControl oControl)
        {
            // The setting is upper-cased before comparing, so "true", "True" and "TRUE" all enable
            // the archive button and any other text disables it; the other GetEnabled callbacks
            // below follow the same rule with their own setting names.
            var r = StartUpString("ShowArchiveButton").ToUpper(CultureInfo.CurrentCulture) == @"TRUE";
            // The control is passed to Nar only after the result is computed, since nothing here
            // reads the control afterwards.
            Nar(oControl);
            return r;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <remarks> <paramref name="ArchiveAddButton"/> indicates if the button should be shown.</remarks>
        /// <param name="oControl"> Object of the calling control.</param>
        /// <returns> True = enabled, False = disabled.</returns>
        public bool GetEnabledAABtn(IRibbonControl oControl)
        {
            // Same rule as GetEnabledABtn, keyed by the setting ShowArchiveAddButton.
            var r = StartUpString("ShowArchiveAddButton").ToUpper(CultureInfo.CurrentCulture) == @"TRUE";
            Nar(oControl);
            return r;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <remarks> <paramref name="ArchiveNewButton"/> indicates if the button should be shown.</remarks>
        /// <param name="oControl"> Object of the calling control.</param>
        /// <returns> True = enabled, False = disabled.</returns>
        public bool GetEnabledANBtn(IRibbonControl oControl)
        {
            // Same rule as GetEnabledABtn, keyed by the setting ShowArchiveNewButton.
            var r = StartUpString("ShowArchiveNewButton").ToUpper(CultureInfo.CurrentCulture) == @"TRUE";
            Nar(oControl);
            return r;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <remarks> <paramref name="ShowQueryButton"/> indicates if the button should be shown.</remarks>
        /// <param name="oControl"> Object of the calling control.</param>
        /// <returns> True = enabled, False = disabled.</returns>
        public bool GetEnabledQBtn(IRibbonControl oControl)
        {
            // Same rule as GetEnabledABtn, keyed by the setting ShowQueryButton.
            var r = StartUpString("ShowQueryButton").ToUpper(CultureInfo.CurrentCulture) == @"TRUE";
            Nar(oControl);
            return r;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <remarks> <paramref name="ShowInsertButton"/> indicates if the button should be shown.</remarks>
        /// <param name="oControl"> Object of the calling control.</param>
        /// <returns> True = enabled, False = disabled.</returns>
        public bool GetEnabledILBtn(IRibbonControl oControl)
        {
            // Same rule as GetEnabledABtn, keyed by the setting ShowInsertButton.
            var r = StartUpString("ShowInsertButton").ToUpper(CultureInfo.CurrentCulture) == @"TRUE";
            Nar(oControl);
            return r;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        /// <returns> Label-string of toggle-button. </returns>
        public string GetLabelTb(IRibbonControl ctrl)
        {
            // ret starts as null, so if reading the setting fails the label returned to Outlook is
            // null, and the scope records an empty label text.
            var ret = default(string);
            // ReSharper disable once ExplicitCallerInfoArgument
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookGetLabelTb))
            {
                try
                {
                    // The label is itself a setting whose key is the send-mode name: in mode
                    // CreateVersionOnly the text comes from the start-up setting
                    // "CreateVersionOnly". If this is the first read of SendMode, it also loads
                    // the mode and passes it to the adapter.
                    var firstRead = !_sendMode.HasValue;
                    ret = StartUpString(SendMode.ToString());
                    // When this fetch first loaded the send mode, the whole ribbon is invalidated,
                    // so Office asks all of this add-in's control callbacks again.
                    if (firstRead && _theRibbon != null) { _theRibbon.Invalidate(); }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    // ReSharper disable once ExplicitCallerInfoArgument
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookGetLabelTb, null, ex);
                }
                finally { Nar(ctrl); }
                // The scope records the label with a prefix, while Outlook receives the plain text
                // in ret.
                scope.SetScopeReturnValue(string.Format(CultureInfo.InvariantCulture, @"toggle-button-text: {0}", ret));
            }
            return ret;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        /// <returns> True = visible, False = invisible. </returns>
        public bool GetVisible(IRibbonControl ctrl)
        {
            // Every control wired to this callback is always visible; visibility does not depend
            // on any setting.
            Nar(ctrl);
            return true;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <param name="ctrl">
        /// Object of the calling control.
        /// Is needed for IRibbonExtensibility, but not used here.
        /// </param>
        /// <returns>Image of toggle-button. </returns>
        public System.Drawing.Bitmap GetImageTb(IRibbonControl ctrl)
        {
            // The same bitmap is returned for every send mode, so only the label and the pressed
            // state show which mode is active.
            System.Drawing.Bitmap imgTb = Resources.sendmode;
            Nar(ctrl);
            return imgTb;
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        /// <returns> True = enabled, False = disabled.</returns>
        public bool GetToggleButtonEnabled(IRibbonControl ctrl)
        {
            // The toggle is enabled only in the two plain modes, SendMessageOnly and
            // CreateVersionOnly; in SendAndCreateVersion,
            // SendAndCreateVersionOnlyWhenMoveAttachmentToDms or any other mode it is disabled.
            var fRet = SendMode == OutlookSendMode.CreateVersionOnly
                || SendMode == OutlookSendMode.SendMessageOnly;
            Nar(ctrl);
            return fRet;
        }

        /// <summary> Needed for IRibbonExtensibility. </summary>
        /// <param name="toggleButton"> Reference to the actual toggle-button.</param>
        /// <returns> True = pressed, False = not pressed. </returns>
        public bool GetToggleButtonPressed(IRibbonControl toggleButton)
        {
            // The button shows as pressed whenever a version is created, in SendAndCreateVersion
            // or CreateVersionOnly; toggling from SendMessageOnly to CreateVersionOnly therefore
            // turns it from released to pressed.
            Nar(toggleButton);
            return SendMode == OutlookSendMode.SendAndCreateVersion
                                    || SendMode == OutlookSendMode.CreateVersionOnly;
        }


        /// <summary> Name of the current office application.</summary>
        private string ApplicationName { get { return GetApplicationNameFromAdapter(ApplicationAdapter); } }


        /// <summary> Send-mode for documents.</summary>
        private OutlookSendMode SendMode
        {
            get
            {
                // The mode is read from the settings only on first use. Example: an empty or null
                // setting leaves NotSet, which becomes SendMessageOnly; "createversiononly" fails
                // the case-sensitive parse and also becomes SendMessageOnly; "CreateVersionOnly"
                // is kept as it is.
                if (!_sendMode.HasValue)
                {
                    var reg = OutlookSendMode.NotSet;
                    var setting = StartUpString(@"SendMode");
                    if (!string.IsNullOrEmpty(setting)
                        && !Enum.TryParse(setting, false, out reg))
                    {
                        // A failed TryParse leaves the enum's default value in reg, so the
                        // fallback is assigned explicitly.
                        reg = OutlookSendMode.SendMessageOnly;
                    }
                    // A setting that parses to NotSet itself ends up as SendMessageOnly too, so
                    // the cached value is never NotSet.
                    if (reg == OutlookSendMode.NotSet) { reg = OutlookSendMode.SendMessageOnly; }
                    // From here on the cached value is used and later changes to the setting are
                    // not read again; the adapter is told the mode at the same moment, if it
                    // supports send modes.
                    _sendMode = reg;
                    (ApplicationAdapter as IOfficeOutlookSendModeSupporter)?.SetCurrentSendMode(_sendMode.Value);
                }
                return _sendMode.Value;
            }
            set
            {
                // Every assignment, even one that repeats the current mode, is forwarded to the
                // adapter when it implements IOfficeOutlookSendModeSupporter; an adapter without
                // that interface is skipped without notice.
                _sendMode = value;
                (ApplicationAdapter as IOfficeOutlookSendModeSupporter)?.SetCurrentSendMode(_sendMode.Value);
            }
        }

        /// <summary> Gets object-adapter matching to the application-type (Word, Excel, ...).</summary>
        /// <remarks> Returned object depends on current (actual) Office application. The application-adapter is loaded via DI. </remarks>
        /// <exception cref="ArgumentNullException">No application-object supplied (null).</exception>
        /// <exception cref="ApplicationNameException">Application-name is empty (string).</exception>
        /// <param name="application">
        /// Root-object of implemented type (here: Outlook).
        /// This object must be passed by OnConnection() of the AddIn-class.
        /// </param>
        /// <returns>The application-adapter or <null> if application is not supported by VSTO. </returns>
        private IOfficeApplicationAdapter GetApplicationAdapter(object application)
        {
            // The null check comes before the recorder scope because the scope text is built from
            // application.GetType().
            if (application == null)
            {
                throw new ArgumentNullException(nameof(application), @"application-object is <null>!");
            }
            IOfficeApplicationAdapter adapter;
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookGetApplicationAdapter,
                application.GetType().Name))
            {
                // Because the application arrives only as object, its Name property is read
                // through late-bound reflection; that string is the key the service provider uses
                // to pick the adapter implementation.
                var appName = (string)application.GetType().InvokeMember(@"Name", BindingFlags.GetProperty, null, application, null);
                scope.RecordInformation(appName);
                adapter = DmsServiceProvider.GetService<IOfficeApplicationAdapter>(appName);
                // The native application object is assigned first and events are subscribed
                // second; OnDisconnection later unsubscribes those events before disposing the
                // adapter.
                adapter.NativeApplication = application;
                adapter.SubscribeOfficeIntegrationEvents();

                // ReSharper disable once ExplicitCallerInfoArgument
                scope.RecordInformation(@"Outlook - application-adapter created and initialized!");
            }
            return adapter;
        }

        /// <summary> Get name of the supplied application (without version).</summary>
        /// <param name="applicationAdapter"> The office-object of the current (running) instance (Word, Excel, ...)</param>
        /// <returns> The application-name (e.g.: Word, Excel, ...).</returns>
        private string GetApplicationNameFromAdapter(IOfficeApplicationAdapter applicationAdapter)
        {
            // A missing adapter or a null name both yield an empty string, so callers such as the
            // scope in CallBackOnLoad never receive null.
            return applicationAdapter?.ApplicationName ?? string.Empty;
        }

        /// <summary> Toggle the send-mode of Outlook (between send and version-create).</summary>
        private void ToggleSendMode()
        {
            // Modes toggle in pairs: SendMessageOnly and CreateVersionOnly swap with each other,
            // and SendAndCreateVersion swaps with SendAndCreateVersionOnlyWhenMoveAttachmentToDms.
            // Each assignment goes through the SendMode setter, so the adapter learns the new mode
            // at once.
            if (SendMode == OutlookSendMode.SendMessageOnly)
            {
                SendMode = OutlookSendMode.CreateVersionOnly;
            }
            else if (SendMode == OutlookSendMode.CreateVersionOnly)
            {
                SendMode = OutlookSendMode.SendMessageOnly;
            }
            else if (SendMode == OutlookSendMode.SendAndCreateVersion)
            {
                SendMode = OutlookSendMode.SendAndCreateVersionOnlyWhenMoveAttachmentToDms;
            }
            else if (SendMode == OutlookSendMode.SendAndCreateVersionOnlyWhenMoveAttachmentToDms)
            {
                SendMode = OutlookSendMode.SendAndCreateVersion;
            }
            else
            {
                // Reached for any mode outside the two pairs; because the getter never caches
                // NotSet, this covers only other enum values.
                SendMode = OutlookSendMode.SendMessageOnly;
            }
        }

        /// <summary> Needed for IRibbonExtensibility.</summary>
        /// <param name="imageName"> Name of the image requested by the ribbon.</param>
        /// <returns> The image as picture or <c>null</c> if the name is unknown. </returns>
        public stdole.IPictureDisp LoadImage(string imageName)
        {
            using (DmsRecorder.RecordScope(Reasons.Diagnostics, AddInModule.OutlookLoadImage, imageName))
            {
                try
                {
                    // Each known name maps to a bitmap resource that is converted into a picture
                    // object for the ribbon; the ".bmp" extension is part of the key, so "query"
                    // without it counts as unknown.
                    switch (imageName)
                    {
                        case "query.bmp":
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.query);
                        case "archive.bmp":
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.archive);
                        case "archivenew.bmp":
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.archivenew);
                        case "archiveadd.bmp":
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.archiveadd);
                        case "config.bmp":
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.config);
                        case "insert.bmp":
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.insert);
                        case "sendmode.bmp":
                            return PictureConverter.TemporaryImageToPictureDisp(Resources.sendmode);
                        default:
                            // An unknown image name is recorded as an error and answered with null
                            // rather than an exception.
                            DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookLoadImage, null,
                                string.Format(CultureInfo.InvariantCulture, @"ERROR : {0} UNKNOWN!", imageName));
                            return null;
                    }
                }
                catch (Exception ex)
                {
                    // Conversion failures that are not system exceptions are recorded and also
                    // return null.
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookLoadImage, null, ex);
                    return null;
                }
            }
        }

        /// <summary> Needed for IRibbonExtensibility: opens documents from the DMS.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        public void Query(IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookQuery))
            {
                try
                {
                    // The adapter is null before OnConnection succeeds and after OnDisconnection.
                    // In that case a MemberAccessException is thrown only to be caught right below
                    // and recorded, so the click has no visible effect. ArchiveNew, AddToDoc and
                    // Insert follow the same pattern.
                    if (ApplicationAdapter != null)
                    {
                        ApplicationAdapter.QueryDocument();
                        scope.RecordInformation(@"Outlook - QueryDocument DONE!");
                    }
                    else { throw new MemberAccessException(@"Outlook - application-adapter is <null>!"); }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookQuery, null, ex);
                }
                finally { Nar(ctrl); }
            }
        }

        /// <summary> Needed for IRibbonExtensibility: archives the active item as a new document.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        public void ArchiveNew(IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookArchiveNew))
            {
                try
                {
                    if (ApplicationAdapter != null)
                    {
                        // Same pattern as Query, with the adapter archiving the active item as a
                        // new document.
                        ApplicationAdapter.ArchiveNewDocument();
                        scope.RecordInformation(@"Outlook - ArchiveNewDocument DONE!");
                    }
                    else { throw new MemberAccessException(@"Outlook - application-adapter is <null>!"); }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookArchiveNew, null, ex);
                }
                finally { Nar(ctrl); }
            }
        }

        /// <summary> Needed for IRibbonExtensibility: archives the items selected in the explorer.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        public void ArchiveFromExpl(IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookArchiveFromExpl))
            {
                try
                {
                    // The cast yields null both when there is no adapter and when the adapter does
                    // not implement IOfficeBulkModeSupport.
                    var bulkModeSupport = ApplicationAdapter as IOfficeBulkModeSupport;
                    scope.RecordInformation(string.Format(CultureInfo.InvariantCulture,
                        @"bulkModeSupport = {0}", bulkModeSupport != null ? @"OK" : @"<null>"));
                    // Without bulk support nothing happens apart from the "<null>" record; no
                    // exception is raised, unlike in AddToDocFromExpl.
                    if (bulkModeSupport != null)
                    {
                        bulkModeSupport.ArchiveSelectedDocuments();
                        scope.RecordInformation(@"Outlook - ArchiveSelectedDocuments DONE!");
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookArchiveFromExpl, null, ex);
                }
                finally { Nar(ctrl); }
            }
        }

        /// <summary> Needed for IRibbonExtensibility: adds the active item to an existing document.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        public void AddToDoc(IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookAddToDoc))
            {
                try
                {
                    if (ApplicationAdapter != null)
                    {
                        // Same null-adapter pattern as Query, with the adapter adding the active
                        // item to an existing document.
                        ApplicationAdapter.AddToDocument();
                        scope.RecordInformation(@"Outlook - AddToDocument DONE!");
                    }
                    else { throw new MemberAccessException(@"Outlook - application-adapter is <null>!"); }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookAddToDoc, null, ex);
                }
                finally { Nar(ctrl); }
            }
        }

        /// <summary> Needed for IRibbonExtensibility: adds the items selected in the explorer to an existing document.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        public void AddToDocFromExpl(IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookAddToDocFromExpl))
            {
                try
                {
                    var bulkModeSupport = ApplicationAdapter as IOfficeBulkModeSupport;
                    scope.RecordInformation(string.Format(CultureInfo.InvariantCulture,
                        @"bulkModeSupport = {0}", bulkModeSupport != null ? @"OK" : @"<null>"));
                    // Here a missing bulk support throws MemberAccessException, which the catch
                    // below records as an error.
                    if (bulkModeSupport != null)
                    {
                        bulkModeSupport.AddSelectedDocumentsToDocument();
                        scope.RecordInformation(@"Outlook - AddSelectedDocumentsToDocument DONE!");
                    }
                    else { throw new MemberAccessException(@"Outlook - NO bulk-mode support (<null>)!"); }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookAddToDocFromExpl, null, ex);
                }
                finally { Nar(ctrl); }
            }
        }

        /// <summary> Needed for IRibbonExtensibility: inserts a link to a document.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        public void Insert(IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookInsert))
            {
                try
                {
                    if (ApplicationAdapter != null)
                    {
                        // Same null-adapter pattern as Query, with the adapter inserting a link to
                        // a document.
                        ApplicationAdapter.InsertLink();
                        scope.RecordInformation(@"Outlook - Insert DONE!");
                    }
                    else { throw new MemberAccessException(@"Outlook - application-adapter is <null>!"); }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookInsert, null, ex);
                }
                finally { Nar(ctrl); }
            }
        }

        /// <summary> Needed for IRibbonExtensibility: called when the send-mode toggle-button is clicked.</summary>
        /// <param name="ctrl"> Object of the calling control.</param>
        /// <param name="pressed"> State of the toggle-button.</param>
        public void OnActionTb(IRibbonControl ctrl, bool pressed)
        {
            // The pressed state Office reports is only recorded; the new mode comes from
            // ToggleSendMode, not from that argument.
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OutlookOnActionTb,
                string.Format(CultureInfo.InvariantCulture, @"pressed = {0}", pressed)))
            {
                try
                {
                    // The mode is toggled first, so the calls below see the new mode.
                    ToggleSendMode();
                    // The results of these three calls are discarded; GetLabelTb still reads the
                    // label for the new mode.
                    GetLabelTb(ctrl);
                    GetImageTb(ctrl);
                    GetVisible(ctrl);
                    // Invalidating the toggle makes Office call that control's callbacks again, so
                    // its label and pressed and enabled state follow the new mode; without a
                    // stored ribbon only a warning is recorded.
                    if (_theRibbon != null)
                    {
                        _theRibbon.InvalidateControl("cmdShowSendMode");
                    }
                    else { scope.RecordInformation(@"WARNING: the ribbon is <null>!"); }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OutlookOnActionTb, null, ex);
                }
                finally { Nar(ctrl); }
            }
        }
    }
}
