/*
 * Decides which attachments of a mail go into the archive and handles their files on disk.
 * SelectAttachments gets the attachments from the document adapter, which must also be an
 * IOfficeDocumentAttachmentProvider. It then narrows them through a selection dialog service or
 * through an extension list from the mail profile, and stores the result in
 * oiDocument.OutlookData.Attachments. SaveAttachments reads that stored list, so a selection that
 * set it must run first; it clears and recreates an Attachments folder under the temporary path
 * and writes each attachment into it. RemoveAttachmentsPath deletes that folder and waits for the
 * deletion to take effect, and AddNewAttachment hands an existing file to the adapter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using static Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;



namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    #region the OI attachments-provider

    /// <summary>
    /// Apart from the lazily cached settings, the class keeps no state between calls; every method
    /// works only on its arguments, the recorder and the file system.
    /// </summary>
    [DmsService(typeof(IOiAttachmentsProvider))]
    public sealed class OiAttachmentsProvider : IOiAttachmentsProvider
    {
        #region attributes

        /// <summary>
        /// Folder name created under the temporary path; RemoveAttachmentsPath also uses it to tell
        /// whether it was handed this folder itself or its parent.
        /// </summary>
        private const string AttachmentsSubDir = "Attachments";


        /// <summary>
        /// Cache behind the Settings property; it stays null until the wait loop in
        /// RemoveAttachmentsPath first needs the delete timings.
        /// </summary>
        private OiSettings         _oiSettings;

        #endregion



        #region methods

        /// <summary>
        /// Sets oiDocument.OutlookData.Attachments only when the profile enables archiving and at
        /// least one attachment survives selection. In every other case the property is left
        /// exactly as it was: profile off, provider returning null or nothing, or dialog or filter
        /// returning null or an empty list.
        /// </summary>
        public void SelectAttachments(OiDocument oiDocument, OiProfileArchiveMail archiveMailProfile)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (archiveMailProfile == null)
            {
                throw new ArgumentNullException(nameof(archiveMailProfile), "NO archive-MAIL-profile!");
            }

            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException("NO document-adapter given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Neutral, 
                                                                  UseCaseBusiness3Module.SelectAttachments,
                                                                  null,
                                                                  null,
                                                                  this))
            {
                // if archiving attachements selected by profile
                if (archiveMailProfile.ArchiveAttachments == true)
                {
                    // Throws ArgumentException if the adapter is not an attachment provider, so
                    // enabling ArchiveAttachments requires an attachment-capable adapter.
                    IReadOnlyList<IOfficeAttachmentAdapter> selectedAttachments = AsAttachmentProvider(oiDocument.DocumentAdapter).ProvideAttachments();

                    scope.RecordInformation($"attachments = {selectedAttachments?.Count.ToString() ?? "<null>"}");

                    // if the provider returned attachments
                    if (selectedAttachments != null && selectedAttachments.Count > 0)
                    {
                        // if manual attachments-selection is selected 
                        if (archiveMailProfile.AttachmentSelection == true)
                        {
                            scope.RecordInformation("attachments selected MANUALLY (dialog)!");

                            // take the attachments selected by the dialog
                            selectedAttachments = SelectAttachmentsViaDialog(oiDocument, selectedAttachments);
                        }
                        else
                        {
                            // otherwise the attachments are selected automatically (the b/w-lists...)
                            scope.RecordInformation("attachments selected AUTOMATICALLY!");
                            // Returns null when the profile's rule is none of None, WhiteList or
                            // BlackList; the count check below treats that like an empty
                            // selection, so nothing is assigned.
                            selectedAttachments = CheckAttachmentsAgainstBlackWhiteLists(archiveMailProfile,
                                                                                         selectedAttachments);
                        }
                    }
                    else
                    {
                        scope.RecordInformation("attachment-provider returned NO attachments!");
                    }

                    // if any attachments are finally selected....
                    if (selectedAttachments != null && selectedAttachments.Count > 0)
                    {
                        // assign the OI-element!!
                        oiDocument.OutlookData.Attachments = selectedAttachments;

                        scope.RecordInformation($"{selectedAttachments.Count} SET!");
                    }
                }
                else
                {
                    scope.RecordInformation($"NO attachments archived (ArchiveAttachments = '{archiveMailProfile.ArchiveAttachments}')");
                }
            }
        }


        /// <summary>
        /// Precondition: oiDocument.OutlookData.Attachments must already be non-null, because its
        /// Count is read for the recorder text before any other work. SelectAttachments sets it
        /// only on a non-empty selection.
        /// </summary>
        public void SaveAttachments(string temporaryPath, OiDocument oiDocument)
        {
            if (string.IsNullOrEmpty(temporaryPath))
            {
                throw new ArgumentNullException(nameof(temporaryPath), "NO temporary-path given!");
            }

            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            using (DmsRecorder.RecordScope(Reasons.Neutral, 
                                           UseCaseBusiness3Module.SaveAttachments,
                                           $"{temporaryPath} | attachments-count: {oiDocument.OutlookData.Attachments.Count}",
                                           null,
                                           this))
            {
                // Any folder left by an earlier run is removed and a fresh one created, so the
                // folder afterwards holds only this document's attachments.
                string attachmentsPath = GuardAttachmentsSubDirectory(temporaryPath);

                SaveAttachmentsToAttachmentsPath(attachmentsPath, oiDocument);
            }
        }


        public void RemoveAttachmentsPath(string temporaryPath)
        {
            if (string.IsNullOrEmpty(temporaryPath))
            {
                throw new ArgumentNullException(nameof(temporaryPath), "NO temporary-path given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Neutral, 
                                                                  UseCaseBusiness3Module.RemoveAttachmentsPath,
                                                                  temporaryPath,
                                                                  null,
                                                                  this))
            {
                // The argument may be the parent or the folder itself. For example, "C:\Tmp"
                // becomes "C:\Tmp\Attachments", while "C:\Tmp\Attachments" is used unchanged.
                // The last folder name is compared case-sensitively, so "C:\Tmp\attachments" would get another
                // "Attachments" appended.
                string attachmentsPath = Path.GetFileName(temporaryPath) == AttachmentsSubDir ? temporaryPath 
                                                                                   : Path.Combine(temporaryPath, AttachmentsSubDir);
                scope.RecordInformation($"attachments-path to remove = {attachmentsPath}");

                // if attachments-path exists...
                if (Directory.Exists(attachmentsPath))
                {
                    // ... DELETE it
                    Directory.Delete(attachmentsPath, true);

                    scope.RecordInformation($"directory {attachmentsPath} DELETED!");


                    // the following strange lines are due to the 'Directory.Delete()'-operation does NOT always  
                    //   delete 'physically', so we got an internal 'abortion' (exception) when OI is starting to archive
                    //
                    // this means, we have to WAIT some seconds till the dir is REALLY being deleted (checked in the 
                    //   following loop: while-condition) -> TimeoutChecker for INTERVAL (waiting cycle)...

                    int intervalChecker = 0;

                    // Polls until the folder is gone, giving up after
                    // AttachmentPathDeleteRepeatCount sleeps. With a count of 3, at most three
                    // sleeps happen before the method returns silently even if the folder still
                    // exists; with 0 it returns at once. No exception signals that the wait ran
                    // out.
                    while (Directory.Exists(attachmentsPath))
                    {
                        // is the deletion-loop done?
                        if (intervalChecker >= Settings.OutlookSettings.AttachmentPathDeleteRepeatCount)
                        {
                            // exit the wait-cycle
                            return;
                        }

                        scope.RecordInformation($"trigger Directory.Delete wait cycle ({intervalChecker})");

                        // Settings is read on every cycle. If the settings service returned null,
                        // the property retries the read each time, because the ?? assignment only
                        // caches a non-null result.
                        Thread.Sleep(Settings.OutlookSettings.AttachmentPathDeleteTimeout);

                        // Incremented only after a sleep, so the counter equals the number of
                        // waits already done when compared against the repeat count.
                        intervalChecker++;
                    }
                }
                else
                {
                    scope.RecordInformation($"directory {attachmentsPath} does NOT EXIST!");
                }
            }
        }


        /// <summary>
        /// Validates all inputs and checks that the file really exists before any recording or
        /// adapter call. This way a missing file fails with an ArgumentException naming fullName
        /// instead of inside the adapter.
        /// </summary>
        public void AddNewAttachment(IOfficeDocumentAdapter documentAdapter, string fullName, string displayName)
        {
            if (documentAdapter == null)
            {
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");
            }

            if (string.IsNullOrEmpty(fullName))
            {
                throw new ArgumentNullException(nameof(fullName), "NO fullname given!");
            }

            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException(nameof(displayName), "NO displayName given!");
            }

            if (!File.Exists(fullName))
            {
                // throw an exception
                throw new ArgumentException($"phys. file {fullName} does NOT EXIST!", nameof(fullName));
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Neutral, 
                                                                  UseCaseBusiness3Module.AddNewAttachment,
                                                                  $"{displayName} -> {fullName}",
                                                                  null,
                                                                  this))
            {
                // The adapter does the actual adding; AsAttachmentProvider throws
                // ArgumentException if this adapter cannot take attachments.
                AsAttachmentProvider(documentAdapter).AddNewAttachment(fullName, displayName);

                scope.RecordInformation($"attachment {displayName} ADDED!");
            }
        }

        #endregion



        #region helpers 

        #region settings-read

        /// <summary>
        /// Reads the settings from IOiSettingsService on first use and keeps them. If the service
        /// is not registered, the result is null and nothing is cached, so the next access asks
        /// again.
        /// </summary>
        private OiSettings Settings => _oiSettings ?? (_oiSettings = DmsServiceProvider.GetService<IOiSettingsService>()?.ReadOiSettings());

        #endregion


        /// <summary>
        /// Single place where a document adapter is narrowed to its attachment-provider role.
        /// SelectAttachments and AddNewAttachment both go through it, so they reject the same
        /// adapters the same way.
        /// </summary>
        private IOfficeDocumentAttachmentProvider AsAttachmentProvider(IOfficeDocumentAdapter documentAdapter)
        {
            if (documentAdapter == null)
            {
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adater given!");
            }

            // Type test and cast in one step; the same adapter object is returned, only seen
            // through the provider interface.
            if (documentAdapter is IOfficeDocumentAttachmentProvider provider)
            {
                return provider;
            }

            throw new ArgumentException("given document-adapter is NOT an attachment-provider!");
        }


        /// <summary>
        /// Always returns temporaryPath combined with "Attachments", not the path
        /// RemoveAttachmentsPath computed. If temporaryPath already ends with "Attachments", that
        /// folder is deleted and a nested "Attachments" folder is created inside it.
        /// </summary>
        private string GuardAttachmentsSubDirectory(string temporaryPath)
        {
            if (string.IsNullOrEmpty(temporaryPath))
            {
                throw new ArgumentNullException(nameof(temporaryPath), "NO temporary-path given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Neutral, 
                                                                  UseCaseBusiness3Module.GuardAttachmentsSubDirectory,
                                                                  temporaryPath,
                                                                  null,
                                                                  this))
            {
                // remove the separate attachments-path (created in previous run)
                RemoveAttachmentsPath(temporaryPath);

                scope.RecordInformation("path REMOVED!");

                // Built after the removal, so the path returned to SaveAttachments is the one to
                // be recreated.
                string attachmentsPath = Path.Combine(temporaryPath, AttachmentsSubDir);

                scope.RecordInformation($"attachments-path = {attachmentsPath}");

                // The folder can still exist here if RemoveAttachmentsPath ran out of wait cycles;
                // creation is then skipped and older files stay next to the new ones.
                if (!Directory.Exists(attachmentsPath))
                {
                    Directory.CreateDirectory(attachmentsPath);

                    scope.RecordInformation("attachments-path CREATED!");
                }

                scope.SetScopeReturnValue(attachmentsPath);

                return attachmentsPath;
            }
        }


        /// <summary>
        /// Expects the folder to exist already, which GuardAttachmentsSubDirectory ensures when
        /// called through SaveAttachments. Writes every attachment of the document in list order.
        /// </summary>
        private void SaveAttachmentsToAttachmentsPath(string attachmentsPath, OiDocument oiDocument)
        {
            if (string.IsNullOrEmpty(attachmentsPath))
            {
                throw new ArgumentNullException(nameof(attachmentsPath), "NO attachments-path given!");
            }

            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (!Directory.Exists(attachmentsPath))
            {
                throw new ArgumentException("attachments-path does NOT EXIST!", nameof(attachmentsPath));
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Neutral, 
                                                                  UseCaseBusiness3Module.SaveAttachmentsToAttachmentsPath,
                                                                  $"attachments-count = {oiDocument.OutlookData.Attachments.Count} | {attachmentsPath}",
                                                                  null,
                                                                  this))
            {
                if (oiDocument.OutlookData.Attachments.Count > 0)
                {
                    foreach (var attachment in oiDocument.OutlookData.Attachments)
                    {
                        // Each attachment writes itself into the folder. An exception from one
                        // attachment ends the loop, so later attachments are not saved.
                        attachment.SaveAsFile(attachmentsPath);

                        scope.RecordInformation($"attachment '{attachment.DisplayName}' SAVED");
                    }
                }
                else
                {
                    scope.RecordInformation("NO attachments to save!");
                }
            }
        }


        /// <summary>
        /// Delegates the choice to the registered IOiAttachmentSelectionDialog. The offered list
        /// and the document adapter go in, and the dialog's returned list comes back unchanged.
        /// </summary>
        private IReadOnlyList<IOfficeAttachmentAdapter> SelectAttachmentsViaDialog(OiDocument oiDocument, IReadOnlyList<IOfficeAttachmentAdapter> attachments)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException("NO document-adapter given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Neutral, 
                                                                  UseCaseBusiness3Module.SelectAttachmentsViaDialog,
                                                                  null,
                                                                  null,
                                                                  this))
            {
                // The ?. yields null when no dialog component is registered. SelectAttachments
                // then assigns nothing, as it does when the dialog returns null itself.
                IReadOnlyList<IOfficeAttachmentAdapter> selectedAttachments = DmsServiceProvider.GetServiceComponent<IOiAttachmentSelectionDialog>()
                                                                                                ?.SelectAttachments(oiDocument.DocumentAdapter, attachments);

                scope.SetScopeReturnValue($"{selectedAttachments?.Count.ToString() ?? "<null>"}");

                return selectedAttachments;
            }
        }


        /// <summary>
        ///   using the attachments black/white-lists
        /// </summary>
        private IReadOnlyList<IOfficeAttachmentAdapter> CheckAttachmentsAgainstBlackWhiteLists(OiProfileArchiveMail archiveMailProfile, IReadOnlyList<IOfficeAttachmentAdapter> attachments)
        {
            // Starts as null so that an unknown rule or an empty input list returns null rather
            // than an empty list. The two list rules always produce a list, possibly empty.
            IList<IOfficeAttachmentAdapter> checkedAttachments = null;

            if (archiveMailProfile == null)
            {
                throw new ArgumentNullException(nameof(archiveMailProfile), "NO archive-mail-profile given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Neutral, 
                                                                  UseCaseBusiness3Module.CheckAttachmentsAgainstBlackWhiteLists,
                                                                  null,
                                                                  null,
                                                                  this))
            {
                // attachments must not be null; SelectAttachments only calls here after checking
                // for a non-null, non-empty list.
                if (attachments.Count > 0)
                {
                    // None keeps every attachment; ToList copies the input, so the result is
                    // independent of the provider's list.
                    if (archiveMailProfile.AttachmentsRule == AttachmentsRuleType.None)
                    {
                        // add all attachments
                        checkedAttachments = attachments.ToList();
                    }
                    else if (archiveMailProfile.AttachmentsRule == AttachmentsRuleType.WhiteList)
                    {
                        checkedAttachments = CheckAgainstAttachmentList(archiveMailProfile, 
                                                                        attachments, 
                                                                        scope, 
                                                                        (mailProfile, extension, attachment, innerScope, theAttachments) => 
                        {
                            innerScope.RecordInformation("doing WHITELIST-check!");

                            // Whitelist keeps an attachment when its extension equals an entry of
                            // the list, ignoring case and a leading "*." or ".". With list
                            // "pdf;docx", "DOC" does not pass, and an empty extension never passes.
                            if (ListContainsExtension(mailProfile.AttachmentsList, extension))
                            {
                                theAttachments.Add(attachment);
                                innerScope.RecordInformation($"attachment {attachment.FileName} ADDED!");
                            }
                            else
                            {
                                innerScope.RecordInformation($"{extension} NOT contained!");
                            }
                        });

                    }
                    else if (archiveMailProfile.AttachmentsRule == AttachmentsRuleType.BlackList)
                    {
                        checkedAttachments = CheckAgainstAttachmentList(archiveMailProfile, 
                                                                        attachments, 
                                                                        scope, 
                                                                        (mailProfile, extension, attachment, innerScope, theAttachments) => 
                        {
                            innerScope.RecordInformation("doing BLACKLIST-check!");

                            // Blacklist is the exact inverse of the whitelist test. With list
                            // "exe;bat", a ".EXE" file is dropped and a ".pdf" file kept. A file
                            // without extension is always kept, because it matches no entry.
                            if (!ListContainsExtension(mailProfile.AttachmentsList, extension))
                            {
                                theAttachments.Add(attachment);
                                innerScope.RecordInformation($"attachment {attachment.FileName} ADDED!");
                            }
                            else
                            {
                                innerScope.RecordInformation($"{extension} IS contained!");
                            }
                        });
                    }
                    else
                    {
                        scope.RecordInformation("NO VALID attachment-rule -> NO result!");
                    }
                }
                else
                {
                    scope.RecordInformation("NO attachments to check (0)");
                }

                scope.SetScopeReturnValue($"{checkedAttachments?.Count.ToString() ?? "<null>"}");

                // Both branches that produce a result store a List<T>, which implements
                // IReadOnlyList<T>. The cast therefore yields the list itself, or null when
                // checkedAttachments stayed null.
                return checkedAttachments as IReadOnlyList<IOfficeAttachmentAdapter>;
            }              
        }


        /// <summary>
        /// Shared loop for the whitelist and blacklist rules. It reduces each file name to its
        /// extension without the leading period and lets filterLogic decide whether to add the
        /// attachment to the list it receives. The returned list is never null.
        /// </summary>
        private static IList<IOfficeAttachmentAdapter> CheckAgainstAttachmentList(OiProfileArchiveMail archiveMailProfile, 
                                                                                  IReadOnlyList<IOfficeAttachmentAdapter> attachments, 
                                                                                  IRecorderScope scope, 
                                                                                  Action<OiProfileArchiveMail, 
                                                                                         string, 
                                                                                         IOfficeAttachmentAdapter, 
                                                                                         IRecorderScope, 
                                                                                         IList<IOfficeAttachmentAdapter>> filterLogic)
        {
            IList<IOfficeAttachmentAdapter> checkedAttachments = new List<IOfficeAttachmentAdapter>();

            if (archiveMailProfile == null)
            {
                throw new ArgumentNullException(nameof(archiveMailProfile), "NO archive-mail profile given!");
            }

            // An empty or missing list skips the loop for both rules, so every attachment is
            // dropped and an empty list is returned.
            if (!string.IsNullOrEmpty(archiveMailProfile.AttachmentsList))
            {
                scope.RecordInformation($"list = {archiveMailProfile.AttachmentsList}");

                foreach (IOfficeAttachmentAdapter attachment in attachments)
                {
                    // Path.GetExtension takes only the last segment: "report.final.PDF" gives
                    // ".PDF", while a name without a period gives "". A null file name gives null,
                    // which matches no list entry.
                    string extension = Path.GetExtension(attachment.FileName);

                    scope.RecordInformation($"current extension = {extension}");

                    // if the extension starts with a period (.): remove it!
                    if (!string.IsNullOrEmpty(extension))
                    {
                        // Only the single leading period is removed, so ".PDF" becomes "PDF",
                        // matching list entries written without periods; an empty extension is
                        // passed on unchanged.
                        if (extension.StartsWith("."))
                        {
                            // strip off first sign
                            extension = extension.Substring(1);
                            scope.RecordInformation($"extension AFTER period-trim = {extension}");
                        }
                    }

                    // The filter receives the profile, the trimmed extension, the attachment, the
                    // recorder scope and the result list. It must add to that list itself, because
                    // its return value is not used.
                    filterLogic(archiveMailProfile, 
                                  extension,
                                  attachment,
                                  scope,
                                  checkedAttachments);

                    scope.RecordInformation("filter-logic applied!");
                }

            }
            else
            {
                scope.RecordInformation("NO attachments-list given!");
            }

            return checkedAttachments;
        }


        private static bool ListContainsExtension(string attachmentsList, string extension)
        {
            return attachmentsList.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                                  .Any(entry => string.Equals(entry.Trim().TrimStart('*', '.'), extension, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }

    #endregion
}
