/*
 * Wraps one open spreadsheet workbook, held in ExcelDocument, behind the add-in's document-adapter
 * interface and reaches its application through that workbook. Save, SaveAs and Close run the
 * native call inside a recorder scope, rethrow system exceptions unrecorded, and record every
 * other failure before rethrowing it. Close also starts a delayed check that may quit the
 * application. Property reads go first through a lazily built table of well-known names and fall
 * back to the workbook's custom properties. Field reads resolve semicolon-separated named ranges.
 * Hyperlink methods wrap native hyperlinks in DocumentLinkAdapter objects so that edited links can
 * later be written back, and the COM objects fetched along the way are passed to Nar in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Excel = Microsoft.Office.Interop.Excel;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Every member works on the single workbook held in ExcelDocument; the members that check for
    /// it throw MemberAccessException once Close or Dispose has cleared it.
    /// </summary>
    [DmsService(typeof(IOfficeDocumentAdapter), Argument = "Microsoft Excel")]
    public class ExcelDocumentAdapter : DocumentAdapterBase
    {
        /// <summary>
        /// Backing field for PropertyStrategies; it stays null until the first well-known property
        /// lookup builds the table.
        /// </summary>
        private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> _propertyStrategies;

        /// <summary>
        /// Raised at most once, from Dispose with disposing true, because the IsDisposed guard
        /// turns any later Dispose into a no-op.
        /// </summary>
        public override event EventHandler Disposed;

        /// <summary>
        /// Assigned from outside and cleared by Dispose; used to forward ToggleEvents, to pick a
        /// save format from a file extension, and to supply the native application to
        /// ProvideNativeDocumentMetadata.
        /// </summary>
        public override IOfficeApplicationAdapter ApplicationAdapter { get; set; }

        /// <summary>
        /// Untyped view of the workbook. The setter uses as, so assigning null or anything that is
        /// not a Workbook leaves ExcelDocument null, and the guarded methods then throw.
        /// </summary>
        public override object NativeDocument
        {
            get { return ExcelDocument; }
            set { ExcelDocument = value as Excel.Workbook; }
        }

        /// <summary>
        /// Returns Workbook.Path, the folder that holds the workbook without its file name; it is
        /// empty for a workbook never saved to disk and null when no workbook is attached. SaveAs
        /// relies on that empty value.
        /// </summary>
        public override string FullPath
        {
            get
            {
                string path = null;
                if (ExcelDocument != null)
                {
                    path = ExcelDocument.Path;
                }

                return path;
            }
        }

        /// <summary>
        /// File name as Excel reports it, while FullFileName below adds the folder; both return
        /// null when no workbook is attached.
        /// </summary>
        public override string Name
        {
            get
            {
                string name = null;
                if (ExcelDocument != null)
                {
                    name = ExcelDocument.Name;
                }

                return name;
            }
        }

        public override string FullFileName
        {
            get
            {
                string fullFileName = null;
                if (ExcelDocument != null)
                {
                    fullFileName = ExcelDocument.FullName;
                }

                return fullFileName;
            }
        }

        /// <summary>
        /// Inverse of Saved: true means unsaved changes. Assigning false sets Saved to true, so
        /// Excel treats the workbook as unchanged and does not prompt when it closes, although
        /// nothing is written to disk. The getter returns false when no workbook is attached.
        /// </summary>
        public override bool Modified
        {
            get
            {
                bool modified = false;
                if (ExcelDocument != null)
                {
                    modified = !ExcelDocument.Saved;
                }

                return modified;
            }

            set { ExcelDocument.Saved = !value; }
        }

        public override bool ReadOnly
        {
            get { return ExcelDocument.ReadOnly; }
        }

        /// <summary>
        /// Reports whether the workbook carries a VBA project; SaveAs does not read this itself and
        /// only chooses the macro-enabled format when its caller passes beAwareOfMacros.
        /// </summary>
        public override bool HasMacros
        {
            get { return ExcelDocument.HasVBProject; }
        }

        /// <summary>
        /// Gives the base class the same custom-property collection that the helper methods below
        /// read and copy.
        /// </summary>
        protected override Microsoft.Office.Core.DocumentProperties DocumentProperties
        {
            get { return ExcelDocument.CustomDocumentProperties; }
        }

        #region CTor / Dispose

        /// <summary>
        /// The single native workbook this adapter operates on; it is set through NativeDocument
        /// and cleared by Close and by Dispose.
        /// </summary>
        private Excel.Workbook ExcelDocument { get; set; }

        private bool IsDisposed { get; set; }

        /// <summary>
        /// Maps an upper-cased property name to a pair in which Item1 is the argument handed to the
        /// getter in Item2. Entries whose Item1 is empty use lambdas that ignore it and read the
        /// workbook or application directly. The other entries name a built-in document property.
        /// Several keys share one built-in property and differ only in the getter. Example: "Last
        /// Save Date" resolves to ("Last save time", GetDatePartOfDateTimeProperty), so the
        /// built-in "Last save time" value is read and then passed through the date getter.
        /// </summary>
        private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> PropertyStrategies
        {
            get
            {
                // Built once, on first use, and reused afterwards. The lambdas read ExcelDocument
                // when they are called rather than when they are built, so the table still follows
                // the current workbook if NativeDocument is reassigned.
                if (_propertyStrategies == null)
                {
                    // Keys are upper-cased with CurrentCulture, the same conversion
                    // GetWellKnownDocumentPropertyValue applies to the requested name, so
                    // "author", "Author" and "AUTHOR" all land on one entry. If the two
                    // conversions differed, every lookup would miss.
                    _propertyStrategies = new Dictionary<string, Tuple<string, Func<string, string>>>
                    {
                        {"Author".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Author", GetBuiltInDocumentProperty)},
                        {"Category".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Category", GetBuiltInDocumentProperty)},
                        {"Caption".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, arg => ExcelDocument.Application.Caption)},
                        {"Company".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Company", GetBuiltInDocumentProperty)},
                        {"Creation Date".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Creation date", GetDatePartOfDateTimeProperty)},
                        {"Creation Time".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Creation date", GetTimePartOfDateTimeProperty)},
                        {"Creation DateTime".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Creation date", GetDateTimePartOfDateTimeProperty)},
                        {"Comments".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Comments", GetBuiltInDocumentProperty)},
                        {"Fullname".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, arg => ExcelDocument.FullName)},
                        {"Fulltext".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, GetFulltextDocumentProperty)},
                        {"Keywords".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Keywords", GetBuiltInDocumentProperty)},
                        {"Last Save DateTime".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Last save time", GetDateTimePartOfDateTimeProperty)},
                        {"Last Save Date".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Last save time", GetDatePartOfDateTimeProperty)},
                        {"Last Save Time".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Last save time", GetTimePartOfDateTimeProperty)},
                        {"Name".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, arg => ExcelDocument.Name)},
                        {"Path".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, arg => ExcelDocument.Path)},
                        {"SheetName".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, arg => ExcelDocument.ActiveSheet.Name)},
                        {"Revision Number".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Revision number", GetBuiltInDocumentProperty)},
                        {"Subject".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Subject", GetBuiltInDocumentProperty)},
                        {"Title".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Title", GetBuiltInDocumentProperty)},
                        {"Version".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, arg => ExcelDocument.Application.Version)}
                    };
                }

                return _propertyStrategies;
            }
        }

        /// <summary>
        /// Runs the private clean-up with disposing true, so the Disposed event is raised, and then
        /// calls GC.SuppressFinalize.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops references: the workbook is neither saved nor closed here, so a caller who
        /// wants either must call Save or Close first. The IsDisposed check makes a repeated call
        /// do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                //
                // manage stuff...
                NativeDocument = null;
                // Both references are cleared before Disposed is raised, so handlers see an
                // adapter that no longer holds a workbook or an application adapter.
                ApplicationAdapter = null;

                //
                // raise...
                if (disposing)
                    Disposed?.Invoke(this, EventArgs.Empty);

                IsDisposed = true;
            }
        }

        #endregion

        #region Implementation of IApplicationDocumentAdapter

        /// <summary>
        /// An empty string is rejected with ArgumentNullException, just like null. Every failure is
        /// rethrown to the caller. Non-system failures are first recorded under ExcelSaveAs
        /// together with the exception, while system exceptions pass through unrecorded.
        /// </summary>
        public override void SaveAs(string saveFullName, bool beAwareOfMacros = false)
        {
            if (string.IsNullOrEmpty(saveFullName))
            {
                throw new ArgumentNullException("saveFullName", "NO save-fullname");
            }

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelSaveAs, saveFullName, null, this))
            {
                try
                {
                    //
                    // check for file already exists...
                    GuardFileDoesAlreadyExist(saveFullName, true);

                    //
                    // DO IT...
                    //
                    // special-cases: excel-document is the only document-type
                    // (not document explorer) that needs a differentiated 
                    // handling for logical or file-system documents
                    if (string.IsNullOrEmpty(FullPath))
                    {
                        scope.RecordInformation("Logical document!");
                        // The guard from NativeSaveAsGuardian lives exactly as long as the native
                        // save and is disposed when the using block ends, even if the save throws.
                        using (NativeSaveAsGuard guard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
                        {
                            // GuardSaveAsAction receives NativeSaveAs with arguments matching its
                            // parameters in order; the final true lines up with its local flag.
                            GuardSaveAsAction(NativeSaveAs, saveFullName, beAwareOfMacros, true);
                        }
                    }
                    else
                    {
                        scope.RecordInformation("NO logical document!");
                        using (NativeSaveAsGuard guard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
                        {
                            GuardSaveAsAction(NativeSaveAs, saveFullName, beAwareOfMacros, true);
                        }

                        scope.RecordInformation("SaveAs DONE");
                    }
                }
                catch (Exception ex)
                {
                    // The bare throw after recording keeps the original stack trace, so callers
                    // see the native failure rather than a wrapper.
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelSaveAs, null, ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// Throws MemberAccessException when no workbook is attached, for example after Close.
        /// Unlike SaveAs, the error recorded on failure carries only the operation code and not the
        /// exception.
        /// </summary>
        public override void Save()
        {
            if (ExcelDocument == null)
            {
                throw new MemberAccessException("NO native Excel-workbook!");
            }

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelSave, ExcelDocument.FullName, null, this))
            {
                try
                {
                    //
                    // check for file already exists...
                    GuardFileDoesAlreadyExist(ExcelDocument.FullName, false);

                    //
                    // DO IT...
                    GuardSaveAction(NativeSave);

                    // Records Saved after the call; true means Excel now considers the workbook
                    // unchanged.
                    scope.RecordInformation(string.Format("SAVE done -> {0}", ExcelDocument.Saved));
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelSave, null, ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// Closes the workbook with its changes saved, detaches it from the adapter and then starts
        /// the optional application quit. Afterwards the adapter holds no workbook until
        /// NativeDocument is assigned again.
        /// </summary>
        public override void Close()
        {
            if (ExcelDocument == null)
            {
                throw new MemberAccessException("NO native Excel-workbook!");
            }

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelClose, ExcelDocument.Name, null, this))
            {
                try
                {
                    // The application is captured first because it can no longer be reached
                    // through ExcelDocument once the workbook is closed and cleared, yet
                    // TryToQuitApplication needs it.
                    Excel.Application application = ExcelDocument.Application;

                    // SaveChanges is true, so pending changes are written before the workbook
                    // closes; FileName and RouteWorkbook are left as Missing.
                    ExcelDocument.Close(true, Type.Missing, Type.Missing);
                    Nar(ExcelDocument);
                    // Clearing the field makes later calls to Save, Close and ToggleEvents throw
                    // MemberAccessException and makes the name-based properties return null.
                    ExcelDocument = null;

                    // try to quit application
                    TryToQuitApplication(application);
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelClose, null, ex);

                    throw;
                }
            }
        }

        public override string GetDocumentSaveExtension()
        {
            // no specific macro-ext. required...
            return null;
        }

        /// <summary>
        /// Requires a workbook to be attached even though the switch itself is carried out entirely
        /// by the application adapter.
        /// </summary>
        public override void ToggleEvents(bool enableEvents)
        {
            if (ExcelDocument == null)
            {
                throw new MemberAccessException("NO native Excel-workbook!");
            }

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelToggleEvents, enableEvents.ToString(), null, this))
            {
                ApplicationAdapter.ToggleEvents(enableEvents);

                scope.RecordInformation("forward to application-adapter!");
            }
        }

        #endregion

        #region Implementation of IOfficeDocumentPropertyProvider

        /// <summary>
        /// Well-known names take precedence. A name found in the strategy table never reaches the
        /// custom properties, even when a custom property has the same name or the getter returned
        /// null or an empty string. Only unmatched names fall through. Example: "Title" reads the
        /// built-in Title, while a name missing from the table is looked up among the custom
        /// properties. When neither lookup succeeds, the method returns null with propertyProcessed
        /// false.
        /// </summary>
        public override string GetProperty(string propertyName, out bool propertyProcessed)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO valid property-name given!");
            }

            string result;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                OpCodes.DocumentAdaptersModule.ExcelGetProperty, propertyName, null, this))
            {
                result = GetWellKnownDocumentPropertyValue(propertyName, out propertyProcessed);
                scope.RecordInformation(string.Format("well-known processed = {0}", propertyProcessed));

                if (!propertyProcessed)
                {
                    //
                    // try the custom document properties...
                    result = GetDocumentPropertyValueFromCustomDocumentProperties(propertyName, out propertyProcessed);
                    scope.RecordInformation(string.Format("customDocumentProperties-col processed = {0}", propertyProcessed));
                }

                scope.SetScopeReturnValue(
                    string.Format("property processed = {0} | value = {1}", propertyProcessed, result));
            }

            return result;
        }

        /// <summary>
        /// Resolves one or more named ranges and concatenates their displayed texts into one
        /// string.
        /// </summary>
        public override string GetField(string fieldName, out bool fieldProcessed)
        {
            string result = null;

            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName", "NO field-name given!");
            }

            fieldProcessed = false;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                OpCodes.DocumentAdaptersModule.ExcelGetField, string.Format("field-name = {0}", fieldName), null, this))
            {
                Excel.Names names = null;

                try
                {
                    // Example: "Total; Tax " becomes ["Total", "Tax"], with the spaces around each
                    // name trimmed. No separator is inserted between the values, so "Total"
                    // showing 100 and "Tax" showing 19 produce "10019".
                    IReadOnlyCollection<string> fieldNames = fieldName
                        .Split(';')
                        .Select(part => part.Trim()).ToArray();

                    scope.RecordInformation(string.Format("NUMBER of field-names = {0}", fieldNames.Count));

                    // The Names collection is fetched once and reused for every requested name.
                    names = ExcelDocument.Names;
                    scope.RecordInformation(string.Format("names = {0}", names != null ? "OK" : "<nul>"));

                    //
                    // concat retrieved field values...
                    StringBuilder strBld = new StringBuilder();

                    foreach (string name in fieldNames)
                    {
                        scope.RecordInformation(string.Format("PROCESSING field '{0}'", name));

                        try
                        {
                            //
                            // try to get named range...
                            Excel.Name excelName = names != null ? names.Item(name, Type.Missing, Type.Missing) : null;
                            scope.RecordInformation(string.Format("concrete name = {0}", excelName != null ? "OK" : "<null>"));

                            // A name that does not refer to a cell range also fails here and ends
                            // in the same per-name catch.
                            Excel.Range range = excelName != null ? excelName.RefersToRange : null;
                            scope.RecordInformation(string.Format("namedRange = {0}", range != null ? "OK" : "<null>"));

                            //
                            // get the value of the range...
                            // note: the result-string of type 'strBld' is of 
                            // type COM -> addition doesn't work -> therefore .Append() is used!
                            strBld.Append(range != null ? range.Text : null);

                            Nar(range);
                            Nar(excelName);

                            // Set as soon as any one name completes without throwing, even if
                            // names or the range was null and nothing was appended. A single
                            // resolvable name among several therefore marks the whole call as
                            // processed.
                            fieldProcessed = true;

                            scope.RecordInformation(string.Format("field '{0}' SUCCESSFULLY PROCESSED!", name));
                        }
                        catch (Exception ex)
                        {
                            // Only system exceptions leave the loop; any other failure is recorded
                            // for that name and the loop moves on.
                            if (DmsExceptionHelper.IsSystemException(ex))
                                throw;

                            // NO named range...
                            scope.RecordInformation(string.Format("NO range for field '{0}'", name));

                            // we simply go on...
                        }
                    }

                    // When no name succeeded, the result stays null rather than empty, and
                    // fieldProcessed tells the caller that nothing was found.
                    if (fieldProcessed)
                    {
                        result = strBld.ToString();
                    }
                }
                finally
                {
                    // The Names collection is handed to Nar once, after all the names, even when
                    // an exception escapes the loop.
                    Nar(names);
                }

                scope.SetScopeReturnValue(
                    string.Format("field-value RETRIEVED = {0} | processed = {1}", result, fieldProcessed));
            }

            return result;
        }

        #endregion

        #region Implementation of IOfficeDocumentLinkProvider

        /// <summary>
        /// Inserts a hyperlink at the active cell of the active sheet and then moves the cursor on.
        /// Non-system failures are recorded and swallowed, so the caller receives no exception and
        /// no indication when the link was not created. tooTipText becomes the link's ScreenTip and
        /// may be null.
        /// </summary>
        public override void CreateDocumentLink(string displayName, string address, string tooTipText)
        {
            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName", "NO display-name given!");
            }

            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentNullException("address", "NO address given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                OpCodes.DocumentAdaptersModule.ExcelCreateDocumentLink, string.Format("{0} | {1}", displayName, address), null, this))
            {
                Excel.Application application = null;
                Excel.Range initialCell = null;
                // Typed dynamic because ActiveSheet returns an untyped COM object; members such as
                // Hyperlinks and Cells are bound at run time.
                dynamic activeSheet = null;
                Excel.Hyperlinks hyperlinks = null;
                object hyperlink = null;
                dynamic selection = null;
                Excel.Range nextCell = null;
                
                try
                {
                    //
                    // get further excel-objects...
                    application = ExcelDocument.Application;

                    // The anchor is the application's active cell, taken from the Excel
                    // application rather than from this workbook.
                    initialCell = application.ActiveCell;
                    activeSheet = ExcelDocument.ActiveSheet;
                    hyperlinks = activeSheet.Hyperlinks;
                    scope.RecordInformation("initial native objects OK");

                    //
                    // do the work...
                    hyperlink = hyperlinks.Add(initialCell, address, string.Empty, tooTipText, displayName);
                    scope.RecordInformation(string.Format("hyperlink {0} ADDED!", displayName));

                    //
                    // move the cursor to the next cell...
                    selection = application.Selection;

                    // FindNext continues the last Find from just after initialCell. When it
                    // returns null, GetNextCellToSelect chooses the next cell from the shape of
                    // the selection instead.
                    nextCell = selection.FindNext(initialCell);
                    scope.RecordInformation(string.Format("nextCell = {0}", nextCell != null ? "OK" : "<null>"));

                    if (nextCell == null)
                    {
                        scope.RecordInformation("nextCell is <null> -> searching...");

                        nextCell = GetNextCellToSelect(selection, activeSheet, initialCell);
                    }

                    // When no next cell could be determined, the cursor stays where it was.
                    nextCell?.Activate();

                    scope.RecordInformation(string.Format("nextCell ACTIVATED [ {0}, {1} ]", nextCell?.Row, nextCell?.Column));
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelCreateDocumentLink, exception: ex);
                }
                finally
                {
                    // Every variable is handed to Nar in reverse order of acquisition, including
                    // those still null because an earlier step failed.
                    Nar(nextCell);
                    Nar(selection);
                    Nar(hyperlink);
                    Nar(hyperlinks);
                    Nar(activeSheet);
                    Nar(initialCell);
                    Nar(application);

                    scope.RecordInformation("COM-proxies RELEASED!");
                }
            }
        }

        /// <summary>
        /// Walks every worksheet in the workbook, not only the active one, and wraps each native
        /// hyperlink in a DocumentLinkAdapter. Each adapter keeps the native object, which is what
        /// DoUpdateOfModifiedLink later writes to.
        /// </summary>
        public override IReadOnlyCollection<IOfficeDocumentLinkAdapter> GetDocumentLinks(Func<IOfficeDocumentLinkAdapter, bool> predicate)
        {
            IList<IOfficeDocumentLinkAdapter> docLinks = null;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                OpCodes.DocumentAdaptersModule.ExcelGetDocumentLinks, string.Format("predicate = {0}", predicate != null ? "OK" : "<null>"), null, this))
            {
                Excel.Hyperlinks hyperlinks = null;

                try
                {
                    // retrieving hyper-links from each worksheet...
                    foreach (Excel.Worksheet worksheet in ExcelDocument.Worksheets)
                    {
                        hyperlinks = worksheet?.Hyperlinks;

                        if (hyperlinks != null && hyperlinks.Count > 0)
                        {
                            foreach (Excel.Hyperlink hyperlink in hyperlinks)
                            {
                                DocumentLinkAdapter dmsHyperlink = new DocumentLinkAdapter(hyperlink)
                                                                  {
                                                                      DisplayName = hyperlink.TextToDisplay,
                                                                      Address = hyperlink.Address,
                                                                      ToolTipText = hyperlink.ScreenTip,
                                                                      WorkSheetName = worksheet.Name
                                                                  };

                                // A link is kept only when a predicate is supplied and returns
                                // true; every other adapter is disposed at once, so a null
                                // predicate yields no links at all.
                                if (predicate != null && predicate(dmsHyperlink))
                                {
                                    (docLinks ?? (docLinks = new List<IOfficeDocumentLinkAdapter>())).Add(dmsHyperlink);
                                }
                                else
                                {
                                    dmsHyperlink.Dispose();
                                }
                            }
                        }
                        else
                        {
                            scope.RecordInformation("NO hyperlinks in active sheet!");
                        }

                        Nar(hyperlinks);
                        hyperlinks = null;
                        Nar(worksheet);
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    // A non-system failure is recorded and swallowed; links collected before it
                    // are still returned.
                    DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelGetDocumentLinks, exception: ex);
                }
                finally
                {
                    Nar(hyperlinks);
                }
            }

            // Returns null, not an empty collection, when no link was kept. Otherwise the as cast
            // succeeds because List<T> implements IReadOnlyCollection<T>.
            return docLinks as IReadOnlyCollection<IOfficeDocumentLinkAdapter>;
        }

        #endregion

        /// <summary>
        /// A null dictionary ends the call without any recording; otherwise every custom property
        /// of the workbook is added under its own name.
        /// </summary>
        protected override void DeliverDocumentMetadata(IDictionary<string, string> documentMetadata)
        {
            if (documentMetadata == null)
                return;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.DocumentAdaptersModule.ExcelDeliverDocumentMetadata, null, null, this))
            {
                CopyExcelCustomDocumentPropertiesToDocumentMetadataDictionary(documentMetadata, scope);
            }
        }

        /// <summary>
        /// Writes an edited link's address, display text and tip back into the worksheet.
        /// </summary>
        protected override void DoUpdateOfModifiedLink(IOfficeDocumentLinkAdapter documentLink)
        {
            if (documentLink == null)
            {
                throw new ArgumentNullException("documentLink", "NO document-link given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                OpCodes.DocumentAdaptersModule.ExcelDoUpdateOfModifiedLink, documentLink.DisplayName, null, this))
            {
                // Only adapters created by GetDocumentLinks carry a native hyperlink. Any other
                // implementation yields null here and is skipped without an error, leaving only a
                // recorded note.
                DocumentLinkAdapter hyperlink = documentLink as DocumentLinkAdapter;

                Excel.Hyperlink excelHyperlink = hyperlink?.NativeHyperLink as Excel.Hyperlink;
                scope.RecordInformation(string.Format("native hyper-link = {0}", excelHyperlink != null ? "OK" : "<null>"));

                if (excelHyperlink != null)
                {
                    // Each assignment takes effect in the sheet immediately, so if a later one
                    // fails, the earlier ones stay applied.
                    excelHyperlink.Address = documentLink.Address;
                    excelHyperlink.TextToDisplay = documentLink.DisplayName;
                    excelHyperlink.ScreenTip = documentLink.ToolTipText;

                    scope.RecordInformation("hyper-link properties UPDATED!");
                }
            }
        }

        #region Helpers

        /// <summary>
        /// Looks the name up in PropertyStrategies and, on a match, calls the stored getter with
        /// the stored argument.
        /// </summary>
        private string GetWellKnownDocumentPropertyValue(string propertyName, out bool propertyProcessed)
        {
            string result = null;

            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO valid property-name given!");
            }

            propertyProcessed = false;

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelGetWellKnownDocumentPropertyValue, propertyName, null, this))
            {
                // Upper-casing with CurrentCulture, exactly as the table keys were built, makes
                // the match case-insensitive: "last save date" hits the "LAST SAVE DATE" entry.
                string lookupName = propertyName.ToUpper(CultureInfo.CurrentCulture);

                if (PropertyStrategies.ContainsKey(lookupName))
                {
                    // well-known property recognized -> try to get its value...
                    string argument = PropertyStrategies[lookupName].Item1;
                    Func<string, string> getter = PropertyStrategies[lookupName].Item2;

                    if (getter != null)
                    {
                        result = getter(argument);
                        // Set whatever the getter returned, so an empty built-in value still
                        // counts as processed and stops the fall-back in GetProperty.
                        propertyProcessed = true;
                    }
                }
                else
                {
                    scope.RecordInformation(string.Format("NO well-known-prop-strategy for '{0}'", lookupName));
                }

                scope.SetScopeReturnValue(
                    string.Format("property processed = {0} | value = {1}", propertyProcessed, result));
            }

            return result;
        }

        /// <summary>
        /// Looks the property up by exactly the name given, not upper-cased, among the workbook's
        /// custom properties, after making sure the native metadata has been provided.
        /// </summary>
        private string GetDocumentPropertyValueFromCustomDocumentProperties(string propertyName, out bool propertyProcessed)
        {
            string result = null;

            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO propertyName given!");
            }

            propertyProcessed = false;

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelGetDocumentPropertyValueFromCustomDocumentProperties, propertyName,
                    null, this))
            {
                // maybe our metadata-dictionary isn't accessible from within the document...
                // so we provide it now from saperion DMS...
                if (!NativeDocumentMetadataProvided)
                {
                    // If providing the metadata fails, the lookup still goes on; the failure is
                    // only recorded below.
                    ProvideNativeDocumentMetadata(ApplicationAdapter.NativeApplication, 1);
                }

                if (!NativeDocumentMetadataProvided)
                {
                    scope.RecordInformation("ERROR: providing the native metadata from BSO!");
                }

                Microsoft.Office.Core.DocumentProperties customDocumentProperties = null;
                Microsoft.Office.Core.DocumentProperty customDocumentProperty = null;

                try
                {
                    customDocumentProperties = ExcelDocument.CustomDocumentProperties;

                    // An empty collection leaves the property unprocessed without touching the
                    // indexer.
                    if (customDocumentProperties.Count > 0)
                    {
                        // Indexing by a name that does not exist throws. The
                        // COMException/ArgumentException filter below catches it and leaves result
                        // null and propertyProcessed false, which GetProperty passes on as "not
                        // found".
                        customDocumentProperty = customDocumentProperties[propertyName];

                        // success
                        result = customDocumentProperty?.Value?.ToString();
                        scope.RecordInformation(string.Format("custDocProp {0} FOUND", customDocumentProperty?.Name));

                        propertyProcessed = true;
                    }
                    else
                    {
                        scope.RecordInformation("NO custDocProp in document.");
                    }
                }
                catch (Exception ex) when (ex is COMException || ex is ArgumentException)
                {
                    // COMExceptions and ArgumentExceptions (!!!) need special treatment -> we must go on due to fallback-possibilities...
                }
                catch (Exception ex)
                {
                    // Any exception outside the filtered types and outside the system exceptions
                    // is recorded and swallowed, leaving the property unprocessed.
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelGetDocumentPropertyValueFromCustomDocumentProperties, exception: ex);
                }
                finally
                {
                    Nar(customDocumentProperty);
                    Nar(customDocumentProperties);
                }

                scope.SetScopeReturnValue(
                    string.Format("property processed = '{0}' | value = {1}", propertyProcessed, result));
            }

            return result;
        }

        /// <summary>
        /// Copies every custom property of the workbook into the caller's dictionary, with the
        /// property name as key and its value as text.
        /// </summary>
        private void CopyExcelCustomDocumentPropertiesToDocumentMetadataDictionary(IDictionary<string, string> documentMetadata, IRecorderScope scope)
        {
            Microsoft.Office.Core.DocumentProperties documentProperties = null;

            try
            {
                documentProperties = ExcelDocument.CustomDocumentProperties;
                scope.RecordInformation(string.Format("delivering {0} doc-metadata", documentProperties.Count));

                if (documentProperties.Count > 0)
                {
                    foreach (Microsoft.Office.Core.DocumentProperty customProperty in documentProperties)
                    {
                        try
                        {
                            // Add throws when a key is already present, for example a name the
                            // caller had put in beforehand. The outer catch records the failure
                            // and ends the copy, and the entries added so far stay in place.
                            documentMetadata.Add(customProperty.Name, Convert.ToString((object)customProperty.Value, CultureInfo.CurrentCulture));
                            scope.RecordInformation(string.Format("ADDED: {0} | {1}", customProperty.Name, customProperty.Value));
                        }
                        finally
                        {
                            // This inner finally hands each property to Nar even when Add throws.
                            Nar(customProperty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                    throw;

                DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelDeliverDocumentMetadata, exception: ex);
            }
            finally
            {
                Nar(documentProperties);
            }
        }

        /// <summary>
        /// Picks the cell that should become active after a link was inserted when FindNext gave
        /// nothing: the cell below for a vertical selection, otherwise the next cell of the active
        /// cell.
        /// </summary>
        private Excel.Range GetNextCellToSelect(dynamic selection, dynamic activeSheet, Excel.Range activeCell)
        {
            Excel.Range nextCell = null;

            if (selection == null)
            {
                throw new ArgumentNullException("selection", "NO (range-) selection given!");
            }

            if (activeSheet == null)
            {
                throw new ArgumentNullException("activeSheet", "NO active-sheet given!");
            }

            if (activeCell == null)
            {
                throw new ArgumentNullException("activeCell", "NO active-cell given!");
            }

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelGetNextCellToSelect, null, null, this))
            {
                Excel.Range leftMostCell = null;
                Excel.Range rightMostCell = null;

                try
                {
                    bool vertical = false;

                    // A single-cell selection skips the check and is treated as not vertical.
                    if (selection.Count > 1)
                    {
                        // vertical is only possible, if left-most AND right-most
                        // cell occupy the same column...
                        leftMostCell = selection[1];
                        rightMostCell = selection[2];

                        vertical = (leftMostCell?.Column == rightMostCell?.Column);
                        scope.RecordInformation(string.Format("vertical = {0}", vertical));
                    }

                    if (vertical)
                    {
                        // => select next cell BELOW the current one...
                        int row = activeCell.Row;
                        int column = activeCell.Column;

                        // Example: with B3 active in the vertical case, Cells[4, 2] yields B4, the
                        // cell directly below.
                        nextCell = activeSheet.Cells[row + 1, column];
                        scope.RecordInformation(string.Format("next VERTICAL cell: {0}", nextCell != null ? "OK" : "<null>"));
                    }
                    else
                    {
                        // => select next cell in selected range...
                        nextCell = activeCell.Next;
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    // The failure is recorded and swallowed, and null is returned, so
                    // CreateDocumentLink leaves the cursor where it is.
                    DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelGetNextCellToSelect, exception: ex);
                }
                finally
                {
                    Nar(leftMostCell);
                    Nar(rightMostCell);
                }

                scope.SetScopeReturnValue(string.Format("nextCell = {0}", nextCell != null ? "FOUND" : "<null>"));
            }

            return nextCell;
        }

        /// <summary>
        /// Optionally quits the application once no workbook remains open. It is async void and is
        /// started by Close without being awaited, so it runs after Close has already returned.
        /// </summary>
        private async void TryToQuitApplication(Excel.Application application)
        {
            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelTryToQuitApplication,
                    string.Format("close with LAST doc = {0}", SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument),
                    null, this))
            {
                // When the setting is off, nothing happens beyond the recorded scope, and the
                // application keeps running.
                if (SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument)
                {
                    scope.RecordInformation(string.Format("WAITING {0} ms ...", SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay));
                    // Waits ApplicationQuitDelay milliseconds before counting, so a workbook
                    // opened during that wait keeps the application alive.
                    await Task.Delay(SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay);

                    Excel.Workbooks workbooks = null;

                    try
                    {
                        workbooks = application.Workbooks;

                        // Quits only when no workbook is left, so closing one of several open
                        // workbooks never ends the application.
                        if (workbooks.Count == 0)
                        {
                            scope.RecordInformation("NO MORE workbooks! -> now quitting...");
                            application.Quit();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (DmsExceptionHelper.IsSystemException(ex))
                            throw;

                        DmsRecorder.RecordError(Reasons.Informational, OpCodes.DocumentAdaptersModule.ExcelTryToQuitApplication, exception: ex);
                    }
                    finally
                    {
                        Nar(workbooks);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the workbook's Save late-bound through InvokeMember rather than through the
        /// interop interface, passing CurrentCulture as the culture for the COM call.
        /// </summary>
        private void NativeSave()
        {
            ExcelDocument.GetType().InvokeMember("Save",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.InvokeMethod, null, ExcelDocument, null, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Chooses the file format for SaveAs. Macro awareness always forces the macro-enabled Open
        /// XML format. Without it, a setting decides between leaving the format to Excel and
        /// deriving it from the target extension. local is handed to SaveAs as its final Local
        /// argument.
        /// </summary>
        private void NativeSaveAs(string saveAsFullFileName, bool beAwareOfMacros, bool local)
        {
            if (beAwareOfMacros)
            {
                // xlNoChange keeps the workbook's current access mode; the remaining optional
                // arguments stay Missing.
                ExcelDocument.SaveAs(saveAsFullFileName, Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, local);
            }
            else
            {
                if (!SettingsService.OiSettings.UseCaseParameter.UseSaveAsWithFileFormat)
                {
                    // A FileFormat of Missing lets Excel decide the format.
                    ExcelDocument.SaveAs(saveAsFullFileName, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        local);
                }
                else
                {
                    //
                    // determine the excel-save-file-format implicitly from doc-ext...
                    ExcelDocument.SaveAs(saveAsFullFileName, ApplicationAdapter.GetSaveFormatFromExtension(saveAsFullFileName),
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        local);
                }
            }
        }

        /// <summary>
        /// Reads one built-in property by the name taken from the strategy table. An empty name
        /// returns an empty string without recording, and a COMException from Excel while reading
        /// it also yields an empty string instead of an error.
        /// </summary>
        private string GetBuiltInDocumentProperty(string builtInProperty)
        {
            if (string.IsNullOrEmpty(builtInProperty))
            {
                return string.Empty;
            }

            string result;

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelGetBuiltInDocumentProperty, builtInProperty, null, this))
            {
                try
                {
                    result = ExcelDocument.BuiltinDocumentProperties[builtInProperty].Value;
                }
                catch (COMException cex)
                {
                    result = string.Empty;
                    scope.SetScopeReturnValue(string.Format("property = {0} | property-value = string.Empty, because exception: {1}", builtInProperty, cex.Message));
                }

                scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
            }

            return result;
        }

        private string GetFulltextDocumentProperty(object arg)
        {
            return null;
        }

        /// <summary>
        /// Reads a built-in date property, for example "Creation date", casts its value to DateTime
        /// and formats it with CurrentCulture, giving date and time together.
        /// </summary>
        private string GetDateTimePartOfDateTimeProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }

            string dateTime;

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelGetDateTimePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
            {
                dateTime = ((DateTime)ExcelDocument.BuiltinDocumentProperties[builtInProperty].Value).ToString(CultureInfo.CurrentCulture);

                scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, dateTime));
            }

            return dateTime;
        }

        private string GetDatePartOfDateTimeProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }

            string dateTime;

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelGetDatePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
            {
                // Formats the whole DateTime with CurrentCulture first and then passes that text
                // with part index 0 to GetDateTimePart; the time getter below does the same with
                // index 1.
                dateTime = ((DateTime)ExcelDocument.BuiltinDocumentProperties[builtInProperty].Value).ToString(CultureInfo.CurrentCulture);

                if (!string.IsNullOrEmpty(dateTime))
                {
                    dateTime = GetDateTimePart(scope, dateTime, 0);
                }

                scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, dateTime));
            }

            return dateTime;
        }

        private string GetTimePartOfDateTimeProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }

            string dateTime;

            using (
                IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Informational,
                    OpCodes.DocumentAdaptersModule.ExcelGetTimePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
            {
                // Identical to the date getter except that GetDateTimePart receives part index 1.
                dateTime = ((DateTime)ExcelDocument.BuiltinDocumentProperties[builtInProperty].Value).ToString(CultureInfo.CurrentCulture);

                if (!string.IsNullOrEmpty(dateTime))
                {
                    dateTime = GetDateTimePart(scope, dateTime, 1);
                }

                scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, dateTime));
            }

            return dateTime;
        }

        #endregion
    }
}
