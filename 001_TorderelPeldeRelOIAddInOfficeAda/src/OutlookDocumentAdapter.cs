/*
 * Wraps a late-bound Outlook item so the add-in can treat it like an office document. It saves the
 * item to a file and then tags it with an archived flag, lists and adds attachments, and reads or
 * removes user properties. It also answers field requests from a lazily built table, which maps
 * each lowercased field name to an argument and a reader function that resolve the value from the
 * item. Nearly every operation opens a DmsRecorder scope. Exceptions for which IsSystemException
 * is true always propagate, while other failures are recorded and then either rethrown or
 * swallowed, depending on the method. Each COM collection or property obtained is handed to Nar in
 * a finally block.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// office-adapter for Microsoft Outlook
    /// </summary>
    public class OutlookDocumentAdapter : DocumentAdapterBase, IOfficeDocumentAttachmentProvider, IOfficeDocumentCustomPropertiesProvider
    {
        /// <summary>
        /// Lazily filled by FieldValueStrategies. Each key is a lowercased field name, and each
        /// value pairs the argument (Item1) with the reader function (Item2) that GetField calls
        /// with that argument.
        /// </summary>
        private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> _fieldValueStrategies;

        #region public methods

        /// <inheritdoc/>
        public IReadOnlyList<IOfficeAttachmentAdapter> ProvideAttachments()
        {
            // This stays null until the first non-OLE attachment is found, so an item with no
            // usable attachments yields null rather than an empty list.
            IList<IOfficeAttachmentAdapter> attachments = null;
            // The item check runs before the recorder scope opens, so a missing item throws
            // without any scope being recorded.
            if (OutlookItem == null)
                throw new MemberAccessException("NO Outlook-item given!");

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.ProvideAttachments, instance: this))
            {
                // The collection is read once and handed to Nar in the finally block, whether or
                // not enumeration fails.
                Microsoft.Office.Interop.Outlook.Attachments aci = OutlookItem.Attachments;
                recorder.RecordInformation($"attachments: {aci?.Count.ToString() ?? "<null>"}");
                try
                {
                    if ((aci != null) && (aci.Count > 0))
                    {
                        foreach (Microsoft.Office.Interop.Outlook.Attachment item in aci)
                        {
                            // Embedded OLE objects are skipped. For example, an item with three
                            // attachments, one of them OLE, yields a list of two adapters.
                            if (item.Type == Microsoft.Office.Interop.Outlook.OlAttachmentType.olOLE)
                            {
                                recorder.RecordInformation($"attachment SKIPPED (OLE-object)");
                                continue;
                            }

                            // The native attachment is kept inside the adapter, so it is not
                            // passed to Nar here; the returned adapters still depend on it.
                            var attadap = new AttachmentAdapter
                            {
                                NativeAttachment = item
                            };

                            if (attachments == null)
                                attachments = new List<IOfficeAttachmentAdapter>();

                            attachments.Add(attadap);
                        }
                    }
                    else
                    {
                        recorder.RecordInformation("NO attachments!");
                    }
                }
                finally
                {
                    Nar(aci);
                }
                recorder.RecordInformation($"result = {attachments?.Count.ToString() ?? "<null>"}");
            }
            // The cast succeeds because List<T> implements IReadOnlyList<T>, and a null result
            // stays null.
            return (IReadOnlyList<IOfficeAttachmentAdapter>)attachments;
        }

        /// <inheritdoc/>
        public void AddNewAttachment(string fullName, string displayName)
        {
            // Argument checks run in order: empty full name, then empty display name, then whether
            // the file exists. All of them run before any Outlook call or recorder scope.
            if (string.IsNullOrEmpty(fullName))
                throw new ArgumentNullException("fullName", "NO fullname given!");
            if (string.IsNullOrEmpty(displayName))
                throw new ArgumentNullException("displayName", "NO displayName given!");
            if (!File.Exists(fullName))
                throw new ArgumentException($"phys. file {fullName} does NOT EXIST!", "fullName");

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.AddNewAttachment, $"{fullName} | {displayName}", instance: this))
            {
                Microsoft.Office.Interop.Outlook.Attachments attachments = null;
                Microsoft.Office.Interop.Outlook.Attachment addedAttachment = null;
                try
                {
                    attachments = OutlookItem.Attachments;
                    int countBefore = attachments.Count;
                    recorder.RecordInformation($"attachments-count PRIOR TO adding = {countBefore}");

                    // olByValue attaches a copy of the file's content. The position is one past
                    // the current count, so an item with 2 attachments gets the new one at
                    // position 3, the end of the 1-based collection.
                    addedAttachment = attachments.Add(fullName, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, (countBefore + 1), displayName);
                    recorder.RecordInformation($"attachment ADDED = {(addedAttachment != null ? "OK" : "<null>")}");

                    int countAfter = attachments.Count;
                    recorder.RecordInformation($"attachments-count AFTER adding = {countAfter}");
                }
                catch (Exception ex)
                {
                    // System exceptions are rethrown unrecorded. Any other failure is recorded and
                    // then rethrown as well, so callers always see the error.
                    if (ex.IsSystemException())
                        throw;

                    DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.AddNewAttachment, null, ex);
                    throw;
                }
                finally
                {
                    // The added attachment is released before the collection that produced it;
                    // both may be null if Add or the collection access failed.
                    Nar(addedAttachment);
                    Nar(attachments);
                }
            }
        }

        /// <inheritdoc/>
        /// <remarks>
        /// current limitation:
        /// property is only removed from NATIVE OUTLOOK-ITEM!!!
        /// </remarks>
        public void RemoveProperty(string propertyKey)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.RemoveProperty, propertyKey, instance: this))
            {
                // A null or empty key makes the call a no-op apart from the recorder scope.
                if (!string.IsNullOrEmpty(propertyKey))
                {
                    Microsoft.Office.Interop.Outlook.UserProperties ups = null;
                    try
                    {
                        ups = OutlookItem.UserProperties;
                        if (ups != null)
                        {
                            int foundPos = -1;
                            // UserProperties is 1-based, so the loop runs from 1 to Count. With
                            // properties A, B, C and key "b", the match is found at position 2.
                            for (int upc = 1; upc <= ups.Count; upc++)
                            {
                                Microsoft.Office.Interop.Outlook.UserProperty up = null;
                                try
                                {
                                    up = ups[upc];
                                    if (string.Equals(up?.Name, propertyKey, StringComparison.OrdinalIgnoreCase))
                                    {
                                        recorder.RecordInformation($"property '{propertyKey}' FOUND at pos {upc}");
                                        foundPos = upc;
                                        break;
                                    }
                                }
                                finally
                                {
                                    // Every probed property, including the matching one, is passed
                                    // to Nar. The removal below works by index, so the released
                                    // wrapper is not needed again.
                                    if (up != null)
                                        Nar(up);
                                }
                            }
                            if (foundPos > 0)
                            {
                                // Removal and saving happen only when a match was found. The item
                                // is saved right away so the removal persists without a separate
                                // Save call.
                                ups.Remove(foundPos);
                                recorder.RecordInformation($"property '{propertyKey}' REMOVED at pos {foundPos}");
                                OutlookItem.Save();
                                recorder.RecordInformation("item SAVED!");
                            }
                        }
                        else
                        {
                            recorder.RecordInformation("could NOT get get user-properties");
                        }
                    }
                    catch (Exception ex)
                    {
                        // As in AddNewAttachment, non-system failures here are recorded and then
                        // rethrown, so the caller sees that removal failed.
                        if (ex.IsSystemException())
                            throw;

                        DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.RemoveProperty, null, ex);
                        throw;
                    }
                    finally
                    {
                        if (ups != null)
                            Nar(ups);
                    }
                }
            }
        }

        #endregion

        #region properties

        /// <inheritdoc/>
        public override IOfficeApplicationAdapter ApplicationAdapter { get; set; }

        /// <inheritdoc/>
        public override object NativeDocument
        {
            // NativeDocument is the only public way to set the dynamic item; any object is
            // accepted, and its members are resolved only when used.
            get { return OutlookItem; }
            set { OutlookItem = value; }
        }

        /// <inheritdoc/>
        public override string FullPath
        {
            get
            {
                // FullFileName always returns an empty string, so this getter always returns null,
                // with or without an item.
                string fpath = null;
                if (OutlookItem != null)
                {
                    var file = FullFileName;
                    if (!string.IsNullOrEmpty(file))
                    {
                        fpath = Path.GetDirectoryName(file);
                    }
                }
                return fpath;
            }
        }

        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                // Name is the item's subject. This reads the item without a null check, so it
                // fails at runtime when no item is set.
                return GetSubject();
            }
        }

        /// <inheritdoc/>
        public override string FullFileName => string.Empty;

        /// <inheritdoc/>
        public override bool Modified
        {
            get
            {
                // Modified is the inverse of the item's Saved flag, and it is false when no item
                // is set.
                bool modified = false;
                if (OutlookItem != null)
                {
                    modified = !OutlookItem.Saved;
                }
                return modified;
            }
            set
            {
                if (OutlookItem != null)
                {
                    // Setting Modified to true clears Saved; with no item the assignment is
                    // ignored.
                    OutlookItem.Saved = !value;
                }
            }
        }

        /// <inheritdoc/>
        public override bool ReadOnly => true;

        /// <inheritdoc/>
        public override bool HasMacros => false;

        /// <inheritdoc/>
        public override void SaveAs(string saveFullName, bool beAwareOfMacros = false)
        {
            // The checks run before anything else: an empty target throws ArgumentNullException,
            // and a missing item throws MemberAccessException.
            if (string.IsNullOrEmpty(saveFullName))
                throw new ArgumentNullException("saveFullName", "NO save-as fullname given!");
            if (OutlookItem == null)
                throw new MemberAccessException("NO native Outlook-item!");

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.SaveAs, saveFullName, instance: this))
            {
                try
                {
                    // guard: pre-call file-exists-check...
                    GuardFileDoesAlreadyExist(saveFullName, delete: true);

                    // Because FullPath is always null for this adapter, this branch always records
                    // "Logical document!".
                    recorder.RecordInformation(string.IsNullOrEmpty(FullPath) ? "Logical document!" : $"NO Logical document! = '{FullPath}'");

                    ///////////////////////////////////////////////////
                    //// guarded native operation
                    using (var guard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
                    {
                        // The native save runs through GuardSaveAsAction inside the scope obtained
                        // from NativeSaveAsGuardian, so both the save and the marking below happen
                        // while that guard is held.
                        GuardSaveAsAction(NativeSaveAs, saveFullName, beAwareOfMacros);

                        // After the save, AddUserProperty sets a yes/no user property on the item
                        // to the string "True". This is the archived marker; it is created if
                        // absent and overwritten if present.
                        recorder.RecordInformation($"SaveAs DONE ({saveFullName})");

                        //// add new prop to mark: item archived!
                        AddUserProperty("SaperionOiIsArchived", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olYesNo, true.ToString());
                    }
                    ///////////////////////////////////////
                }
                catch (Exception ex)
                {
                    // System exceptions propagate as they are; others are recorded and rethrown,
                    // so SaveAs failures always reach the caller.
                    if (ex.IsSystemException())
                        throw;

                    DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.SaveAs, null, ex);
                    throw;
                }
            }
        }

        /// <inheritdoc/>
        public override void Save()
        {
            // Save needs an item because the recorder scope text below reads its Subject.
            if (OutlookItem == null)
                throw new MemberAccessException("NO native Outlook-item!");

            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.Save, text: OutlookItem.Subject, traceCategory: null, instance: this))
            {
                try
                {
                    // FullFileName is always empty here, and the guard is told not to throw.
                    GuardFileDoesAlreadyExist(FullFileName, delete: false);

                    //// guarded native saving
                    GuardSaveAction(NativeSave);

                    // After GuardSaveAction runs NativeSave, !Modified equals the item's Saved
                    // flag, so the log shows whether Outlook now considers the item saved.
                    recorder.RecordInformation($"SAVE done -> {!Modified}");
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                        throw;

                    DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.Save, null, ex);
                    throw;
                }
            }
        }

        /// <inheritdoc/>
        public override void Close()
        {
            if (OutlookItem == null)
                throw new MemberAccessException("NO native Outlook-item!");

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.Close, instance: this))
            {
                try
                {
                    try
                    {
                        // The subject is read in its own try, so a failure there is recorded and
                        // closing continues.
                        string subj = OutlookItem.Subject;
                        recorder.RecordInformation($"subject = {subj}");
                    }
                    catch (Exception cse)
                    {
                        if (cse.IsSystemException())
                            throw;

                        DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.Close, null, cse);
                        recorder.RecordInformation("NO subject could be retrieved!");
                    }

                    //// check for EMA-mail:
                    try
                    {
                        // Items carrying a DOCID user property are closed with olDiscard, so any
                        // pending changes are dropped without saving.
                        if (OutlookHelper.IsUserPropertyPresent(OutlookItem, "DOCID"))
                        {
                            ///////////////
                            //// EMA-case:
                            recorder.RecordInformation("> EMA-mail!");
                            OutlookItem.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                        }
                        else
                        {
                            //// normal case:

                            //// try to close silent without interaction...
                            try
                            {
                                recorder.RecordInformation("> NO EMA-mail!");
                                // Other items first try olSave so they close without prompting. If
                                // that throws a non-system exception, they are closed again with
                                // olDiscard.
                                OutlookItem.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olSave);
                            }
                            catch (Exception innerEx) when (!innerEx.IsSystemException())
                            {
                                OutlookItem.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                                recorder.RecordInformation("CLOSED with DISCARD!");
                            }
                        }
                        recorder.RecordInformation("Outlook-item CLOSED!");
                    }
                    catch (Exception ex)
                    {
                        if (ex.IsSystemException())
                            throw;

                        // Non-system failures while closing, including from the discard fallback,
                        // are recorded and swallowed, so Close does not throw for them.
                        DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.Close, null, ex);
                        recorder.RecordInformation("CLOSE aborted due to exception!");
                    }
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                        throw;

                    DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.Close, null, ex);
                }
            }
        }

        /// <inheritdoc/>
        public override string GetDocumentSaveExtension()
        {
            // The extension is always ".MSG" and does not depend on the SaveFormat setting used by
            // NativeSaveAs.
            return ".MSG";
        }

        /// <inheritdoc/>
        public override void ToggleEvents(bool enableEvents)
        {
        }

        /// <inheritdoc/>
        public override string GetProperty(string propertyName, out bool propertyProcessed)
        {
            string result = null;
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("propertyName", "NO valid property-name given!");

            // The out flag is set to false before the scope opens. An empty name throws earlier,
            // before the flag is assigned, which is allowed because the method exits by exception.
            propertyProcessed = false;
            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.GetProperty, propertyName, instance: this))
            {
                Microsoft.Office.Interop.Outlook.UserProperties ups = null;
                Microsoft.Office.Interop.Outlook.UserProperty up = null;
                try
                {
                    if (OutlookItem != null)
                    {
                        //// guarded operation
                        ups = OutlookItem.UserProperties;
                        // Find looks the name up among the item's user properties; a null
                        // collection or no match leaves up as null.
                        up = ups?.Find(propertyName, Type.Missing);
                        if (up != null)
                        {
                            // The value is converted to its text form, so a non-text property
                            // such as a yes/no flag gives its string representation.
                            result = up.Value?.ToString();
                            recorder.RecordInformation($"user-property '{propertyName}' FOUND");
                            propertyProcessed = true;
                        }
                        else
                        {
                            recorder.RecordInformation($"NO user-property '{propertyName}' found!");
                        }
                    }
                    else
                    {
                        recorder.RecordInformation("ERROR: NO OutlookItem (<null>)!");
                    }
                }
                finally
                {
                    // Both wrappers go to Nar on every path, the property before its collection,
                    // even when either is null.
                    Nar(up);
                    Nar(ups);
                }

                recorder.SetScopeReturnValue($"property processed = {propertyProcessed} | value = {result}");
            }

            return result;
        }

        /// <inheritdoc/>
        public override string GetField(string fieldName, out bool fieldProcessed)
        {
            string result = null;
            if (string.IsNullOrEmpty(fieldName))
                throw new ArgumentNullException("fieldName", "NO valid field-name given!");

            fieldProcessed = false;
            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.GetField, fieldName, instance: this))
            {
                // Any item that is not a MailItem returns null with fieldProcessed left false,
                // before any strategy is consulted.
                if (!(OutlookItem is Microsoft.Office.Interop.Outlook.MailItem))
                {
                    recorder.RecordInformation("at the moment, pre-selection is ONLY SUPPORTED for MAIL-item!");
                    return null;
                }

                Func<string, string> strategyOperator = null;
                string strategyData = null;

                ////
                //// strategy-lookup
                if (FieldValueStrategies.ContainsKey(fieldName.ToLower(CultureInfo.CurrentCulture)))
                {
                    // The key is lowercased with the current culture, the same way the table keys
                    // were built, which makes lookup case-insensitive. For example, "ReceivedDate"
                    // and "receiveddate" both find the "receiveddate" entry.
                    var strategy = FieldValueStrategies[fieldName.ToLower(CultureInfo.CurrentCulture)];
                    // A null tuple is recorded as missing and leaves strategyOperator null, so the
                    // call ends unprocessed.
                    if (strategy != null)
                    {
                        strategyData = strategy.Item1;
                        strategyOperator = strategy.Item2;
                        
                        recorder.RecordInformation($"strategy-data: {strategyData} | {(strategyOperator != null ? "OK" : "<null>")}");
                    }
                    else
                    {
                        recorder.RecordInformation($"NO strategy-data for {fieldName} -> MISSING");
                    }
                }

                /////
                //// strategy-operation
                if (strategyOperator != null)
                {
                    // Item1 is passed as the function's argument. For "BC", the table holds
                    // ("BCC", GetMailItemField), so this reads the mail's BCC property.
                    result = strategyOperator(strategyData);
                    recorder.RecordInformation($"strategy EXECUTED : {result}");
                    fieldProcessed = true;
                }
                else
                {
                    recorder.RecordInformation($"NO field-value-strategy for {fieldName}");
                }
                recorder.SetScopeReturnValue($"property processed = {fieldProcessed} | value = {result}");
            }

            return result;
        }

        /// <inheritdoc/>
        public override void Delete()
        {
            // The scope text only records whether an item is present; with no item, Delete does
            // nothing.
            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.Delete, $"Outlook-item = {(OutlookItem != null ? "Ok" : "<null>")}", instance: this))
            {
                //// guarded operation
                try
                {
                    if (OutlookItem != null)
                    {
                        recorder.RecordInformation($"deleting item '{OutlookItem.Subject}'...");
                        OutlookItem.Delete();
                        recorder.RecordInformation("Outlook-item DELETED!");
                    }
                }
                catch (Exception ex) when (!ex.IsSystemException())
                {
                    // The exception filter lets system exceptions propagate, while other delete
                    // failures are recorded and swallowed.
                    DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.Delete, null, ex);
                }
            }
        }

        #endregion

        #region dispose logic IDisposable

        /// <summary>
        /// disposing
        /// </summary>
        public override event EventHandler Disposed;

        /// <summary>
        /// dispose any other resources in this instance (other disposables, maps etc)
        /// </summary>
        public sealed override void Dispose()
        {
            // The finalizer is suppressed after disposal.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // IsDisposed makes repeated calls no-ops, so Disposed is raised at most once.
            if (!IsDisposed)
            {
                // Setting NativeDocument to null clears OutlookItem through its setter; the
                // Outlook item itself is not closed or deleted.
                NativeDocument = null;
                ApplicationAdapter = null;
                if (disposing)
                {
                    // Subscribers are notified only on the disposing path, which is the only path
                    // Dispose() uses.
                    Disposed?.Invoke(this, EventArgs.Empty);
                }
                IsDisposed = true;
            }
        }
        #endregion

        #region private methods

        private string GetSubject()
        {
            // There is no null check, so with no item the dynamic member access fails at runtime.
            return OutlookItem.Subject;
        }

        private void AddUserProperty(string propertyName, Microsoft.Office.Interop.Outlook.OlUserPropertyType propertyType, string propertyValue)
        {
            if (OutlookItem == null)
                throw new MemberAccessException("NO native Outlook-item!");
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("propertyName", "NO property-name given!");

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.AddUserProperty, $"{propertyName} | {propertyValue}", instance: this))
            {
                Microsoft.Office.Interop.Outlook.UserProperties ups = null;
                Microsoft.Office.Interop.Outlook.UserProperty up = null;
                try
                {
                    ups = OutlookItem.UserProperties;
                    // This is find-or-add: an existing property of the same name is reused and
                    // only its value is overwritten, so repeated calls do not create duplicates.
                    up = ups.Find(propertyName, Type.Missing);
                    if (up == null)
                    {
                        // The third argument, false, adds the property to the item only and not to
                        // the folder's fields.
                        up = ups.Add(propertyName, propertyType, false, Type.Missing);
                        recorder.RecordInformation($"property '{propertyName}' ADDED!");
                    }
                    if (up != null)
                    {
                        // The value is always assigned as a string. For the yes/no marker set in
                        // SaveAs this is "True".
                        up.Value = propertyValue;
                        recorder.RecordInformation("property-value SET");
                    }
                }
                catch (Exception ex)
                {
                    // Non-system failures are recorded and swallowed, so a failed marking does not
                    // make SaveAs fail.
                    if (ex.IsSystemException())
                        throw;

                    DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.AddUserProperty, null, ex);
                }
                finally
                {
                    Nar(up);
                    Nar(ups);
                }
            }
        }

        private void NativeSave()
        {
            try
            {
                // The item is saved in place; Outlook clears its Saved flag afterwards, which Save
                // reports through Modified.
                OutlookItem.Save();
                DmsRecorder.RecordInformation(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.NativeSave, "Save SUCCESSFULLY DONE!");
            }
            catch (Exception ex)
            {
                if (ex.IsSystemException())
                    throw;

                // A non-system failure is logged with a note that it is no error in EMA context,
                // then recorded and swallowed, so Save does not throw for it.
                DmsRecorder.RecordInformation(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.NativeSave, "----- following exception is NO ERROR in EMA-context -----");
                DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.NativeSave, null, ex);
            }
        }

        private void NativeSaveAs(string saveAsFullFileName, bool beAwareOfMacros = false)
        {
            // olMSGUnicode is used when the setting is empty or cannot be parsed.
            var saveFormat = Microsoft.Office.Interop.Outlook.OlSaveAsType.olMSGUnicode;

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.NativeSaveAs, saveAsFullFileName, instance: this))
            {
                try
                {
                    string saveFormatSettings = SettingsService.OiSettings.OutlookSettings.SaveFormat;
                    if (!string.IsNullOrEmpty(saveFormatSettings))
                    {
                        // Enum.TryParse is case-sensitive here. "olMSG" selects olMSG, while "msg"
                        // fails to parse and falls back to olMSGUnicode.
                        if (!Enum.TryParse(saveFormatSettings, out saveFormat))
                            saveFormat = Microsoft.Office.Interop.Outlook.OlSaveAsType.olMSGUnicode;
                    }
                    // The raw setting text is logged, not the format actually chosen, so an empty
                    // entry in the log means the default was used.
                    recorder.RecordInformation($"saveFormat = {saveFormatSettings}");

                    // The item is written to the given path in the chosen format.
                    OutlookItem.SaveAs(saveAsFullFileName, saveFormat);
                    recorder.RecordInformation("native SaveAs DONE!");
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                        throw;

                    // Non-system failures are recorded and rethrown, so SaveAs does not go on
                    // as if the save-as had succeeded.
                    DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.NativeSaveAs, null, ex);
                    throw;
                }
            }
        }

        private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> FieldValueStrategies
        {
            get
            {
                // The table is built on first use and then reused for the lifetime of the adapter.
                // Each key is lowercased with the current culture, matching the lookup in
                // GetField.
                if (_fieldValueStrategies == null)
                {
                    _fieldValueStrategies = new Dictionary<string, Tuple<string, Func<string, string>>>
                    {
                        //// see: https://docs.microsoft.com/en-us/previous-versions/office/outlook-visual-basic/aa210857(v=office.11)
                        ["AttachmentsCount".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, GetAttachmentsCount),
                        ["BC".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("BCC", GetMailItemField),
                        ["BCC".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("BCC", GetMailItemField),
                        ["Body".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, (string fieldName) => OutlookItem.Body),
                        ["CC".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("CC", GetMailItemField),
                        ["Categories".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, (string fieldName) => OutlookItem.Categories),
                        ["CreationDate".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("CreationDate", GetCreationTimePart),
                        ["CreationTime".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("CreationTime", GetCreationTimePart),
                        ["EntryID".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, (string fieldName) => OutlookItem.EntryID),
                        ["Flagstatus".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("FlagStatus", GetMailItemField),
                        ["Folder".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("Folder", GetParentFolderHierarchy),
                        ["Importance".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, (string fieldName) => OutlookItem.Importance.ToString()),
                        ["Parent".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, (string fieldName) => OutlookItem.Parent?.Name),
                        ["ReceivedDate".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("ReceivedDate", GetReceivedTimePartForMailAndMeeting),
                        ["ReceivedTime".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("ReceivedTime", GetReceivedTimePartForMailAndMeeting),
                        ["Recipients".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("Recipients", GetAllRecipients),
                        ["SenderName".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("SenderName", GetMailItemField),
                        ["Size".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, (string fieldName) => OutlookItem.Size.ToString(CultureInfo.CurrentCulture)),
                        ["To".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("To", GetMailItemField),
                        //// for file-naming purposes:
                        ["Subject".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, (string fieldName) => OutlookItem.Subject)
                    };
                }
                // Entries with a null Item1 are lambdas that ignore their argument and read the
                // dynamic item directly. "BC" and "BCC" both resolve to the BCC property, and the
                // Date/Time pairs share one function that picks the part from its argument.
                return _fieldValueStrategies;
            }
        }

        private string GetAttachmentsCount(string fieldName)
        {
            string result;
            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapterDetails, OpCodes.OutlookAdaptersModule.GetAttachmentsCount, instance: this))
            {
                Microsoft.Office.Interop.Outlook.Attachments atts = null;
                try
                {
                    atts = OutlookItem.Attachments;
                    // The count is formatted with the current culture. A null collection gives an
                    // empty string instead of "0".
                    result = atts?.Count.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                        throw;

                    DmsRecorder.RecordError(Reasons.OfficeAdapter, OpCodes.OutlookAdaptersModule.GetAttachmentsCount, null, ex);
                    // A non-system failure also yields an empty string, so callers cannot tell it
                    // apart from a null collection.
                    result = string.Empty;
                }
                finally
                {
                    Nar(atts);
                }
                recorder.SetScopeReturnValue($"attachments-count = {result}");
            }
            return result;
        }

        private string GetMailItemField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
                throw new ArgumentNullException(nameof(fieldName), "NO field-name given!");
            string result = null;

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapterDetails, OpCodes.OutlookAdaptersModule.GetMailItemField, fieldName, instance: this))
            {
                var mailItem = OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
                if (mailItem != null)
                {
                    // The named property is read by reflection on the mail item, so fieldName must
                    // match a public property name. A value that is not a string, such as an enum
                    // flag, comes back in its text form.
                    result = mailItem.GetType().InvokeMember(fieldName, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public, null, mailItem, null)?.ToString();
                    recorder.RecordInformation($"field-value retrieved for {fieldName}");
                }
                else
                {
                    recorder.RecordInformation("WARNING: current Outlook-item is NOT a mail-item!");
                }
                recorder.SetScopeReturnValue($"field = {fieldName} -> value = {result}");
            }
            return result;
        }

        private string GetCreationTimePart(string fieldName)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(fieldName))
                throw new ArgumentNullException(nameof(fieldName), "NO field-name given!");

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapterDetails, OpCodes.OutlookAdaptersModule.GetCreationTimePart, fieldName, instance: this))
            {
                // Future years are treated as invalid. Only the date part is replaced with today,
                // while the time part stays empty.
                DateTime ct = OutlookItem.CreationTime;
                // For example, a creation year later than the current one returns today's short
                // date for "CreationDate" but an empty string for "CreationTime".
                if ((ct.Year > DateTime.Now.Year) && string.Equals(fieldName, "CreationDate", StringComparison.OrdinalIgnoreCase))
                {
                    //// can only be built in standard-regional-settings mode ...
                    ct = DateTime.Now;
                }
                if (ct.Year <= DateTime.Now.Year)
                {
                    // "d" gives the short date and "T" the long time, both in the current culture.
                    // Any field name other than CreationDate is treated as the time part.
                    result = string.Equals(fieldName, "CreationDate", StringComparison.OrdinalIgnoreCase) ? $"{ct:d}" : $"{ct:T}";
                }
                recorder.SetScopeReturnValue($"{fieldName} -> {result}");
            }
            return result;
        }

        private string GetReceivedTimePartForMailAndMeeting(string fieldName)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(fieldName))
                throw new ArgumentNullException(nameof(fieldName), "NO field-name given!");
            // Only mail and meeting items are accepted; any other item type throws before a
            // recorder scope is opened.
            var mailItem = OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
            var meetingItem = OutlookItem as Microsoft.Office.Interop.Outlook.MeetingItem;
            if ((mailItem == null) && (meetingItem == null))
                throw new ArgumentNullException(nameof(fieldName), $"INVALID item-type for {fieldName}");

            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapterDetails, OpCodes.OutlookAdaptersModule.GetCreationTimePart, fieldName, instance: this))
            {
                // The same future-year rule as in GetCreationTimePart applies, keyed on
                // "ReceivedDate" and "ReceivedTime".
                DateTime ct = OutlookItem.ReceivedTime;
                if ((ct.Year > DateTime.Now.Year) && string.Equals(fieldName, "ReceivedDate", StringComparison.OrdinalIgnoreCase))
                {
                    //// can only be built in standard-regional-settings mode ...
                    ct = DateTime.Now;
                }
                if (ct.Year <= DateTime.Now.Year)
                {
                    result = string.Equals(fieldName, "ReceivedDate", StringComparison.OrdinalIgnoreCase) ? $"{ct:d}" : $"{ct:T}";
                }
                recorder.SetScopeReturnValue($"{fieldName} -> {result}");
            }
            return result;
        }

        private string GetParentFolderHierarchy(string fieldName)
        {
            string result;
            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapterDetails, OpCodes.OutlookAdaptersModule.GetParentFolderHierarchy, fieldName, instance: this))
            {
                // The item's parent folder starts the walk, and no name has been collected yet.
                var folder = OutlookItem.Parent;
                result = GetParentFolderName(folder, null);

                recorder.RecordInformation($"resulting folder = {result}");
            }
            return result;
        }

        private string GetParentFolderName(dynamic folder, string currentFolderName)
        {
            // The recursion prepends each folder name to the path built so far, so the result
            // reads from the outermost named folder down to the item's own folder.
            string parentFolderName = currentFolderName;
            if (folder != null)
            {
                if (folder.Parent != null)
                {
                    bool hasNamedParent = false;
                    try
                    {
                        // If the parent's Name is empty or reading it throws a non-system
                        // exception, hasNamedParent stays false and the walk stops at this folder.
                        hasNamedParent = !string.IsNullOrEmpty(folder.Parent.Name);
                    }
                    catch (Exception ex)
                    {
                        if (ex.IsSystemException())
                            throw;

                        //// nth to do, but ...
                    }
                    // For example, Inbox under a root named "Mailbox", whose own parent has no
                    // readable name, gives "Inbox" first and then "Mailbox\Inbox".
                    parentFolderName = !string.IsNullOrEmpty(parentFolderName) ? $"{folder.Name}\\{parentFolderName}" : folder.Name;
                    if (hasNamedParent)
                    {
                        parentFolderName = GetParentFolderName(folder.Parent, parentFolderName);
                    }
                    // Each folder visited is passed to Nar once its name and parent have been
                    // read, including the folder passed in from GetParentFolderHierarchy.
                    Nar(folder);
                }
                else
                {
                    // A folder with no parent is prefixed with a backslash separator even when
                    // nothing has been collected yet.
                    parentFolderName = $"{folder.Name}\\{parentFolderName}";
                }
            }
            return parentFolderName;
        }

        private string GetAllRecipients(string fieldName)
        {
            string result = null;
            using (var recorder = DmsRecorder.RecordScope(Reasons.OfficeAdapterDetails, OpCodes.OutlookAdaptersModule.GetAllRecipients, fieldName, instance: this))
            {
                var mailItem = OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
                if (mailItem != null)
                {
                    Microsoft.Office.Interop.Outlook.Recipients recpts = null;
                    try
                    {
                        // Recipient names are joined with "; " in collection order. For example,
                        // two recipients A and B give "A; B", and a mail with none gives an empty
                        // string.
                        recpts = mailItem.Recipients;
                        var sb = new StringBuilder();
                        foreach (Microsoft.Office.Interop.Outlook.Recipient item in recpts)
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append("; ");
                            }
                            sb.Append(item.Name);
                            // Each recipient is released right after its name is appended, and the
                            // collection is released in the finally block.
                            Nar(item);
                        }
                        result = sb.ToString();
                    }
                    finally
                    {
                        Nar(recpts);
                    }
                }
                else
                {
                    recorder.RecordInformation("WARNING: Outlook-item is NO mail-item!");
                }
                recorder.SetScopeReturnValue($"recipients = {result}");
            }
            return result;
        }

        #endregion

        #region private properties

        /// <summary>
        /// Outlook items expose no document properties through this adapter, so this is always
        /// null.
        /// </summary>
        protected override Microsoft.Office.Core.DocumentProperties DocumentProperties => null;
        /// <summary>
        /// The item is held as dynamic, so every member access is bound at runtime. A member the
        /// actual item type lacks fails only when it is reached.
        /// </summary>
        private dynamic OutlookItem { get; set; }
        /// <summary>
        /// IsDisposed is set once by Dispose(bool) and checked there to skip later calls.
        /// </summary>
        private bool IsDisposed { get; set; }

        #endregion
    }
}
