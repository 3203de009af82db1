/*
 * Sets up entry forms when they open and keeps their lookup fields consistent as fields change.
 * Two initialization strategies turn the raw mask object into an IMask. One hands the mask to a
 * mask-initialization control, but only in capture or external workflows. The other asks a
 * correction service to initialize temporary values. Five semantic services each take the name of
 * the changed field plus the mask, read related records through lazily resolved services, and then
 * either fill in dependent fields or clear them. They share state only through the mask's field
 * values, so one service's writes become the next one's inputs.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
// ReSharper disable PossibleNullReferenceException
// ReSharper disable RedundantReference

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    #region External MaskInitialize

    /// <summary>
    /// Mask-initialization-service used by
    /// * capture
    /// * update regulation
    /// </summary>
    [DmsService(typeof(IDmsMaskInitializationStrategy), Argument = "ExternalInformation")]
    public class MaskSemanticInitialize : MaskBaseService, IDmsMaskInitializationStrategy
    {
        /// <summary>
        /// Executes the service.
        /// </summary>
        /// <param name="saperionMask">The Mask.</param>
        /// <param name="hwndChildControl"></param>
        public void Execute(object saperionMask, int hwndChildControl)
        {
            // The scope logs the mask text or "<null>" together with the window handle, so a call
            // with a null mask is still recorded before the warning below.
            using (var scope = DmsRecorder.RecordScope(Reasons.Presentation, MaskSemanticsModule.Execute, "{0} | {1}", saperionMask == null ? "<null>" : saperionMask.ToString(), hwndChildControl))
            {
                if (saperionMask != null)
                {
                    // ToNative converts the raw mask into an IMask. If the result is null, nothing
                    // below runs, even when a context container exists.
                    var nativeMask = ToNative<IMask>(typeof(Mask), saperionMask);
                    var contextContainerService = GetContextContainer(saperionMask);
                    // Only the Capture and External workflows continue. A missing container, or
                    // any other workflow, falls through to the "No ContextContainer" log and does
                    // nothing else.
                    if (contextContainerService != null && (contextContainerService.Workflow == WorkflowContext.Capture || contextContainerService.Workflow == WorkflowContext.External))
                    {
                        scope.RecordInformation("ContextContainer found, ApplicationContext is {0}", contextContainerService.Application);
                        if (nativeMask != null)
                        {
                            var maskInitializationService = DmsServiceProvider.GetService<IMaskInitializationControl>();
                            // If no IMaskInitializationControl is registered, the method ends
                            // without writing anything to the log.
                            if (maskInitializationService != null)
                            {
                                scope.RecordInformation("Setting ContextContainer for MaskInitialize");
                                // The container must be set before Execute, so the initialization
                                // control runs against the current context rather than a previous
                                // one.
                                maskInitializationService.SetContextContainer(contextContainerService);
                                maskInitializationService.Execute(nativeMask);
                            }
                        }
                    }
                    else
                    {
                        scope.RecordInformation("No ContextContainer found - Exiting");
                    }
                }
                else
                {
                    // The warning is written directly rather than through the scope, with no
                    // context argument.
                    DmsRecorder.RecordWarning(Reasons.Presentation, MaskSemanticsModule.Execute, null, "Warning - No Mask object - Exiting");
                }
            }
        }
    }
    #endregion
    /// <summary>
    ///     Mask-initialization-service for Updateregulation used by
    /// * capture
    /// * update regulation
    /// </summary>
    [DmsService(typeof(IDmsMaskInitializationStrategy), Argument = "InitializeMissingValues")]
    public class MaskSemanticMissingValuesInitialization : MaskBaseService, IDmsMaskInitializationStrategy
    {
        /// <summary>
        /// Executes the service.
        /// </summary>
        /// <param name="saperionMask">The Mask.</param>
        /// <param name="hwndChildControl"></param>
        public void Execute(object saperionMask, int hwndChildControl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Presentation, MaskSemanticsModule.Execute, "{0} | {1}", saperionMask == null ? "<null>" : saperionMask.ToString(), hwndChildControl))
            {
                if (saperionMask != null)
                {
                    // Unlike MaskSemanticInitialize, this strategy needs no context container and
                    // runs in any workflow, as long as the mask converts.
                    var nativeMask = ToNative<IMask>(typeof(Mask), saperionMask);
                    if (nativeMask != null)
                    {
                        scope.RecordInformation("mask-object conversion successful");
                        var maskValueCorrectionService = DmsServiceProvider.GetService<IMaskSemanticInitialValuesCorrection>();
                        if (maskValueCorrectionService != null)
                        {
                            scope.RecordInformation("Initialization-Service for value-correction found");
                            // All of the work is delegated to the correction service, and nothing
                            // is written to the mask here.
                            maskValueCorrectionService.InitializeTemporaryTopic(nativeMask);
                        }
                    }
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.Presentation, MaskSemanticsModule.Execute, null, "Warning - No Mask object - Exiting");
                }
            }
        }
    }
    #region Semantics
    /// <summary>
    /// Semantic Service for OutboundType.
    /// </summary>
    [DmsService(typeof(IMaskSemanticBase), Argument = "OutboundType_MaskSemantic")]
    public class MaskSemanticOutboundType : MaskBaseService, IMaskSemanticBase
    {
        #region Datamembers
        /// <summary>
        /// Cached configuration handler. The getter resolves it on first use and asks the provider
        /// again on later calls for as long as the provider returns null.
        /// </summary>
        private IDmsConfigurationHandler _dmsConfigurationHandler;
        private IDmsConfigurationHandler  DmsConfigurationHandler { get { return _dmsConfigurationHandler ?? (_dmsConfigurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>()); } }
        #endregion
        #region Execute
        /// <summary>
        /// Executes the semantic for the mask.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="nativeMask">The mask.</param>
        public void Execute(string sourceField, IMask nativeMask)
        {
            // The boolean from ExecuteSemanticForMask is kept in a local and never returned, so
            // callers cannot tell whether a write succeeded.
            var result = false;
            if (nativeMask != null)
            {
                result = ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }
        #endregion
        #region Internals
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            var result = false;
            // With a null or empty source field, nothing is checked or written and the method
            // returns false.
            if (!String.IsNullOrEmpty(sourceField))
            {
                // This is an exact, case-sensitive string comparison. Any source field triggers
                // it, not only PA_ART_BEZ. A mismatch leaves DOKU_STATUS untouched rather than
                // clearing it.
                if(GetSafeFieldValue("PA_ART_BEZ", nativeMask) == GetConfiguredCheckValue())
                {
                    var valueToSet = GetConfiguredValueToSet();
                    // The configured status value overwrites DOKU_STATUS. The return value reports
                    // whether that single write succeeded.
                    result = SetFieldByName("DOKU_STATUS", nativeMask, valueToSet);
                }
            }
            return result;
        }

        private string GetConfiguredCheckValue()
        {
            var result = string.Empty;
            // Reads key PA_ARTBEZ_ABHLG from section TORDEREL MACRO DEFAULTS. A built-in default
            // is used when the key is not configured, and the handler is read again on every field
            // change.
            return DmsConfigurationHandler.GetConfigurationValue("TORDEREL MACRO DEFAULTS", "PA_ARTBEZ_ABHLG", "Abholung durch Mandant");
        }

        private string GetConfiguredValueToSet()
        {
            var result = string.Empty;
            // Reads key DOKUSTATUS_ABHOLUNG from the same section, also with a built-in default,
            // to get the status written into DOKU_STATUS.
            return DmsConfigurationHandler.GetConfigurationValue("TORDEREL MACRO DEFAULTS", "DOKUSTATUS_ABHOLUNG", "Abholung");
        }


        #endregion
    }
    /// <summary>
    /// Semantic Service for Register.
    /// </summary>
    [DmsService(typeof(IMaskSemanticBase), Argument = "Register_MaskSemantic")]
    public class MaskSemanticRegister : MaskBaseService, IMaskSemanticBase
    {
        #region Datamembers

        /// <summary>
        /// Both access objects are resolved lazily. RegisterDataAccess depends on
        /// DataModelAccessService, so the first read of the register access also resolves the
        /// service.
        /// </summary>
        private IDmsDataModelAccess<IRegister> _registerDataModelAccess;
        private IDmsDataModelAccessService _dataModelAccessService;
        /// <summary> Returns the data-model-access for the registers.</summary>
        public IDmsDataModelAccess<IRegister> RegisterDataAccess { get { return _registerDataModelAccess ?? (_registerDataModelAccess = DataModelAccessService.AsDataModelAccess<IRegister>()); } }
        /// <summary> Returns the service to get data-model-access.</summary>
        private IDmsDataModelAccessService DataModelAccessService { get { return _dataModelAccessService ?? (_dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>()); } }
        #endregion
        #region Execute
        /// <summary>
        /// Executes the semantic for the mask.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="nativeMask">The mask.</param>
        public void Execute(string sourceField, IMask nativeMask)
        {
            var result = false;
            if (nativeMask != null)
            {
                result = ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }
        #endregion
        #region Internals
        /// <summary>
        /// The check that both register fields exist applies only when a source field is given. A
        /// null or empty source field skips the check and goes on to clear both fields below.
        /// </summary>
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            if (!String.IsNullOrEmpty(sourceField))
            {
                if (!FieldExists(nativeMask, "ARP_REGISTER_ID") || !FieldExists(nativeMask, "ARP_REGISTER_BEZ"))
                {
                    return false;
                }
            }

            var result = false;
            var registerId = String.Empty;
            // The name is read only to decide the ARP_REGISTER_BEZ case. The lookup itself always
            // keys on ARP_REGISTER_ID.
            var registerName = GetSafeFieldValue("ARP_REGISTER_BEZ", nativeMask);
            // The id is picked up only when the id field changed, or when the name field changed
            // and is not empty. Any other source field leaves registerId empty, so both register
            // fields are cleared. For example, a change to ARP_REGISTER_BEZ that leaves it empty
            // wipes ARP_REGISTER_ID as well.
            if (sourceField == "ARP_REGISTER_ID")
            {
                registerId = GetSafeFieldValue("ARP_REGISTER_ID", nativeMask);
            }
            if (sourceField == "ARP_REGISTER_BEZ" && !String.IsNullOrEmpty(registerName))
            {
                registerId = GetSafeFieldValue("ARP_REGISTER_ID", nativeMask);
            }
            if (!String.IsNullOrEmpty(registerId))
            {
                int convertedId;
                // A non-numeric id such as "12a" fails to parse and takes the clearing branch
                // below.
                var tryParseresult = Int32.TryParse(registerId, out convertedId);
                if (tryParseresult)
                {
                    // Only a register with this identifier and a SysIndexState below 65000 is
                    // accepted. Anything else is treated as not found.
                    var register = RegisterDataAccess.ReadSingle(r => r.Identifier == convertedId && r.SysIndexState < 65000);
                    // If the register's folder matches the mask's ARP_ORDNER_ID, only the name is
                    // refreshed. For example, ARP_ORDNER_ID "7" with register folder 7 writes just
                    // ARP_REGISTER_BEZ.
                    if (register != null && HasCorrectArea(nativeMask, register.Folder.Identifier))
                    {
                        result = SetFieldByName("ARP_REGISTER_BEZ", nativeMask, register.Name);
                    }
                    else
                        if (register != null && !HasCorrectArea(nativeMask, register.Folder.Identifier))
                        {
                            // If the folder differs, or ARP_ORDNER_ID is empty or not numeric, the
                            // register's folder id also overwrites ARP_ORDNER_ID. This keeps the
                            // register and folder fields consistent.
                            result = SetFieldByName("ARP_REGISTER_BEZ", nativeMask, register.Name);
                            result &= SetFieldByName("ARP_ORDNER_ID", nativeMask, Convert.ToString(register.Folder.Identifier));
                        }
                        else
                        {
                            // No matching register was found, so the id and the name are both
                            // cleared. A stale name is never left next to an unknown id.
                            result = SetFieldByName("ARP_REGISTER_ID", nativeMask, String.Empty);
                            result &= SetFieldByName("ARP_REGISTER_BEZ", nativeMask, String.Empty);
                        }
                }
                else
                {
                    result = SetFieldByName("ARP_REGISTER_ID", nativeMask, String.Empty);
                    result &= SetFieldByName("ARP_REGISTER_BEZ", nativeMask, String.Empty);
                }
            }
            else
            {
                //technical id is set 0 or emtpy by default
                result = SetFieldByName("ARP_REGISTER_ID", nativeMask, String.Empty);
                result &= SetFieldByName("ARP_REGISTER_BEZ", nativeMask, String.Empty);
            }
            // The result is the AND of every write in the chosen branch, so it is true only if all
            // of those field writes succeeded.
            return result;
        }

        /// <summary>
        /// Parses ARP_ORDNER_ID from the mask and compares it with the given folder identifier. An
        /// empty or non-numeric field value yields false, which makes the caller write the folder
        /// id.
        /// </summary>
        private bool HasCorrectArea(IMask nativeMask, int registerId)
        {
            var result = false;
            int folderIdSaperion;
            var tryParseResult = Int32.TryParse(GetSafeFieldValue("ARP_ORDNER_ID", nativeMask), out folderIdSaperion);
            if (tryParseResult)
            {
                result = folderIdSaperion == registerId;
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Semantic Service for Folder.
    /// </summary>
    [DmsService(typeof(IMaskSemanticBase), Argument = "Folder_MaskSemantic")]
    public class MaskSemanticFolder : MaskBaseService, IMaskSemanticBase
    {
        #region Datamembers

        private IDmsDataModelAccess<IFolder> _folderDataModelAccess;
        private IDmsDataModelAccessService _dataModelAccessService;
        /// <summary> Returns the data-model-access for the folders.</summary>
        public IDmsDataModelAccess<IFolder> FolderDataAccess { get { return _folderDataModelAccess ?? (_folderDataModelAccess = DataModelAccessService.AsDataModelAccess<IFolder>()); } }
        /// <summary> Returns the service to get data-model-access.</summary>
        private IDmsDataModelAccessService DataModelAccessService { get { return _dataModelAccessService ?? (_dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>()); } }
        #endregion
        #region Execute
        /// <summary>
        /// Executes the semantic for the mask.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="nativeMask">The mask.</param>
        public void Execute(string sourceField, IMask nativeMask)
        {
            var result = false;
            if (nativeMask != null)
            {
                result = ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }
        #endregion
        #region Internals

        /// <summary>
        /// Mirrors the register logic one level up. The folder id drives a lookup that fills
        /// ARP_ORDNER_BEZ and, if needed, corrects ARP_BEREICH_ID.
        /// </summary>
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            if (!String.IsNullOrEmpty(sourceField))
            {
                // As with registers, the existence check is skipped for a null or empty source
                // field. That case then clears both folder fields.
                if (!FieldExists(nativeMask, "ARP_ORDNER_ID") || !FieldExists(nativeMask, "ARP_ORDNER_BEZ"))
                {
                    return false;
                }
            }

            var result = false;
            var folderId = String.Empty;
            var folderName = GetSafeFieldValue("ARP_ORDNER_BEZ", nativeMask);
            // The folder id is taken only when ARP_ORDNER_ID changed, or when ARP_ORDNER_BEZ
            // changed and is not empty. All other cases clear the folder fields.
            if (sourceField == "ARP_ORDNER_ID")
            {
                folderId = GetSafeFieldValue("ARP_ORDNER_ID", nativeMask);
            }
            if (sourceField == "ARP_ORDNER_BEZ" && !String.IsNullOrEmpty(folderName))
            {
                folderId = GetSafeFieldValue("ARP_ORDNER_ID", nativeMask);
            }
            if (!String.IsNullOrEmpty(folderId))
            {
                int convertedId;
                var tryParseresult = Int32.TryParse(folderId, out convertedId);
                if (tryParseresult)
                {
                    // The same SysIndexState limit of 65000 applies as for registers. Folders at
                    // or above it count as missing.
                    var folder = FolderDataAccess.ReadSingle(f => f.Identifier == convertedId && f.SysIndexState < 65000);
                    // A folder whose area matches ARP_BEREICH_ID only has its name written.
                    if (folder != null && HasCorrectArea(nativeMask, folder.Area.Identifier))
                    {
                        result = SetFieldByName("ARP_ORDNER_BEZ", nativeMask, folder.Name);
                    }
                    else if (folder != null && !HasCorrectArea(nativeMask, folder.Area.Identifier))
                        {
                            // If the area differs or ARP_BEREICH_ID is not numeric, the folder's
                            // area id replaces ARP_BEREICH_ID. Writing ARP_ORDNER_ID from the
                            // register semantic can therefore end up changing the area as well.
                            result = SetFieldByName("ARP_ORDNER_BEZ", nativeMask, folder.Name);
                            result &= SetFieldByName("ARP_BEREICH_ID", nativeMask, Convert.ToString(folder.Area.Identifier));
                        }
                        else
                        {
                            // Folder not found: both folder fields are cleared.
                            result = SetFieldByName("ARP_ORDNER_ID", nativeMask, String.Empty);
                            result &= SetFieldByName("ARP_ORDNER_BEZ", nativeMask, String.Empty);
                        }
                }
                else
                {
                    // The id did not parse as an integer, so it is cleared together with the name.
                    result = SetFieldByName("ARP_ORDNER_ID", nativeMask, String.Empty);
                    result &= SetFieldByName("ARP_ORDNER_BEZ", nativeMask, String.Empty);
                }
            }
            else
            {
                //technical id is set 0 or emtpy by default
                result = SetFieldByName("ARP_ORDNER_ID", nativeMask, String.Empty);
                result &= SetFieldByName("ARP_ORDNER_BEZ", nativeMask, String.Empty);
            }
            return result;
        }

        /// <summary>
        /// Parses ARP_BEREICH_ID and compares it with the folder's area identifier. Empty or
        /// non-numeric input returns false.
        /// </summary>
        private bool HasCorrectArea(IMask nativeMask, int folderId)
        {
            var result = false;
            int areaIdSaperion;
            var tryParseResult = Int32.TryParse(GetSafeFieldValue("ARP_BEREICH_ID", nativeMask), out areaIdSaperion);
            if (tryParseResult)
            {
                result = areaIdSaperion == folderId;
            }
            return result;
        }
        #endregion
    }
    /// <summary>
    ///     Semantic Service for Client.
    /// </summary>
    [DmsService(typeof(IMaskSemanticBase), Argument = "Client_MaskSemantic")]
    public class MaskSemanticClient : MaskBaseService, IMaskSemanticBase
    {
        #region Datamembers

        private IClientPersistenceService _clientPersistenceService;
        /// <summary>
        /// Lazily resolved client service. The provider is called again on each access until it
        /// returns a non-null instance.
        /// </summary>
        private IClientPersistenceService ClientPersistenceService { get { return _clientPersistenceService ?? (_clientPersistenceService = DmsServiceProvider.GetService(ref _clientPersistenceService)); } }


        #endregion

        #region Execute
        /// <summary>
        /// Executes the semantic for the mask.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="nativeMask">The mask.</param>
        public void Execute(string sourceField, IMask nativeMask)
        {
            var result = false;
            if (nativeMask != null)
            {
                result = ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }
        #endregion

        #region Internals

        /// <summary>
        /// MANDANT_ID and TMP_MANDANT_ID are kept as mirrors of each other. Whichever of the four
        /// client fields changed determines where the client id is read from, and then a single
        /// lookup fills the rest.
        /// </summary>
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            var result = false;
            var clientId = String.Empty;

            using (var scope = DmsRecorder.RecordScope(Reasons.ModelInformation, MaskSemanticsModule.ExecuteSemanticForMaskByClient, "{0} | {1}", "Entering Execution of Masksemantic for Client - control: ", String.IsNullOrEmpty(sourceField) ? "<null or empty>" : sourceField))
            {
                // A null or empty source field clears all client fields and returns true. This is
                // the only path that reports success without a lookup.
                if (String.IsNullOrEmpty(sourceField))
                {
                    DeleteClientInfo(nativeMask);
                    return true;
                }

                // A name change takes the id from TMP_MANDANT_ID and copies it into MANDANT_ID.
                // Clearing the name instead wipes every client field and returns false.
                if (sourceField == "MANDANT_BEZ")
                {
                    var clientName = GetSafeFieldValue("MANDANT_BEZ", nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, clientName);
                    if (String.IsNullOrEmpty(clientName))
                    {
                        DeleteClientInfo(nativeMask);
                        return false;
                    }
                    clientId = GetSafeFieldValue("TMP_MANDANT_ID", nativeMask);
                    SetFieldByName("MANDANT_ID", nativeMask, clientId);
                }

                // A number change takes the id already in MANDANT_ID and mirrors it into
                // TMP_MANDANT_ID.
                if (sourceField == "MANDANT_NR")
                {
                    var clientNumber = GetSafeFieldValue("MANDANT_NR", nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, clientNumber);
                    if (String.IsNullOrEmpty(clientNumber))
                    {
                        DeleteClientInfo(nativeMask);
                        return false;
                    }
                    clientId = GetSafeFieldValue("MANDANT_ID", nativeMask);
                    SetFieldByName("TMP_MANDANT_ID", nativeMask, clientId);
                }

                // A direct change to MANDANT_ID is mirrored into TMP_MANDANT_ID. Emptying it
                // clears all client fields.
                if (sourceField == "MANDANT_ID")
                {
                    clientId = GetSafeFieldValue("MANDANT_ID", nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, clientId);
                    if (String.IsNullOrEmpty(clientId))
                    {
                        DeleteClientInfo(nativeMask);
                        return false;
                    }
                    SetFieldByName("TMP_MANDANT_ID", nativeMask, clientId);
                }

                // A change to TMP_MANDANT_ID is mirrored into MANDANT_ID, the reverse of the
                // branch above.
                if (sourceField == "TMP_MANDANT_ID")
                {
                    clientId = GetSafeFieldValue("TMP_MANDANT_ID", nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, clientId);
                    if (String.IsNullOrEmpty(clientId))
                    {
                        DeleteClientInfo(nativeMask);
                        return false;
                    }
                    SetFieldByName("MANDANT_ID", nativeMask, clientId);
                }

                // For a source field outside these four, clientId stays empty, and the method
                // returns false without touching the mask.
                if (!String.IsNullOrEmpty(clientId))
                {
                    // If no client is found for the id, nothing is written. The id fields keep the
                    // values copied above and result stays false.
                    var client = GetClientById(clientId);
                    if (client != null)
                    {
                        scope.RecordInformation("Client found, executing semantic");
                        // If the typed name differs from the stored name, the number, both ids and
                        // the group are cleared. MANDANT_BEZ keeps the user's text and
                        // MANDANT_VERANTW is not touched.
                        if (sourceField == "MANDANT_BEZ" && !String.Equals(client.Name, GetSafeFieldValue("MANDANT_BEZ", nativeMask)))
                        {
                            scope.RecordInformation("Data from Database (Clientname) does not correspond to maskinformation - clearing client");
                            SetFieldByName("MANDANT_NR", nativeMask, String.Empty);
                            SetFieldByName("MANDANT_ID", nativeMask, String.Empty);
                            SetFieldByName("TMP_MANDANT_ID", nativeMask, String.Empty);
                            SetFieldByName("MANDANT_GRUPPE", nativeMask, String.Empty);
                            return false;
                        }
                        // Likewise, a number that does not match the stored one clears the name,
                        // both ids and the group, while MANDANT_NR keeps what was entered.
                        if (sourceField == "MANDANT_NR" && !String.Equals(client.Number, GetSafeFieldValue("MANDANT_NR", nativeMask)))
                        {
                            scope.RecordInformation("Data from Database (Clientnumber) does not correspond to maskinformation - clearing client"); 
                            SetFieldByName("MANDANT_BEZ", nativeMask, String.Empty);
                            SetFieldByName("MANDANT_ID", nativeMask, String.Empty);
                            SetFieldByName("TMP_MANDANT_ID", nativeMask, String.Empty);
                            SetFieldByName("MANDANT_GRUPPE", nativeMask, String.Empty);
                            return false;
                        }

                        scope.RecordInformation("Setting various client information");
                        // The client matched, so its responsibility, name, number and group
                        // overwrite the mask fields. Writing the same value back into the source
                        // field is harmless.
                        result = SetFieldByName("MANDANT_VERANTW", nativeMask, client.CompetenceMandateResponsibility);
                        result &= SetFieldByName("MANDANT_BEZ", nativeMask, client.Name);
                        result &= SetFieldByName("MANDANT_NR", nativeMask, client.Number);
                        result &= SetFieldByName("MANDANT_GRUPPE", nativeMask, client.Group);
                        // Company structure ids are derived from the client only while
                        // AUFTRAG_AJ_NR is empty. Once that field holds a value, the existing KZL
                        // ids are left as they are.
                        if (String.IsNullOrEmpty(GetSafeFieldValue("AUFTRAG_AJ_NR", nativeMask)))
                        {
                            scope.RecordInformation("No Order preselected - Setting various companystructure information by client context");
                            // The company id is written only for an identifier above zero. Branch
                            // and subject group need only be non-null, so an identifier of 0 is
                            // still written for them.
                            if (client.Company != null && client.Company.Identifier > 0)
                            {
                                result &= SetFieldByName("KZL_UNT_ID", nativeMask, Convert.ToString(client.Company.Identifier));
                            }
                            if (client.Branch != null)
                            {
                                result &= SetFieldByName("KZL_NL_ID", nativeMask, Convert.ToString(client.Branch.Identifier));
                            }
                            if (client.SubjectGroup != null)
                            {
                                result &= SetFieldByName("KZL_SG_ID", nativeMask, Convert.ToString(client.SubjectGroup.Identifier));
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Clears all six client fields and ignores whether each write succeeded.
        /// </summary>
        private void DeleteClientInfo(IMask nativeMask)
        {
            DmsRecorder.Record(Reasons.ModelInformation, MaskSemanticsModule.DeleteClientInfo,"Deleting Client Information");
            SetFieldByName("MANDANT_VERANTW", nativeMask, String.Empty);
            SetFieldByName("MANDANT_NR", nativeMask, String.Empty);
            SetFieldByName("MANDANT_BEZ", nativeMask, String.Empty);
            SetFieldByName("MANDANT_ID", nativeMask, String.Empty);
            SetFieldByName("TMP_MANDANT_ID", nativeMask, String.Empty);
            SetFieldByName("MANDANT_GRUPPE", nativeMask, String.Empty);
        }
        private IClient GetClientById(string clientId)
        {
            // The id is logged before the lookup, so a failing service call can still be traced to
            // the id that was requested.
            DmsRecorder.Record(Reasons.ModelInformation, MaskSemanticsModule.GetClientById, "Reading client for clientId {0}", Convert.ToString(clientId));
            return ClientPersistenceService.GetClientById(clientId);
        }
        #endregion
    }



    /// <summary>
    /// Semantic Service for CompanyStructure.
    /// </summary>
    [DmsService(typeof(IMaskSemanticBase), Argument = "CompanyStructure_MaskSemantic")]
    public class MaskSemanticCompanyStructure : MaskBaseService, IMaskSemanticBase
    {
        #region Datamembers

        /// <summary>
        /// Four persistence services, each resolved lazily on first use through the provider's ref
        /// overload and cached once non-null.
        /// </summary>
        private ICompanyPersistenceService _companyPersistenceService;
        private IBranchPersistenceService _branchPersistenceService;
        private ICostCentrePersistenceService _costCentrePersistenceService;
        private ISubjectGroupPersistenceService _subjectGroupPersistenceService;
        private ICompanyPersistenceService CompanyPersistenceService { get { return _companyPersistenceService ?? (_companyPersistenceService = DmsServiceProvider.GetService(ref _companyPersistenceService)); } }
        private IBranchPersistenceService BranchPersistenceService { get { return _branchPersistenceService ?? (_branchPersistenceService = DmsServiceProvider.GetService(ref _branchPersistenceService)); } }
        private ICostCentrePersistenceService CostCentrePersistenceService { get { return _costCentrePersistenceService ?? (_costCentrePersistenceService = DmsServiceProvider.GetService(ref _costCentrePersistenceService)); } }
        private ISubjectGroupPersistenceService SubjectGroupPersistenceService { get { return _subjectGroupPersistenceService ?? (_subjectGroupPersistenceService = DmsServiceProvider.GetService(ref _subjectGroupPersistenceService)); } }


        #endregion

        #region Execute
        /// <summary>
        /// Executes the semantic for the mask.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="nativeMask">The mask.</param>
        public void Execute(string sourceField, IMask nativeMask)
        {
            var result = false;
            if (nativeMask != null)
            {
                result = ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }
        #endregion
        #region Internals

        /// <summary>
        /// The source field's own value is used as the company id, so this semantic expects to be
        /// bound to the company id field, such as KZL_UNT_ID.
        /// </summary>
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            var result = false;
            var companyId = String.Empty;
            if (!String.IsNullOrEmpty(sourceField))
            {
                // A null or empty source field leaves companyId empty, and every company structure
                // field is cleared below.
                companyId = GetSafeFieldValue(sourceField, nativeMask);
            }
            if (!String.IsNullOrEmpty(companyId))
            {
                var company = GetCompanyById(companyId);
                // An unknown company, a non-numeric id or an identifier of 0 or less writes
                // nothing and returns false. Stale names stay on the mask in that case.
                if (company != null && company.Identifier > 0)
                {
                    result = SetFieldByName("KZL_UNTERNEHMEN_BEZ", nativeMask, company.Name);
                    result &= SetFieldByName("KZL_UNT_NR", nativeMask, company.Number);

                    // The branch, cost centre and subject group ids are read from whatever is
                    // already on the mask, for example ids the client semantic wrote, and they are
                    // resolved only when they are non-empty.
                    var branchId = GetSafeFieldValue("KZL_NL_ID", nativeMask);
                    var costCentreId = GetSafeFieldValue("KZL_KST_ID", nativeMask);
                    var subjectGroupId = GetSafeFieldValue("KZL_SG_ID", nativeMask);

                    if (!String.IsNullOrEmpty(branchId))
                    {
                        var branch = GetBranchById(branchId);
                        // The branch name and number are written from the lookup result, and each
                        // write narrows the combined result.
                        if (branch != null)
                        {
                            result &= SetFieldByName("KZL_NL_BEZ", nativeMask, branch.Name);
                            result &= SetFieldByName("KZL_NL_NR", nativeMask, branch.Number);
                        }
                    }
                    if (!String.IsNullOrEmpty(costCentreId))
                    {
                        var costcentre = GetCostCentreById(costCentreId);
                        if (costcentre != null)
                        {
                            result &= SetFieldByName("KZL_KST_BEZ", nativeMask, costcentre.Name);
                            result &= SetFieldByName("KZL_KST_NR", nativeMask, costcentre.Number);
                        }
                    }
                    if (!String.IsNullOrEmpty(subjectGroupId))
                    {
                        var subjectGroup = GetSubjectGroupById(subjectGroupId);
                        if (subjectGroup != null)
                        {
                            result &= SetFieldByName("KZL_SACHGEBIET_BEZ", nativeMask, subjectGroup.Name);
                            result &= SetFieldByName("KZL_SG_NR", nativeMask, subjectGroup.Number);
                        }
                    }
                }
            }
            else
            {
                // An empty company id wipes all twelve company structure fields, ids and names
                // alike, so no child id survives without its company.
                result = SetFieldByName("KZL_UNTERNEHMEN_BEZ", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_UNT_NR", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_NL_BEZ", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_NL_NR", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_KST_BEZ", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_KST_NR", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_SACHGEBIET_BEZ", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_SG_NR", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_UNT_ID", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_NL_ID", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_KST_ID", nativeMask, String.Empty);
                result &= SetFieldByName("KZL_SG_ID", nativeMask, String.Empty);
            }
            return result;
        }

        /// <summary>
        /// Parses the id before the lookup. A non-numeric string returns null without calling the
        /// service.
        /// </summary>
        private ICompany GetCompanyById(string companyId)
        {
            int convertedId;
            ICompany company = null;
            bool tryParseresult = Int32.TryParse(companyId, out convertedId);
            if (tryParseresult)
            {
                company = CompanyPersistenceService.GetCompany(c => c.Identifier == convertedId);
            }
            return company;
        }
        /// <summary>
        /// Branch, cost centre and subject group identifiers are compared as strings, so "07" does
        /// not match "7". Company ids, by contrast, are compared as parsed integers.
        /// </summary>
        private IBranch GetBranchById(string branchId)
        {
            return BranchPersistenceService.GetBranch(b => b.Identifier == branchId);
        }
        private ICostCentre GetCostCentreById(string costCentreId)
        {
            return CostCentrePersistenceService.GetCostCentre(cc => cc.Identifier == costCentreId);
        }
        private ISubjectGroup GetSubjectGroupById(string subjectGroupId)
        {
            return SubjectGroupPersistenceService.GetSubjectGroup(sg => sg.Identifier == subjectGroupId);
        }
        #endregion
    }
    #endregion
}
