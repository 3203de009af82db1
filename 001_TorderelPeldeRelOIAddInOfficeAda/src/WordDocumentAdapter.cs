/*
 * Wraps a Word Interop document, held in the private WordDocument property, and exposes it through
 * the document-adapter contract. That contract covers name, path and file name, the modified and
 * read-only flags, save, save-as and close, property and merge-field lookup, hyperlink creation
 * and listing, and refreshing of DocProperty and DocVariable fields. Nearly every operation opens
 * a recorder scope for tracing, rethrows exceptions that IsSystemException flags, and releases
 * each COM proxy it obtains through Nar in finally blocks. Property lookups try a lazily built
 * table of per-name strategies first, then the document variables. Close hands the Application to
 * an asynchronous quit check that runs after a configured delay, and Dispose drops the references
 * and raises Disposed once.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Application = Microsoft.Office.Interop.Word.Application;
using Document = Microsoft.Office.Interop.Word.Document;
using Task = System.Threading.Tasks.Task;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    [DmsService(typeof(IOfficeDocumentAdapter), Argument = "Microsoft Word")]
    public partial class WordDocumentAdapter : DocumentAdapterBase
    {
        /// <summary>
        /// Backing cache for PropertyStrategies, null until first read; maps an upper-cased
        /// property name to a pair of a WdBuiltInProperty code (or -1 when the strategy does not
        /// use one) and the function that produces the value as a string.
        /// </summary>
        private IReadOnlyDictionary<string, Tuple<int, Func<object, string>>> _propertyStrategies;

        /// <summary>
        /// Raised at most once, from Dispose(bool) when disposing is true, with EventArgs.Empty as
        /// arguments.
        /// </summary>
        public override event EventHandler Disposed;

        #region static NAR

        /// <summary>
        /// Releases a COM proxy completely with FinalReleaseComObject, which drops the runtime
        /// callable wrapper's reference count to zero so any later use of that wrapper in this
        /// process fails; null and non-COM objects are ignored, so callers can pass variables that
        /// were never assigned.
        /// </summary>
        private static void Nar(object anObject)
        {
            if ((anObject != null) && Marshal.IsComObject(anObject))
            {
                Marshal.FinalReleaseComObject(anObject);
            }
        }
        #endregion

        #region interface IDocumentAdapter

        /// <summary>
        /// Set from outside the adapter; Dispose(bool) resets it to null.
        /// </summary>
        public override IOfficeApplicationAdapter ApplicationAdapter { get; set; }

        /// <summary>
        /// Untyped view of WordDocument; the setter uses as, so any value that is not a Word
        /// Document, including null, leaves WordDocument null.
        /// </summary>
        public override object NativeDocument
        {
            get
            {
                return WordDocument;
            }
            set
            {
                WordDocument = value as Document;
            }
        }

        /// <summary>
        /// Folder of the document as Word reports it, or null when no document is attached; SaveAs
        /// treats an empty value as a document that has never been stored on disk.
        /// </summary>
        public override string FullPath
        {
            get
            {
                String fullPath = null;
                if (WordDocument != null)
                {
                    fullPath = WordDocument.Path;
                }
                return fullPath;
            }
        }

        /// <summary>
        /// File name without folder, or null when no document is attached.
        /// </summary>
        public override string Name
        {
            get
            {
                String name = null;
                if (WordDocument != null)
                {
                    name = WordDocument.Name;
                }
                return name;
            }
        }

        /// <summary>
        /// Full path and name, routed through GuardTemporaryWrlClipboardFile so that a file name
        /// starting with ~WRL can be replaced by the name Word reports after the undo cache is
        /// cleared; null when no document is attached.
        /// </summary>
        public override string FullFileName
        {
            get
            {
                String fullFileName = null;
                if (WordDocument != null)
                {
                    fullFileName = WordDocument.FullName;
                    fullFileName = GuardTemporaryWrlClipboardFile(fullFileName);
                }
                return fullFileName;
            }
        }

        /// <summary>
        /// Inverse of Word's Saved flag, so true means unsaved changes; the getter returns false
        /// when no document is attached, and setting false marks the document as saved in Word
        /// without writing it to disk.
        /// </summary>
        public override bool Modified
        {
            get
            {
                bool modified = false;
                if (WordDocument != null)
                {
                    modified = !WordDocument.Saved;
                }
                return modified;
            }
            set
            {
                WordDocument.Saved = !value;
            }
        }

        /// <summary>
        /// Reads WordDocument directly, so it requires an attached document.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return WordDocument.ReadOnly;
            }
        }

        /// <summary>
        /// True when the document carries a VBA project; like ReadOnly it requires an attached
        /// document.
        /// </summary>
        public override bool HasMacros
        {
            get
            {
                return WordDocument.HasVBProject;
            }
        }

        /// <summary>
        /// Stores the document under saveFullName, using the macro-enabled Open XML format when
        /// beAwareOfMacros is true and leaving the format to Word otherwise. Throws
        /// ArgumentNullException for a null or empty name and MemberAccessException when no
        /// document is attached.
        /// </summary>
        public override void SaveAs(string saveFullName, bool beAwareOfMacros = false)
        {
            if (String.IsNullOrEmpty(saveFullName))
            {
                throw new ArgumentNullException("saveFullName", "NO save-fullname");
            }
            if (WordDocument == null)
            {
                throw new MemberAccessException("NO native Word-document!");
            }

            // The scope traces the target name and is disposed at the end whether the save
            // succeeds or throws.
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordSaveAs, saveFullName, null, this))
            {
                try
                {
                    // abort due to existing file
                    GuardFileDoesAlreadyExist(saveFullName, true);

                    // An empty FullPath means the document has no folder yet; both branches run
                    // the same guarded save-as and differ only in the trace messages they record.
                    if (String.IsNullOrEmpty(FullPath))
                    {
                        scope.RecordInformation("Logical document!");
                        // The native save-as guard stays alive for the whole Word call and is
                        // disposed right after it, even when the call throws.
                        using (var nativeSaveAsGuard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
                        {
                            // GuardSaveAsAction receives NativeSaveAs as a delegate together with
                            // its two arguments, so the actual Word call happens inside that
                            // guard.
                            GuardSaveAsAction(
                                NativeSaveAs,
                                saveFullName,
                                beAwareOfMacros);
                            scope.RecordInformation("SaveAs DONE (-> log. doc)");
                        }
                    }
                    else
                    {
                        scope.RecordInformation("NO Logical document!");
                        using (var nativeSaveAsGuard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
                        {
                            GuardSaveAsAction(
                                NativeSaveAs,
                                saveFullName,
                                beAwareOfMacros);
                            scope.RecordInformation("SaveAs DONE (NO log. doc)");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions flagged by IsSystemException are rethrown without an error
                    // record; all others are recorded as a WordSaveAs error and then rethrown as
                    // well, so the caller sees every failure.
                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordSaveAs, null, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Saves the document in place under its current full name through the guarded NativeSave;
        /// throws MemberAccessException when no document is attached, and records then rethrows
        /// other failures like SaveAs.
        /// </summary>
        public override void Save()
        {
            if (WordDocument == null)
            {
                throw new MemberAccessException("NO native Word-document!");
            }

            // The scope and the guard use WordDocument.FullName directly, so a ~WRL name is used
            // as it is here rather than passing through GuardTemporaryWrlClipboardFile as
            // FullFileName does.
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordSave, WordDocument.FullName, null, this))
            {
                try
                {
                    // abort due to existing file
                    GuardFileDoesAlreadyExist(WordDocument.FullName, false);

                    // NativeSave runs inside GuardSaveAction; the trace afterwards records Word's
                    // Saved flag as it stands after the call.
                    GuardSaveAction(NativeSave);
                    scope.RecordInformation(string.Format("SAVE done -> {0}", WordDocument.Saved));
                }
                catch (Exception e)
                {
                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordSave, null, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Closes the document while saving pending changes, releases its proxy, detaches the
        /// adapter and then starts the optional quit of Word.
        /// </summary>
        public override void Close()
        {
            if (WordDocument == null)
            {
                throw new MemberAccessException("NO native Word-document!");
            }

            using (DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordClose, WordDocument.Name, null, this))
            {
                try
                {
                    // The Application proxy is fetched before closing, because after Close and Nar
                    // the document proxy can no longer be used to reach it.
                    Application application = WordDocument.Application;

                    // wdSaveChanges makes Word save unsaved changes without prompting before the
                    // document closes.
                    WordDocument.Close(WdSaveOptions.wdSaveChanges, Type.Missing, Type.Missing);
                    Nar(WordDocument);
                    // Clearing WordDocument detaches the adapter: the name and path getters then
                    // return null, and Save, SaveAs and Close throw MemberAccessException.
                    WordDocument = null;

                    // TryToQuitApplication is async void, so Close returns before the delay and
                    // the quit check run, and exceptions raised there never reach this catch
                    // block.
                    TryToQuitApplication(application);
                }
                catch (Exception e)
                {
                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordClose, null, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns null; this adapter supplies no save extension of its own.
        /// </summary>
        public override string GetDocumentSaveExtension()
        {
            return null;
        }

        /// <summary>
        /// Resolves a property by name in two stages: the well-known strategy table first, then the
        /// document variables through GetDocumentPropertyValueFromVariables, but only if the table
        /// did not handle the name. propertyProcessed reports whether either stage handled it, and
        /// the value may still be null or empty when it did. Example: "title" is found in the table
        /// as TITLE and returns the built-in Title, while a name with no table entry falls through
        /// to the variables.
        /// </summary>
        public override string GetProperty(string propertyName, out bool propertyProcessed)
        {
            if (String.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO valid property-name given!");
            }

            string propertyValue;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetProperty, propertyName, null, this))
            {
                // try for a well-known document-property
                propertyValue = GetWellKnownDocumentPropertyValue(propertyName, out propertyProcessed);
                scope.RecordInformation(string.Format("well-known processed = {0}", propertyProcessed));

                // The second call overwrites both propertyValue and propertyProcessed with its own
                // results.
                if (propertyProcessed == false)
                {
                    // try for a custom document-property
                    propertyValue = GetDocumentPropertyValueFromVariables(propertyName, out propertyProcessed);
                    scope.RecordInformation(string.Format("variables-col processed = {0}", propertyProcessed));
                }
                scope.SetScopeReturnValue(string.Format("property processed = {0} | value = {1}", propertyProcessed, propertyValue));
            }

            return propertyValue;
        }

        /// <summary>
        /// Looks up a field value by trying, in order, document fields whose code contains MERGE,
        /// then form fields, then bookmarks, moving to the next source only while the previous one
        /// reported no success. The document is unprotected for the lookup, and the finally block
        /// reapplies the protection and restores the Saved flag, so reading fields does not leave
        /// the document marked as modified. fieldProcessed and fieldValue carry the result for the
        /// first name of the tag that a source found, or else what the last pass of the loop
        /// produced.
        /// </summary>
        public override string GetField(string fieldName, out bool fieldProcessed)
        {
            string fieldValue = null;
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName", "NO field-name given!");
            }

            fieldProcessed = false;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetField, string.Format("field-name = {0}", fieldName), null, this))
            {
                // saved starts as false, and the finally block always writes this variable back to
                // Word's Saved flag.
                bool saved = false;
                WdProtectionType protectionType = WdProtectionType.wdNoProtection;
                bool cannotUnprotect = false;
                try
                {
                    // store the saved-flag of the document
                    saved = WordDocument.Saved;

                    // unprotect the document (it is still protected after a merge-operation)
                    protectionType = WordDocument.ProtectionType;
                    // Only a protected document is unprotected; cannotUnprotect is set only after
                    // Unprotect returns, so the finally block reprotects only when this method
                    // actually removed the protection.
                    if (protectionType != WdProtectionType.wdNoProtection)
                    {
                        try
                        {
                            // Called without a password; if it throws, the error is swallowed
                            // unless IsSystemException flags it, and the lookup continues on the
                            // still-protected document.
                            WordDocument.Unprotect();
                            cannotUnprotect = true;
                        }
                        // ignore any error : we cannot do anything anyway
                        catch (Exception e)
                        {
                            if (e.IsSystemException())
                            {
                                throw;
                            }
                        }
                    }

                    // some tags may contain more than ONE field-name to check for : check this!
                    IEnumerable<string> fieldNames = fieldName.Split(';').Select(part => part.Trim());
                    // The Select is lazy, so Count() enumerates the split parts once for the trace
                    // and the foreach splits and trims again. Example: "Name; City" yields the
                    // parts "Name" and "City".
                    scope.RecordInformation(string.Format("NUMBER of field-names = {0}", fieldNames.Count()));
                    foreach (string fieldNameToCheck in fieldNames)
                    {
                        scope.RecordInformation(string.Format("PROCESSING field = {0}", fieldNameToCheck));

                        // 1. try with actual WORD - 'form-fields'
                        fieldValue = GetFieldValueFromFields(fieldNameToCheck, out fieldProcessed);
                        scope.RecordInformation(string.Format("by 'Fields' : value = {0} | processed = {1}", fieldValue, fieldProcessed));

                        // Each later source runs only while the earlier ones did not handle the
                        // name; its out parameter and return value overwrite fieldProcessed and
                        // fieldValue.
                        if (fieldProcessed == false)
                        {
                            // 2. try with WORD - 'form-fields'
                            fieldValue = GetFieldValueFromFormFields(fieldNameToCheck, out fieldProcessed);
                            scope.RecordInformation(string.Format("by 'FormFields' : value = {0} | processed = {1}", fieldValue, fieldProcessed));
                        }

                        if (fieldProcessed == false)
                        {
                            // 3. try with WORD - 'bookmarks'
                            fieldValue = GetFieldValueFromBookmarks(fieldNameToCheck, out fieldProcessed);
                            scope.RecordInformation(string.Format("by 'Bookmarks' : value = {0} | processed = {1}", fieldValue, fieldProcessed));
                        }

                        // the first field-name found is the result: a later one must not overwrite it
                        if (fieldProcessed)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    // restore the original protection of the document
                    if (cannotUnprotect)
                    {
                        // Missing is held in a local because Protect takes its optional arguments
                        // by ref; reprotecting uses the original protection type with NoReset
                        // true, so form-field contents are kept, and passes no password.
                        object missing = Type.Missing;
                        WordDocument.Protect(protectionType, true, ref missing, ref missing, ref missing);
                    }

                    // restore the original saved-flag of the document
                    WordDocument.Saved = saved;
                }
                scope.SetScopeReturnValue(string.Format("processed = {0} | field-value RETRIEVED = {1}", fieldProcessed, fieldValue));
            }

            return fieldValue;
        }

        /// <summary>
        /// Inserts a hyperlink at Word's current selection, then adds a space after it and, when
        /// the deleted selection ended in a paragraph mark, a new paragraph. The selection comes
        /// from the Application, so it is the selection of Word's active window. Failures other
        /// than system exceptions are recorded and not rethrown, and every proxy obtained is
        /// released in the finally block.
        /// </summary>
        public override void CreateDocumentLink(string displayName, string address, string tooTipText)
        {
            if (String.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName", "NO display-name given!");
            }
            if (String.IsNullOrEmpty(address))
            {
                throw new ArgumentNullException("address", "NO address given!");
            }
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordCreateDocumentLink, string.Format("{0} | {1}", displayName, address), null, this))
            {
                // All proxies start as null so the finally block can pass each one to Nar whether
                // or not it was ever obtained.
                Application application = null;
                Selection selection = null;
                Hyperlinks hyperLinks = null;
                Hyperlink hyperLink = null;
                Characters characters = null;
                Range lastCharacterRange = null;
                try
                {
                    application = WordDocument.Application;
                    selection = application.Selection;

                    // if the current selection is no empty-selection then delete the last character of the selection
                    characters = selection.Characters;
                    // Only selections of two or more characters are deleted before inserting; an
                    // insertion point or a single selected character is left in place, and no
                    // last-character range is remembered for them.
                    if ((characters != null) && (characters.Count > 1))
                    {
                        scope.RecordInformation(string.Format("chars-count = {0}", characters.Count));

                        // The range of the last character is taken before the delete, and its Text
                        // is read after the link is inserted to decide whether a new paragraph
                        // follows.
                        lastCharacterRange = characters.Last;
                        selection.Delete(Type.Missing, Type.Missing);
                        // Collapsing to the end leaves an insertion point where the deleted text
                        // was, so the link is added at a point instead of over a range.
                        selection.Collapse(WdCollapseDirection.wdCollapseEnd);
                        scope.RecordInformation("selection DELETED");
                    }

                    // create the hyper-link
                    hyperLinks = WordDocument.Hyperlinks;
                    // Adds the link on the selection's range with an empty sub-address, the given
                    // screen tip and displayName as the visible link text.
                    hyperLink = hyperLinks.Add(selection.Range, address, string.Empty, tooTipText, displayName, Type.Missing);
                    scope.RecordInformation(string.Format("document-link CREATED = {0}", hyperLink != null ? "OK" : "<null>"));

                    // append a space after the link
                    selection.InsertAfter(" ");
                    // After InsertAfter the selection spans the added space; collapsing to its end
                    // moves the insertion point past both the link and the space.
                    selection.Collapse(WdCollapseDirection.wdCollapseEnd);

                    // -> uhh, thats risky, but could yield the desired user-scenario functnionality
                    bool? isNewLine = lastCharacterRange?.Text?.EndsWith("\r");
                    scope.RecordInformation(string.Format("isNewLine = {0} | text = {1}", isNewLine != null ? isNewLine.Value.ToString(CultureInfo.CurrentCulture) : "<null>", lastCharacterRange?.Text ?? "<null>"));
                    // The null-conditional chain yields null when nothing was deleted, so
                    // isNewLine then has no value and no paragraph is added; only remembered text
                    // ending in a carriage return, Word's paragraph mark, triggers the insert.
                    if (isNewLine.HasValue && isNewLine.Value)
                    {
                        // create a new paragraph to prepare it for the next insert
                        selection.InsertParagraphAfter();
                        // Collapsing to the start leaves the insertion point just before the
                        // paragraph mark that was inserted.
                        selection.Collapse(WdCollapseDirection.wdCollapseStart);
                        scope.RecordInformation("paragraph inserted");
                    }
                }
                catch (Exception e)
                {
                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    // Recorded with the exception but not rethrown, so the caller receives no
                    // error when the link could not be created.
                    DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordCreateDocumentLink, null, e);
                }
                finally
                {
                    // Proxies are released roughly in reverse order of acquisition; Nar skips any
                    // that stayed null because an earlier step failed.
                    Nar(lastCharacterRange);
                    Nar(characters);
                    Nar(hyperLink);
                    Nar(hyperLinks);
                    Nar(selection);
                    Nar(application);
                }
            }
        }

        /// <summary>
        /// Wraps every hyperlink of the document in a DocumentLinkAdapter and keeps those the
        /// predicate accepts, disposing the rejected wrappers at once. Returns null, not an empty
        /// collection, when there are no hyperlinks, when the predicate is null or when nothing
        /// matches. After a recorded non-system error, the links collected up to that point are
        /// returned.
        /// </summary>
        public override IReadOnlyCollection<IOfficeDocumentLinkAdapter> GetDocumentLinks(Func<IOfficeDocumentLinkAdapter, bool> predicate)
        {
            IList<IOfficeDocumentLinkAdapter> result = null;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetDocumentLinks, string.Format("predicate = {0}", predicate != null ? "OK" : "<null>"), null, this))
            {
                Hyperlinks hyperlinks = null;
                try
                {
                    hyperlinks = WordDocument.Hyperlinks;
                    // Checking Count first lets a document without links record a trace message
                    // instead of entering the loop.
                    if ((hyperlinks != null) && (hyperlinks.Count > 0))
                    {
                        foreach (Hyperlink hyperlink in hyperlinks)
                        {
                            // Display text, address and screen tip are copied onto the wrapper so
                            // the predicate can inspect them; the wrapper also keeps the native
                            // Hyperlink, which DoUpdateOfModifiedLink later uses to write changes
                            // back.
                            var documentLink = new DocumentLinkAdapter(hyperlink)
                            {
                                DisplayName = hyperlink.TextToDisplay,
                                Address = hyperlink.Address,
                                ToolTipText = hyperlink.ScreenTip
                            };
                            // A null predicate accepts nothing, so every wrapper is disposed and
                            // the method returns null.
                            if ((predicate != null) && predicate(documentLink))
                            {
                                // The list is created only on the first match, which is why
                                // callers get null rather than an empty list when nothing matches.
                                if (result == null)
                                {
                                    result = new List<IOfficeDocumentLinkAdapter>();
                                }
                                result.Add(documentLink);
                            }
                            else
                            {
                                documentLink.Dispose();
                            }
                        }
                    }
                    else
                    {
                        scope.RecordInformation("NO hyperlinks in the documents!");
                    }
                }
                catch (Exception e)
                {
                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetDocumentLinks, null, e);
                }
                finally
                {
                    Nar(hyperlinks);
                }
            }
            // List<T> implements IReadOnlyCollection<T>, so the as cast succeeds for every
            // non-null result.
            return (result as IReadOnlyCollection<IOfficeDocumentLinkAdapter>);
        }

        /// <summary>
        /// Refreshes DocProperty and DocVariable fields in each range returned by StoryRanges, and
        /// in the text frames of shapes anchored in those ranges, subject to the header and footer
        /// settings read in BeAwareOfShapesInStoryRange. Errors other than system exceptions are
        /// recorded, end the pass and are not rethrown.
        /// </summary>
        public override void UpdateDocumentPropertyFields()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordUpdateDocumentPropertyFields, null, null, this))
            {
                StoryRanges storyRanges = null;
                try
                {
                    // Each story range is released in the inner finally right after use, so
                    // proxies do not accumulate across stories, and it is released even when
                    // processing throws before the outer catch sees the error.
                    storyRanges = WordDocument.StoryRanges;
                    foreach (Range range in storyRanges)
                    {
                        scope.RecordInformation(string.Format("processing story-range of type {0}...", range.StoryType));
                        try
                        {
                            // Fields directly in the story are updated before those inside its
                            // shapes; both steps work on the same range object.
                            UpdateDocumentPropertyFieldsInRange(range, scope);
                            scope.RecordInformation("range PROCESSED!");

                            BeAwareOfShapesInStoryRange(range, scope);
                            scope.RecordInformation("shapes PROCESSED!");
                        }
                        finally
                        {
                            Nar(range);
                            scope.RecordInformation("range DISPOSED");
                        }
                    }
                }
                catch (Exception e)
                {
                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordUpdateDocumentPropertyFields, null, e);
                }
                finally
                {
                    Nar(storyRanges);
                    scope.RecordInformation("COM-proxies DISPOSED!");
                }
            }
        }

        #endregion

        #region interface IDisposable

        /// <summary>
        /// Sealed so subclasses cannot bypass the once-only logic in Dispose(bool); runs it with
        /// disposing true, which raises Disposed, and then suppresses finalization.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region methods DocumentAdapterBase

        /// <summary>
        /// Supplies the document's custom, not built-in, properties to the base class.
        /// </summary>
        protected override Microsoft.Office.Core.DocumentProperties DocumentProperties
        {
            get
            {
                return WordDocument.CustomDocumentProperties;
            }
        }

        /// <summary>
        /// Fills the given dictionary with the document's Word variables; a null dictionary skips
        /// the work and opens no trace scope.
        /// </summary>
        protected override void DeliverDocumentMetadata(IDictionary<string, string> documentMetadata)
        {
            if (documentMetadata != null)
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.LO, OpCodes.DocumentAdaptersModule.WordDeliverDocumentMetadata, null, null, this))
                {
                    CopyWordVariablesToDocumentMetadataDictionary(documentMetadata, scope);
                }
            }
        }

        /// <summary>
        /// Writes address, display text and screen tip from the link adapter back onto the native
        /// hyperlink it wraps, editing the link in place. Only a DocumentLinkAdapter carries a
        /// native hyperlink; any other implementation, or one without a native link, is traced and
        /// otherwise left alone. Throws ArgumentNullException for a null link.
        /// </summary>
        protected override void DoUpdateOfModifiedLink(IOfficeDocumentLinkAdapter documentLink)
        {
            if (documentLink == null)
            {
                throw new ArgumentNullException("documentLink", "NO document-link given!");
            }
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordDoUpdateOfModifiedLink, documentLink.DisplayName, null, this))
            {
                // as yields null for other adapter types, and the null-conditional then keeps
                // oldVersionHyperlink null instead of throwing.
                DocumentLinkAdapter link = (documentLink as DocumentLinkAdapter);
                Hyperlink oldVersionHyperlink = link?.NativeHyperLink as Hyperlink;
                scope.RecordInformation(string.Format("native hyper-link = {0}", oldVersionHyperlink != null ? "OK" : "<null>"));

                if (oldVersionHyperlink != null)
                {
                    oldVersionHyperlink.Address = documentLink.Address;
                    oldVersionHyperlink.TextToDisplay = documentLink.DisplayName;
                    oldVersionHyperlink.ScreenTip = documentLink.ToolTipText;
                    scope.RecordInformation("hyper-link properties UPDATED!");
                }
            }
        }
        #endregion

        #region private methods

        #region helpers

        /// <summary>
        /// The native document this adapter drives; null before a document is attached through
        /// NativeDocument and after Close or Dispose.
        /// </summary>
        private Document WordDocument { get; set; }
        /// <summary>
        /// Makes Dispose(bool) act only on its first call, so the references are cleared and
        /// Disposed is raised at most once.
        /// </summary>
        private bool IsDisposed { get; set; }

        /// <summary>
        /// Builds the name-to-strategy table on first access and reuses it afterwards. Keys are
        /// upper-cased with the current culture, as is the lookup name in
        /// GetWellKnownDocumentPropertyValue, so names match regardless of case. Item1 is passed to
        /// the function as its argument: entries backed by a built-in property carry its
        /// WdBuiltInProperty code, while -1 entries use functions that ignore the argument. The
        /// creation and last-save entries share one built-in property each and differ only in their
        /// formatting function, and the lambdas read WordDocument when invoked, not when the table
        /// is built.
        /// </summary>
        private IReadOnlyDictionary<string, Tuple<int, Func<object, string>>> PropertyStrategies
        {
            get
            {
                if (_propertyStrategies == null)
                {
                    _propertyStrategies = new Dictionary<string, Tuple<int, Func<object, string>>>
                    {
                        {"Author".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyAuthor, (Func<object, string>)this.GetBuiltInDocumentProperty)},
                        {"Category".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyCategory, (Func<object, string>)this.GetBuiltInDocumentProperty)},
                        {"Caption".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)-1, (Func<object, string>)(arg => WordDocument.Application.Caption))},
                        {"Company".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyCompany, (Func<object, string>)this.GetBuiltInDocumentProperty)},
                        {"Creation Date".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyTimeCreated, (Func<object, string>)this.GetDatePartOfDateTimeProperty)},
                        {"Creation Time".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyTimeCreated, (Func<object, string>)this.GetTimePartOfDateTimeProperty)},
                        { "Creation DateTime".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyTimeCreated, (Func<object, string>)this.GetDateTimePartOfDateTimeProperty)},
                        { "Comments".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyComments, (Func<object, string>)this.GetBuiltInDocumentProperty)},
                        {"Fullname".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)-1, (Func<object, string>)(arg => WordDocument.FullName))},
                        {"Fulltext".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)-1, (Func<object, string>)this.GetFulltextDocumentProperty)},
                        {"Keywords".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyKeywords, (Func<object, string>)this.GetBuiltInDocumentProperty)},
                        { "Last Save DateTime".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyTimeLastSaved, (Func<object, string>)this.GetDateTimePartOfDateTimeProperty)},
                        { "Last Save Date".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyTimeLastSaved, (Func<object, string>)this.GetDatePartOfDateTimeProperty)},
                        { "Last Save Time".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyTimeLastSaved, (Func<object, string>)this.GetTimePartOfDateTimeProperty)},
                        {"Name".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)-1, (Func<object, string>)(arg => WordDocument.Name))},
                        {"Path".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)-1, (Func<object, string>)(arg => WordDocument.Path))},
                        {"SheetName".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)-1, (Func<object, string>)(arg => String.Empty))},
                        {"Revision Number".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyRevision, (Func<object, string>)this.GetBuiltInDocumentProperty)},
                        {"Subject".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertySubject, (Func<object, string>)this.GetBuiltInDocumentProperty)},
                        {"Title".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)WdBuiltInProperty.wdPropertyTitle, (Func<object, string>)this.GetBuiltInDocumentProperty)},
                        {"Version".ToUpper(CultureInfo.CurrentCulture), Tuple.Create((int)-1, (Func<object, string>)(arg => WordDocument.Application.Version))}
                    };
                }
                return _propertyStrategies;
            }
        }
        /// <summary>
        /// Clears the document and application references through their property setters and raises
        /// Disposed only when disposing is true; IsDisposed turns repeated calls into no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                // Goes through the NativeDocument setter, where null as Document clears
                // WordDocument.
                NativeDocument = null;
                ApplicationAdapter = null;
                if (disposing)
                {
                    Disposed?.Invoke(this, EventArgs.Empty);
                }
                IsDisposed = true;
            }
        }
        /// <summary>
        /// Upper-cases the name, looks it up in PropertyStrategies and, if found, calls its
        /// function with Item1 cast to WdBuiltInProperty and boxed. Example: "Last Save Date"
        /// becomes "LAST SAVE DATE", which finds wdPropertyTimeLastSaved with
        /// GetDatePartOfDateTimeProperty and returns the date portion. A name without an entry
        /// returns null with propertyProcessed false. For -1 entries the cast gives an enum value
        /// with no named member, which those functions never read.
        /// </summary>
        private string GetWellKnownDocumentPropertyValue(string propertyName, out bool propertyProcessed)
        {
            string documentPropertyValue = null;
            if (String.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO valid property-name given!");
            }

            propertyProcessed = false;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetWellKnownDocumentPropertyValue, propertyName, null, this))
            {
                // retrieve the doc-prop-value using the correct startegy
                string key = propertyName.ToUpper(CultureInfo.CurrentCulture);
                if (PropertyStrategies.ContainsKey(key))
                {
                    WdBuiltInProperty builtInProperty = (WdBuiltInProperty)PropertyStrategies[key].Item1;
                    Func<object, string> accessStrategy = PropertyStrategies[key].Item2;
                    // Every table entry carries a function, so any name found is marked processed
                    // even when its function returns null (Fulltext) or an empty string
                    // (SheetName).
                    if (accessStrategy != null)
                    {
                        documentPropertyValue = accessStrategy(builtInProperty);
                        propertyProcessed = true;
                    }
                }
                else
                {
                    scope.RecordInformation(string.Format("NO well-known-prop-strategy for '{0}'", key));
                }

                scope.SetScopeReturnValue(string.Format("property processed = {0} | value = {1}", propertyProcessed, documentPropertyValue));
            }

            return documentPropertyValue;
        }

        /// <summary>
        /// Adds each Word document variable to the dictionary as a name/value pair. Dictionary.Add
        /// throws ArgumentException when a name is already a key, which ends the loop; variables
        /// added before it stay in the dictionary. Non-system errors are recorded and not rethrown,
        /// and the Variables proxy is released in every case.
        /// </summary>
        private void CopyWordVariablesToDocumentMetadataDictionary(IDictionary<string, string> documentMetadata, IRecorderScope scope)
        {
            Variables variables = null;
            try
            {
                variables = WordDocument.Variables;
                // Count is read for the trace before the check; a document without variables only
                // opens and releases the collection proxy.
                scope.RecordInformation(string.Format("delivering {0} doc-metadata", variables.Count));
                if (variables.Count > 0)
                {
                    foreach (Variable variable in variables)
                    {
                        try
                        {
                            documentMetadata.Add(variable.Name, variable.Value);
                            scope.RecordInformation(string.Format("ADDED: {0} | {1}", variable.Name, variable.Value));
                        }
                        finally
                        {
                            // Each Variable proxy is released as soon as it has been copied, and
                            // also when Add throws.
                            Nar(variable);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (e.IsSystemException())
                {
                    throw;
                }
                DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordDeliverDocumentMetadata, null, e);
            }
            finally
            {
                Nar(variables);
            }
        }

        /// <summary>
        /// Updates only fields of type DocProperty and DocVariable in the given range, leaving
        /// other field types untouched, so those fields show current property and variable values.
        /// Used both for whole story ranges and for shape text ranges. Throws ArgumentNullException
        /// for a null range or scope.
        /// </summary>
        private void UpdateDocumentPropertyFieldsInRange(Range range, IRecorderScope scope)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", "NO range given!");
            }
            if (scope == null)
            {
                throw new ArgumentNullException("scope", "NO trace-scope given!");
            }

            Fields fields = null;
            try
            {
                fields = range.Fields;
                scope.RecordInformation(string.Format("fields = {0}", fields?.Count.ToString(CultureInfo.CurrentCulture) ?? "<null>"));
                // A null or empty Fields collection skips the loop; the trace above still records
                // the count or "<null>".
                if ((fields != null) && (fields.Count > 0))
                {
                    foreach (Field field in fields)
                    {
                        if ((field.Type == WdFieldType.wdFieldDocProperty) || (field.Type == WdFieldType.wdFieldDocVariable))
                        {
                            field.Update();
                            scope.RecordInformation(string.Format("field UPDATED -> type = {0}", field.Type));
                        }
                        // Each Field proxy is released after it has been inspected, whether or not
                        // it was updated.
                        Nar(field);
                    }
                }
            }
            finally
            {
                Nar(fields);
            }
        }

        /// <summary>
        /// Updates property fields inside the text frames of shapes anchored in the range. For
        /// header stories the value IndexPlatzhalterHeader, and for footer stories
        /// IndexPlatzhalterFooter, both read from PELDEREL-Indexdatenuebergabe with default TRUE,
        /// can switch this off: only a value equal to FALSE after upper-casing skips the shapes.
        /// Example: "false" becomes "FALSE" and the shapes of that header are left as they are;
        /// "no" or a blank value keeps processing. Stories of all other types always proceed.
        /// </summary>
        private void BeAwareOfShapesInStoryRange(Range range, IRecorderScope scope)
        {
            bool proceedAsUsual = true;
            if (range == null)
            {
                throw new ArgumentNullException("range", "NO range given!");
            }
            if (scope == null)
            {
                throw new ArgumentNullException("scope", "NO trace-scope given!");
            }

            // The configuration handler is fetched on every call, including for stories where no
            // setting is consulted.
            IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
            // Only the first-page, primary and even-pages header stories consult the header
            // setting.
            if ((range.StoryType == WdStoryType.wdFirstPageHeaderStory) || (range.StoryType == WdStoryType.wdPrimaryHeaderStory) || (range.StoryType == WdStoryType.wdEvenPagesHeaderStory))
            {
                string indexHeaderPlaceholder = configurationHandler.GetConfigurationValue("PELDEREL-Indexdatenuebergabe", "IndexPlatzhalterHeader", "TRUE").ToUpper();
                if (!string.IsNullOrWhiteSpace(indexHeaderPlaceholder) && indexHeaderPlaceholder.Equals("FALSE"))
                {
                    proceedAsUsual = false;
                }
            }

            // The three matching footer story types consult the footer setting in the same way.
            if ((range.StoryType == WdStoryType.wdFirstPageFooterStory) || (range.StoryType == WdStoryType.wdPrimaryFooterStory) || (range.StoryType == WdStoryType.wdEvenPagesFooterStory))
            {
                string indexFooterPlaceholder = configurationHandler.GetConfigurationValue("PELDEREL-Indexdatenuebergabe", "IndexPlatzhalterFooter", "TRUE").ToUpper();
                if (!string.IsNullOrWhiteSpace(indexFooterPlaceholder) && indexFooterPlaceholder.Equals("FALSE"))
                {
                    proceedAsUsual = false;
                }
            }
            if (proceedAsUsual)
            {
                ShapeRange shapeRange = null;
                try
                {
                    shapeRange = range.ShapeRange;
                    scope.RecordInformation(string.Format("shapeRange = {0}", shapeRange != null ? "OK" : "<null>"));
                    // ShapeRange can be null or empty for a story without anchored shapes; both
                    // skip the loop.
                    if ((shapeRange != null) && (shapeRange.Count > 0))
                    {
                        foreach (Shape shape in shapeRange)
                        {
                            scope.RecordInformation(string.Format("processing shape {0}...", shape.Name));

                            Range textRange = null;
                            TextFrame textFrame = shape.TextFrame;
                            scope.RecordInformation(string.Format("textFrame = {0}", textFrame != null ? "Ok" : "<null>"));
                            // HasText is an Int32 in the interop and is converted to bool through
                            // TypeConverter before the test; shapes without a frame or without
                            // text are skipped.
                            if ((textFrame != null) && TypeConverter.ConvertTo<Int32, bool>(textFrame.HasText))
                            {
                                textRange = textFrame.TextRange;
                                scope.RecordInformation(string.Format("textRange = {0}", textRange != null ? "Ok" : "<null>"));
                                if (textRange != null)
                                {
                                    // Uses the same field-update routine as the story itself, so
                                    // only DocProperty and DocVariable fields in the frame are
                                    // refreshed.
                                    UpdateDocumentPropertyFieldsInRange(textRange, scope);
                                }
                            }

                            // Released in reverse order of acquisition; Nar ignores textRange when
                            // it was never assigned.
                            Nar(textRange);
                            Nar(textFrame);
                            Nar(shape);
                        }
                    }
                }
                finally
                {
                    Nar(shapeRange);
                }
            }
        }

        /// <summary>
        /// Returns the full name unchanged unless its file name starts with ~WRL, compared without
        /// regard to case. For such a name it clears the document's undo stack and reads FullName
        /// again; if that name still starts with ~WRL it clears the undo stacks of every open
        /// document in this Word instance. It then returns the name Word reports at the end. Any
        /// non-system failure falls back to the name passed in. Example: a name ending in
        /// Report.docx is returned as it is, without touching the document.
        /// </summary>
        private string GuardTemporaryWrlClipboardFile(string fullFileName)
        {
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGuardTemporaryWrlClipboardFile, fullFileName, null, this))
            {
                result = fullFileName;

                if (String.IsNullOrEmpty(fullFileName) == false)
                {
                    // extract the file-name only
                    string docFileName = Path.GetFileName(fullFileName);
                    scope.RecordInformation(string.Format("filename = {0}", docFileName));

                    if (String.IsNullOrEmpty(docFileName) == false && docFileName.StartsWith("~WRL", StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            // clearing the undo-cache is the only way found to PREVENT Word from
                            // showing the "Would you like to save the changes"-dialog
                            try
                            {
                                WordDocument.UndoClear();
                                scope.RecordInformation("UNDO-cache CLEARED for current document");

                                scope.RecordInformation("doc SAVED!");
                            }
                            catch
                            {
                            }

                            // FullName is read again whether or not UndoClear succeeded, because
                            // the name Word reports now decides whether the fallback runs.
                            string docFullName = WordDocument.FullName;
                            scope.RecordInformation(string.Format("doc-fullname after save = {0}", docFullName));

                            if (String.IsNullOrEmpty(docFullName) == false)
                            {
                                docFileName = Path.GetFileName(docFullName);
                                if (String.IsNullOrEmpty(docFileName) == false && docFileName.StartsWith("~WRL", StringComparison.OrdinalIgnoreCase))
                                {
                                    scope.RecordInformation("applying fallback with ALL docs...");
                                    // All open documents of this Word instance are walked, not
                                    // just the adapter's own document.
                                    Documents documents = WordDocument.Application.Documents;
                                    if (WordDocument.Application.Documents.Count > 0)
                                    {
                                        foreach (Document document in documents)
                                        {
                                            document.UndoClear();
                                        }
                                        scope.RecordInformation("ALL UNDO-caches CLEARED!");
                                    }
                                    scope.RecordInformation("doc SAVED (2)");

                                    Nar(documents);
                                }
                            }

                            // return the document-fullname AFTER the document was "reincarnated"
                            result = WordDocument.FullName;
                        }
                        catch (Exception exception)
                        {
                            if (exception.IsSystemException())
                            {
                                throw;
                            }
                            // On a non-system failure the error is recorded and the name
                            // originally passed in is returned.
                            DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGuardTemporaryWrlClipboardFile, null, exception);
                            result = fullFileName;
                        }
                    }
                }
                scope.SetScopeReturnValue(string.Format("resulting file-name = {0}", result));
            }
            return result;
        }

        /// <summary>
        /// Scans the document's fields for the first whose code contains both the field name and
        /// MERGE, comparing in upper case, and returns that field's displayed result text. Example:
        /// "[City]" becomes "City" and matches the code " MERGEFIELD City ", returning its result
        /// text. The test is a substring match, so "City" also matches a field named CityCode, and
        /// the first match in document order wins. Without a match the method returns string.Empty
        /// with fieldProcessed false.
        /// </summary>
        private string GetFieldValueFromFields(string fieldName, out bool fieldProcessed)
        {
            // Starts as string.Empty, so an unmatched name returns empty rather than null; a match
            // whose result range is null yields null.
            string fieldValue = string.Empty;
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName", "NO field-name given!");
            }

            fieldProcessed = false;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetFieldValueFromFields, string.Format("field-name = {0}", fieldName), null, this))
            {
                // hack: handle merge-fields weirdness
                if (fieldName.StartsWith("[") && fieldName.EndsWith("]"))
                {
                    // Replace removes every bracket character, and only names that both start and
                    // end with a bracket are changed this way.
                    fieldName = fieldName.Replace("[", "");
                    fieldName = fieldName.Replace("]", "");
                    scope.RecordInformation(string.Format("resulting field-name = {0}", fieldName));
                }

                Fields fields = null;
                try
                {
                    // Document.Fields covers the main text story; fields in headers, footers or
                    // shapes are not scanned here.
                    fields = WordDocument.Fields;
                    if ((fields != null) && (fields.Count > 0))
                    {
                        // go through all fields of this document
                        foreach (Field field in fields)
                        {
                            Range fieldCodeRange = null;
                            Range fieldResultRange = null;
                            try
                            {
                                // retrieve the field-code
                                fieldCodeRange = field?.Code;
                                if (!string.IsNullOrEmpty(fieldCodeRange?.Text) &&
                                    fieldCodeRange.Text.ToUpper(CultureInfo.CurrentCulture).Contains(fieldName.ToUpper(CultureInfo.CurrentCulture)) &&
                                    (fieldCodeRange.Text.ToUpper(CultureInfo.CurrentCulture).Contains("MERGE")))
                                {
                                    // retrieve the field-result
                                    fieldResultRange = field.Result;
                                    fieldValue = fieldResultRange?.Text;
                                    fieldProcessed = true;
                                    // break leaves the loop after the first match; the finally
                                    // block still releases the matched field's proxies.
                                    break;
                                }
                            }
                            finally
                            {
                                Nar(fieldCodeRange);
                                Nar(fieldResultRange);
                                Nar(field);
                            }
                        }
                    }
                    else
                    {
                        scope.RecordInformation("NO fields present in doc");
                    }
                }
                finally
                {
                    Nar(fields);
                }
                scope.SetScopeReturnValue(string.Format("processed = {0} | field-value RETRIEVED = {1}", fieldProcessed, fieldValue));
            }

            return fieldValue;
        }

        /// <summary>
        /// When CloseApplicationWithLastDocument is set, waits ApplicationQuitDelay milliseconds
        /// without blocking, then quits Word without saving if it has no open documents. The count
        /// is taken only after the delay, so a document opened during the wait keeps Word running.
        /// Being async void, a rethrown system exception is raised on the captured synchronization
        /// context, not in Close.
        /// </summary>
        private async void TryToQuitApplication(Application application)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordTryToQuitApplication, string.Format("close with LAST doc = {0}", SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument), null, this))
            {
                if (SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument)
                {
                    scope.RecordInformation(string.Format("WAITING {0} ms ...", SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay));
                    await Task.Delay(SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay);

                    Documents documents = null;
                    try
                    {
                        documents = application.Documents;
                        if (documents.Count == 0)
                        {
                            scope.RecordInformation("NO MORE docs! -> now quitting...");
                            // wdDoNotSaveChanges prevents a save prompt; at this point no
                            // documents remain open.
                            application.Quit(WdSaveOptions.wdDoNotSaveChanges);
                        }
                    }
                    catch (Exception exception)
                    {
                        if (exception.IsSystemException())
                        {
                            throw;
                        }
                        DmsRecorder.RecordError(Reasons.HI, OpCodes.DocumentAdaptersModule.WordTryToQuitApplication, null, exception);
                    }
                    finally
                    {
                        Nar(documents);
                    }
                }
            }
        }

        private void NativeSave()
        {
            WordDocument.Save();
        }

        /// <summary>
        /// Calls the full SaveAs overload with Type.Missing for every option except the format.
        /// beAwareOfMacros selects the macro-enabled Open XML format so a VBA project is kept, and
        /// otherwise the format is left to Word.
        /// </summary>
        private void NativeSaveAs(string saveAsFullFileName, bool beAwareOfMacros)
        {
            if (beAwareOfMacros)
            {
                WordDocument.SaveAs(saveAsFullFileName, WdSaveFormat.wdFormatXMLDocumentMacroEnabled, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            else
            {
                WordDocument.SaveAs(saveAsFullFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
        }

        /// <summary>
        /// Reads one built-in document property as a string. The interop exposes the property
        /// collection dynamically, so the assignment to string is converted at runtime through
        /// Microsoft.CSharp. A COMException yields string.Empty, and the second SetScopeReturnValue
        /// then replaces the trace entry with the empty value.
        /// </summary>
        private string GetBuiltInDocumentProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }
            // The parameter is object because all strategies share Func<object, string>; only a
            // boxed WdBuiltInProperty is accepted.
            if (!(builtInProperty is WdBuiltInProperty))
            {
                throw new ArgumentException(string.Format("builtInProperty-arg has WRONG type: {0}", builtInProperty.GetType().Name), "builtInProperty");
            }

            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetBuiltInDocumentProperty, builtInProperty.ToString(), null, this))
            {
                WdBuiltInProperty builtInDocProperty = (WdBuiltInProperty)builtInProperty;
                try
                {
                    result = WordDocument.BuiltInDocumentProperties[builtInDocProperty].Value;
                }
                catch (COMException comException)
                {
                    result = string.Empty;
                    scope.SetScopeReturnValue(string.Format("property = {0} | property-value = string.Empty, because exception: {1}", builtInProperty, comException.Message));
                }
                scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
            }

            return result;
        }

        /// <summary>
        /// Strategy for Fulltext; it always returns null, yet GetWellKnownDocumentPropertyValue
        /// still marks that property as processed.
        /// </summary>
        private string GetFulltextDocumentProperty(object arg)
        {
            return null;
        }

        /// <summary>
        /// Formats the whole date-time value with the current culture's general pattern. Example:
        /// in en-US the result is the short date, a space and the long time with its AM or PM
        /// designator.
        /// </summary>
        private string GetDateTimePartOfDateTimeProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }
            if (!(builtInProperty is WdBuiltInProperty))
            {
                throw new ArgumentException(string.Format("builtInProperty-arg has WRONG type: {0}", builtInProperty.GetType().Name), "builtInProperty");
            }

            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetDateTimePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
            {
                WdBuiltInProperty builtInDocProperty = (WdBuiltInProperty)builtInProperty;
                // The dynamic Value is converted to DateTime at runtime, so this and the two
                // related strategies apply only to date-time properties such as creation and
                // last-save time.
                DateTime propertyValue = WordDocument.BuiltInDocumentProperties[builtInDocProperty].Value;
                result = propertyValue.ToString(CultureInfo.CurrentCulture);
                scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
            }

            return result;
        }

        /// <summary>
        /// Formats the value like GetDateTimePartOfDateTimeProperty, then passes the text with
        /// index 0 to GetDateTimePart; the Creation Date and Last Save Date entries use it.
        /// </summary>
        private string GetDatePartOfDateTimeProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }
            if (!(builtInProperty is WdBuiltInProperty))
            {
                throw new ArgumentException(string.Format("builtInProperty-arg has WRONG type: {0}", builtInProperty.GetType().Name), "builtInProperty");
            }

            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetDatePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
            {
                WdBuiltInProperty builtInDocProperty = (WdBuiltInProperty)builtInProperty;
                DateTime propertyValue = WordDocument.BuiltInDocumentProperties[builtInDocProperty].Value;
                result = propertyValue.ToString(CultureInfo.CurrentCulture);
                if (!string.IsNullOrEmpty(result))
                {
                    // The same formatted text is passed with 0 here and with 1 in the time
                    // variant; that index is the only difference between the two strategies.
                    result = GetDateTimePart(scope, result, 0);
                }
                scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
            }

            return result;
        }

        /// <summary>
        /// Same steps as the date variant, but passes index 1 to GetDateTimePart; the Creation Time
        /// and Last Save Time entries use it.
        /// </summary>
        private string GetTimePartOfDateTimeProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }
            if (!(builtInProperty is WdBuiltInProperty))
            {
                throw new ArgumentException(string.Format("builtInProperty-arg has WRONG type: {0}", builtInProperty.GetType().Name), "builtInProperty");
            }

            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetTimePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
            {
                WdBuiltInProperty builtInDocProperty = (WdBuiltInProperty)builtInProperty;
                DateTime propertyValue = WordDocument.BuiltInDocumentProperties[builtInDocProperty].Value;
                result = propertyValue.ToString(CultureInfo.CurrentCulture);
                if (!String.IsNullOrEmpty(result))
                {
                    result = GetDateTimePart(scope, result, 1);
                }
                scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
            }

            return result;
        }

        #endregion
        #endregion
    }
}
