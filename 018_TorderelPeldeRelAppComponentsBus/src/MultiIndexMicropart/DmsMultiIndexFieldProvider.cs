/*
 * Assembles the ordered list of index fields for the multi-index dialog. GetMultiIndexFields
 * starts a list that holds a single placeholder entry. It then adds the fields configured in each
 * partner plug-in setup for the current archive and for the models that fit the installation.
 * Last, it appends the archive's DDC fields that are neither on a blacklist nor already in the
 * list. One mutable collection is passed down through every helper and grows in place, so the
 * order of the two phases decides which entries count as already configured.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Torderel.PeldeRel.AppComponents.Business.Microparts;
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Saperion;
    using Torderel.PeldeRel.Shared.Saperion.Data;
    using Torderel.Framework.PlugInModel;

    /// <summary>
    /// Marked as the service for IDmsMultiIndexFieldProvider. WorkItem is inherited from the base
    /// class, and several lazy properties below read its service container.
    /// </summary>
    [Service(typeof(IDmsMultiIndexFieldProvider))]
    public sealed class DmsMultiIndexFieldProvider : DmsBaseMicropartService, IDmsMultiIndexFieldProvider
    {
        /// <summary>
        /// Fallback archive name when no state handler is available, and also the name that selects
        /// the document blacklist; that comparison ignores case.
        /// </summary>
        private const string DefaultArchiveName = "I_ARCHIV";

        /// <summary>
        /// Trace category passed to every recorder scope here and to the error record in
        /// GetCustomMultiIndexFields.
        /// </summary>
        private const string TraceCategory = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";

        /// <summary>
        /// Returns the placeholder entry first, then partner-configured fields, then custom DDC
        /// fields. The collection is always the List built by CreateMultiIndexFieldCollection, so
        /// the cast at the end succeeds.
        /// </summary>
        public IReadOnlyCollection<MultiIndexField> GetMultiIndexFields()
        {
            ICollection<MultiIndexField> fieldCollection;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Info, MultiIndexDialogModule.GetMultiIndexFields, null, TraceCategory, this))
            {
                try
                {
                    // The placeholder is created first, so it is the first entry of the result and
                    // its physical name is already present when custom fields are filtered.
                    fieldCollection = this.CreateMultiIndexFieldCollection();
                    // get partner components
                    var partnerComponents = this.PartnerLoader.GetPartnerComponents();
                    // A null component collection is a hard failure; an empty one just yields no
                    // partner fields, and custom fields are still added. Partner fields must be
                    // added before GetCustomMultiIndexFields runs, because that step drops DDC
                    // fields whose names are already in the collection; with the calls swapped,
                    // configured fields could appear twice.
                    if (partnerComponents != null)
                    {
                        // adjust multi index fields; get missing setups
                        var missingPartnerSetupKeys = GetMultiIndexFieldsFromPartnerComponents(fieldCollection, partnerComponents);
                        // get custom fields
                        this.GetCustomMultiIndexFields(fieldCollection);
                    }
                    else
                    {
                        // Thrown inside the try so the catch records it; being a
                        // DmsAppComponentsBusinessException, it is then rethrown unchanged rather
                        // than wrapped.
                        throw new DmsAppComponentsBusinessException("NO partner-component!");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions the helper classifies as system exceptions pass through untouched
                    // and are not recorded.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    // Every other exception is recorded once here, before it is rethrown or
                    // wrapped.
                    DmsRecorder.RecordError(MultiIndexDialogModule.GetMultiIndexFields, ex);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                    {
                        throw;
                    }
                    // Anything else is wrapped, so callers see only the business exception type,
                    // with the original kept as the inner exception.
                    throw new DmsAppComponentsBusinessException("ERROR in GetMultiIndexFields", ex);
                }
                // Reached only when no exception escaped, so this records the outcome of a normal
                // run.
                recorderScope.SetScopeReturnValue(fieldCollection != null ? "OK" : "<null>");
            }
            return fieldCollection as IReadOnlyCollection<MultiIndexField>;
        }

        /// <summary>
        /// Cached partner loader, filled on first access through PartnerLoader.
        /// </summary>
        private IDmsMultiIndexPartnerLoader _partnerLoader;

        /// <summary>
        /// Resolves the loader from the work item's services on first use. A null lookup is not
        /// cached, so each later access asks the container again.
        /// </summary>
        private IDmsMultiIndexPartnerLoader PartnerLoader
        {
            get
            {
                if (this._partnerLoader == null)
                {
                    this._partnerLoader = this.WorkItem.Services.Get<IDmsMultiIndexPartnerLoader>();
                }
                return this._partnerLoader;
            }
        }

        private IDmsConfigurationHandler _configurationHandler;

        /// <summary>
        /// Same lazy pattern as PartnerLoader, but resolved through the static DmsServiceProvider
        /// instead of the work item; IsKanzleiMarkt and IsUnternehmensMarkt read its installation
        /// flag.
        /// </summary>
        private IDmsConfigurationHandler ConfigurationHandler
        {
            get
            {
                if (this._configurationHandler == null)
                {
                    this._configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                }
                return this._configurationHandler;
            }
        }

        private IConfigurationService _configurationService;

        /// <summary>
        /// Resolved from the work item's services; only IsRechtsanwaltsmarkt uses it.
        /// </summary>
        private IConfigurationService ConfigurationService
        {
            get
            {
                if (this._configurationService == null)
                {
                    this._configurationService = this.WorkItem.Services.Get<IConfigurationService>();
                }
                return this._configurationService;
            }
        }

        private IDdcFieldCollectionProvider _ddcFieldsProvider;

        /// <summary>
        /// Resolved through DmsServiceProvider; it supplies an archive's DDC field list to
        /// GetCustomMultiIndexFields.
        /// </summary>
        private IDdcFieldCollectionProvider DdcFieldsProvider
        {
            get
            {
                if (this._ddcFieldsProvider == null)
                {
                    this._ddcFieldsProvider = DmsServiceProvider.GetService<IDdcFieldCollectionProvider>();
                }
                return this._ddcFieldsProvider;
            }
        }

        /// <summary>
        /// Built once per instance on first access, then reused.
        /// </summary>
        private IReadOnlyDictionary<string, string> _blackListOfDocumentFields;

        /// <summary>
        /// Names of document-archive fields that are never offered as custom fields. Only the keys
        /// are used: lookups call ContainsKey with the default case-sensitive comparer, so an entry
        /// matches a DDC name only when the case is also the same. The type-name values are not
        /// read in this class. The initializer calls Add, so a repeated key would throw on first
        /// access.
        /// </summary>
        private IReadOnlyDictionary<string, string> BlackListOfDocumentFields
        {
            get
            {
                if (this._blackListOfDocumentFields == null)
                {
                    this._blackListOfDocumentFields = new Dictionary<string, string>()
                    {
                        {"ARP_FACH_BEZ","System.String"},{"AUSWERTUNG_BEZ","System.String"},{"AUSWERTUNG_NR","System.String"},{"AUTOR_BEZ","System.String"},
                        {"TORDEREL_ANWENDUNG","System.String"},{"DOKU_DATUM","System.DateTime"},{"DOKU_NR","System.Int32"},{"ERSTELL_DATUM","System.DateTime"},
                        {"ERSTELL_ZEIT","System.DateTime"},{"FRIST_CHECK","System.Boolean"},{"FRIST_DATUM","System.DateTime"},{"IMPORT_FILES","System.String"},
                        {"KZL_KST_BEZ","System.String"},{"KZL_NL_BEZ","System.String"},{"KZL_SACHGEBIET_BEZ","System.String"},{"KZL_UNTERNEHMEN_BEZ","System.String"},
                        {"KRANKENKASSE_BEZ","System.String"},{"MANDANT_GRUPPE","System.String"},{"MANDANT_ID","System.String"},{"MANDANT_KATEGORIE","System.String"},
                        {"PA_ART_BEZ","System.String"},{"PA_CHECK","System.Boolean"},{"PA_DATUM","System.DateTime"},{"PA_DOKUART_BEZ","System.String"},
                        {"PA_EMPFAENGER_BEZ","System.String"},{"PA_FUB_CALL","System.Boolean"},{"PA_FUB_CALLED","System.Boolean"},{"PE_ABSENDER_BEZ","System.String"},
                        {"PE_ART_BEZ","System.String"},{"PE_CHECK","System.Boolean"},{"PE_DATUM","System.DateTime"},{"PE_DOKUART_BEZ","System.String"},
                        {"PE_FUB_CALL","System.Boolean"},{"PE_FUB_CALLED","System.Boolean"},{"RA_AKTEN_NR","System.String"},{"RA_AZ","System.String"},
                        {"RA_RUBRUM","System.String"},{"RA_REFERAT","System.String"},{"RA_ROLLE","System.String"},{"SYSACLLIST","System.String"},
                        {"SYSDOCFLOWDATA","System.String"},{"SYSMODIFYUSER","System.String"},{"SYSOUTLINERDATA","System.String"},{"SYSTIMESTAMP","System.DateTime"},
                        {"VOLLTEXT","System.String"},{"ZDATEV","System.String"},{"UNTERSCHRIFT_BEZ","System.String"},{"AUFTRAG_STATUS","System.String"},
                        {"WI_ID","System.Int32"},{"WI_BEZ","System.String"},{"ARP_BEREICH_ID","System.Int32"},{"ARP_ORDNER_ID","System.Int32"},
                        {"ARP_REGISTER_ID","System.Int32"},{"BELEG_ID","System.String"},{"SYSINDEXSTATE","System.Int32"},{"SYSDOCTYPES","System.String"},
                        {"UNIQUE_DOK_ID","System.String"},{"RA_PARTNER","System.String"},{"RA_PARTNER_NR","System.Int32"},{"RA_PROJEKT_NR","System.String"},
                        {"RA_REFERAT_NR","System.Int32"},{"RA_REGISTER_NR","System.String"},{"RA_SB","System.String"},{"RA_SB_NR","System.Int32"},
                        {"TORDEREL_INFO","System.String"},{"BETREFF_EXT","System.String"},{"USER_MODIFYUSER","System.String"},{"USER_MODIFYDATE","System.DateTime"},
                        {"USER_MODIFYTIME","System.DateTime"},{"SysACLUserList","System.Int32"},{"USER_MODIFYPNR","System.String"},{"SYSROWID","System.String"},
                        {"DOKU_ACL","System.String"},{"KZL_KST_ID","System.String"},{"KZL_KST_NR","System.String"},{"KZL_NL_ID","System.String"},
                        {"KZL_NL_NR","System.String"},{"KZL_SG_ID","System.String"},{"KZL_SG_NR","System.String"},{"KZL_UNT_ID","System.Int32"},
                        {"KZL_UNT_NR","System.String"},{"RA_AKTEN_GUID","System.String"},{"HEADER_ROW1","System.String"},{"HEADER_ROW2","System.String"},
                        {"SYSDOCUMENTDESCRIPTION","System.String"},{"SYSFOLDERID","System.String"},{"SYSFOLDERTABLES","System.String"},{"XXSYSID","System.Int32"},
                        {"DEBKRED_CHECK","System.String"},{"DEBKRED_ID","System.String"},{"P1_CHECK","System.String"},{"P1_NAME","System.String"},
                        {"P2_CHECK","System.String"},{"P2_NAME","System.String"},{"P3_CHECK","System.String"},{"P3_NAME","System.String"},
                        {"P4_CHECK","System.String"},{"P4_NAME","System.String"},{"P5_CHECK","System.String"},{"P5_NAME","System.String"},
                        {"ARTIKEL_ID","System.String"},{"ERECHNUNG_CHECK","System.String"},{"PROJEKT_GUID","System.String"},{"LINKS_COUNT","System.String"},
                        {"BEMERKUNG","System.String"},{"AUFTRAG_AJ_NR","System.String"},{"AUFTRAG_BEZ","System.String"}
                    };
                }
                return this._blackListOfDocumentFields;
            }
        }

        private IReadOnlyDictionary<string, string> _blackListOfRecordFields;

        /// <summary>
        /// Counterpart list chosen by GetBlacklistForArchiveContext for the I_BELEG context. Key
        /// matching is case-sensitive in the same way, and the values are not read.
        /// </summary>
        private IReadOnlyDictionary<string, string> BlackListOfRecordFields
        {
            get
            {
                if (this._blackListOfRecordFields == null)
                {
                    this._blackListOfRecordFields = new Dictionary<string, string>()
                    {
                        {"BELEG_ID","System.String"},{"BELEG_NR","System.Int32"},{"BEMERKUNG","System.String"},{"MANDANT_BEZ","System.String"},
                        {"MANDANT_ID","System.String"},{"SYSACLList","System.String"},{"SYSDOCFLOWDATA","System.String"},{"SYSDOCTYPES","System.String"},
                        {"SYSINDEXSTATE","System.Int32"},{"SYSLOADAPPFILES","System.String"},{"SYSLOADIMAGEFILES","System.String"},{"SYSMODIFYUSER","System.String"},
                        {"SYSOUTLINERDATA","System.String"},{"SYSTIMESTAMP","System.DateTime"},{"UNIQUE_DOK_ID","System.String"},{"NOTIZEN","System.String"},
                        {"VOLLTEXT","System.String"},{"TORDEREL_INFO","System.String"},{"USER_MODIFYUSER","System.String"},{"USER_MODIFYDATE","System.DateTime"},
                        {"USER_MODIFYTIME","System.DateTime"},{"SysACLUserList","System.Int32"},{"SYSROWID","System.String"},{"DOKU_ACL","System.String"},
                        {"HEADER_ROW1","System.String"},{"HEADER_ROW2","System.String"},{"SYSDOCUMENTDESCRIPTION","System.String"},{"SYSFOLDERID","System.String"},
                        {"SYSFOLDERTABLES","System.String"},{"XXSYSID","System.Int32"},{"USER_MODIFYPNR","System.String"},{"MANDANT_GRUPPE","System.String"}
                    };
                }
                return this._blackListOfRecordFields;
            }
        }

        /// <summary>
        /// Returns a new list on each call, seeded with the placeholder entry whose physical name
        /// is $EMPTY$, so nothing is shared between calls.
        /// </summary>
        private ICollection<MultiIndexField> CreateMultiIndexFieldCollection()
        {
            return new List<MultiIndexField>
            {
                new MultiIndexField
                {
                    PhysicalName = "$EMPTY$",
                    DisplayName = "<keine Angabe>"
                }
            };
        }

        /// <summary>
        /// Adds the fields of every partner component that has a setup and collects the plug-in
        /// references of those that lack one. Returns null when every component had a setup,
        /// otherwise an array in component order; a reference appears once for each component that
        /// lacks a setup, so repeats are kept.
        /// </summary>
        private string[] GetMultiIndexFieldsFromPartnerComponents(ICollection<MultiIndexField> fieldCollection, IReadOnlyCollection<IPlugInCategoryInfo> partnerComponents)
        {
            string[] missingPartnerSetupKeys = null;
            // Created only when the first missing setup turns up, which is what lets the method
            // return null when none are missing.
            List<string> tempMissingPartnerSetupKeys = null;

            if (fieldCollection == null)
            {
                throw new ArgumentNullException("fieldCollection", "NO field-collection given!");
            }
            if (partnerComponents == null)
            {
                throw new ArgumentNullException("partnerComponents", "NO partner-components given!");
            }

            // Debug-level scope; the missing-setup traces below are written into it.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Debug, MultiIndexDialogModule.GetMultiIndexFieldsFromPartnerComponents, null, TraceCategory, null))
            {
                foreach (var partnerComponent in partnerComponents)
                {
                    // The setup is looked up by the component's PlugInRef; a null result means
                    // this component contributes no fields.
                    var partnerSetup = this.PartnerLoader.GetPartnerSetup(partnerComponent.PlugInRef);
                    if (partnerSetup != null)
                    {
                        // Every setup appends to the same collection, so fields from several
                        // partners accumulate in component order and are not de-duplicated.
                        this.GetActiveMultiIndexFields(fieldCollection, partnerSetup);
                    }
                    else
                    {
                        // get missing setup data
                        recorderScope.RecordInformation("NO setup {0}", partnerComponent.PlugInRef);
                        if (tempMissingPartnerSetupKeys == null)
                        {
                            tempMissingPartnerSetupKeys = new List<string>();
                        }
                        tempMissingPartnerSetupKeys.Add(partnerComponent.PlugInRef);
                    }
                }

                if (tempMissingPartnerSetupKeys != null)
                {
                    missingPartnerSetupKeys = tempMissingPartnerSetupKeys.ToArray();
                }
            }
            return missingPartnerSetupKeys;
        }

        /// <summary>
        /// Adds one setup's fields for the Dokument model always, then for Beleg or Unternehmen
        /// depending on the installation flag, and for Akte depending on the scheme. IsKanzleiMarkt
        /// and IsUnternehmensMarkt read the same flag with opposite results, so exactly one of
        /// those two models is processed. All three market checks run again for every partner
        /// setup.
        /// </summary>
        private void GetActiveMultiIndexFields(ICollection<MultiIndexField> fieldCollection, IDmsMultiIndexPartnerSetup partnerSetup)
        {
            // check parameter
            if (fieldCollection == null)
            {
                throw new ArgumentNullException("fieldCollection", "NO field-collection given!");
            }
            if (partnerSetup == null)
            {
                throw new ArgumentNullException("partnerSetup", "NO partner-setup given!");
            }

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Debug, MultiIndexDialogModule.GetActiveMultiIndexFields, null, TraceCategory, this))
            {

                // get current archive name
                var currentArchiveName = this.GetCurrentArchiveName();
                // The archive name is read once per setup and reused for every model below.
                recorderScope.RecordInformation(currentArchiveName);

                // get DOCUMENT
                this.GetActiveMultiIndexFieldsForModel(currentArchiveName, DmsModel.Dokument, fieldCollection, partnerSetup);
                // get RECORD
                if (this.IsKanzleiMarkt())
                {
                    this.GetActiveMultiIndexFieldsForModel(currentArchiveName, DmsModel.Beleg, fieldCollection, partnerSetup);
                }
                // get COMPANY
                if (this.IsUnternehmensMarkt())
                {
                    this.GetActiveMultiIndexFieldsForModel(currentArchiveName, DmsModel.Unternehmen, fieldCollection, partnerSetup);
                }
                // get CASE
                if (this.IsRechtsanwaltsmarkt())
                {
                    this.GetActiveMultiIndexFieldsForModel(currentArchiveName, DmsModel.Akte, fieldCollection, partnerSetup);
                }
            }
        }

        /// <summary>
        /// Takes the archive name from the multi-index state handler's request data; if the work
        /// item has no such handler, it falls back to I_ARCHIV.
        /// </summary>
        private string GetCurrentArchiveName()
        {
            var result = this.WorkItem.Services.Get<IDmsMultiIndexStateHandler>();
            return result != null ? result.RequestData.ArchiveName : DefaultArchiveName;
        }

        /// <summary>
        /// Walks every field handler's models. For each model equal to dmsModel, it looks for the
        /// archive matching archiveName, ignoring case, and maps that archive's fields. Several
        /// handlers, or several matching models in one handler, each add their own fields.
        /// </summary>
        private void GetActiveMultiIndexFieldsForModel(string archiveName, DmsModel dmsModel, ICollection<MultiIndexField> fieldCollection, IDmsMultiIndexPartnerSetup partnerSetup)
        {
            if (fieldCollection == null)
            {
                throw new ArgumentNullException("fieldCollection", "NO field-collection given!");
            }
            if (partnerSetup == null)
            {
                throw new ArgumentNullException("partnerSetup", "NO partner-setup given!");
            }

            // The model name is passed to the scope so traces show which model was searched.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Debug, MultiIndexDialogModule.GetActiveMultiIndexFieldsForModel, dmsModel.ToString(), TraceCategory, this))
            {
                foreach (var fieldHandler in partnerSetup.Configuration.FieldHandlerList)
                {
                    foreach (var model in fieldHandler.ModelList)
                    {
                        if (model.DmsModel == dmsModel)
                        {
                            recorderScope.RecordInformation("model {0} found!", dmsModel);
                            IArchive archive = null;
                            if (model.ArchiveList.Count > 0)
                            {
                                // SingleOrDefault yields null when no archive matches and throws
                                // InvalidOperationException when two names match ignoring case,
                                // such as i_archiv and I_ARCHIV. Archive names must therefore be
                                // unique within a model.
                                archive = model.ArchiveList.Where((archiveTemp) => string.Equals(archiveTemp.ArchiveName, archiveName, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();
                                recorderScope.RecordInformation(archive != null ? archive.ArchiveName : "<null>");
                            }
                            // An archive with an empty field list adds nothing, and when archive
                            // is null its field list is never touched.
                            if (archive != null && archive.FieldList.Count > 0)
                            {
                                this.MapFieldSetupToMultiIndexFields(fieldHandler, archive.FieldList, fieldCollection);
                                recorderScope.RecordInformation("fields mapped");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each configured field into a MultiIndexField, copying its display and input
        /// settings one to one. It attaches a handler that carries only the field handler's
        /// TypeKeyRef. Fields are appended in setup order with no duplicate check.
        /// </summary>
        private void MapFieldSetupToMultiIndexFields(IFieldHandler fieldHandler, IReadOnlyCollection<IField> fieldsSetupData, ICollection<MultiIndexField> fieldCollection)
        {
            if (fieldHandler == null)
            {
                throw new ArgumentNullException("fieldHandler", "NO field-handler given!");
            }
            if (fieldsSetupData == null)
            {
                throw new ArgumentNullException("fieldsSetupData", "NO fields-setup given!");
            }
            if (fieldCollection == null)
            {
                throw new ArgumentNullException("fieldCollection", "NO field-collection given!");
            }

            foreach (var fieldSetup in fieldsSetupData)
            {
                var field = new MultiIndexField()
                {
                    PhysicalName = fieldSetup.PhysicalName,
                    DisplayName = fieldSetup.DisplayName,
                    ControlType = fieldSetup.ControlType,
                    ValueList = fieldSetup.ValueList,
                    ValidateOnLeave = fieldSetup.ValidateOnLeave,
                    BackendValueType = fieldSetup.BackendValueType,
                    FormatString = fieldSetup.FormatString,
                    InputMask = fieldSetup.InputMask,
                    InputChars = fieldSetup.InputChars,
                    FormatType = fieldSetup.FormatType,
                    HintResourceKey = fieldSetup.HintResourceKey,
                    HintResourceHandlerKey = fieldSetup.HintResourceHandlerKey,
                    FieldHandler = new MultiIndexFieldHandler
                    {
                        TypeKeyRef = fieldHandler.TypeKeyRef
                    }
                };
                // Appended to the shared collection, so the later custom-field filtering sees this
                // physical name.
                fieldCollection.Add(field);
            }
        }

        /// <summary>
        /// True when the configuration handler reports its installation flag as not set; this
        /// decides whether the Beleg model is read.
        /// </summary>
        private bool IsKanzleiMarkt()
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Debug, MultiIndexDialogModule.BusinessIsKanzleiMarkt, null, TraceCategory, this))
            {
                var result = !(this.ConfigurationHandler.IsRpClassicInstalled);
                recorderScope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// Reads the same flag as IsKanzleiMarkt without negation, so exactly one of the two
        /// returns true.
        /// </summary>
        private bool IsUnternehmensMarkt()
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Debug, MultiIndexDialogModule.BusinessIsUnternehmensMarkt, null, TraceCategory, this))
            {
                var result = this.ConfigurationHandler.IsRpClassicInstalled;
                recorderScope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// True for every scheme except 01_STB, compared ordinally and with case. A missing sys
        /// object counts as an error rather than false. The business exception passes up through
        /// GetActiveMultiIndexFields, and GetMultiIndexFields rethrows it unchanged.
        /// </summary>
        private bool IsRechtsanwaltsmarkt()
        {
            var result = false;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Debug, MultiIndexDialogModule.BusinessIsRechtsanwaltsmarkt, null, TraceCategory, this))
            {
                var sysTorderel = this.ConfigurationService.GetSysTorderel();
                if (sysTorderel != null)
                {
                    result = !string.Equals(sysTorderel.Scheme, "01_STB", StringComparison.Ordinal);
                }
                else
                {
                    recorderScope.RecordInformation("ERROR: could NOT get sys-torderel!");
                    throw new DmsAppComponentsBusinessException("ERROR: could NOT get sys-torderel!");
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the archive's own DDC fields in three steps: remove names on the archive's
        /// blacklist, remove names already in the collection, then append what is left. Non-system
        /// failures are recorded at Info level and swallowed. Custom fields are therefore
        /// best-effort, and the partner fields gathered earlier are still returned.
        /// </summary>
        private void GetCustomMultiIndexFields(ICollection<MultiIndexField> fieldCollection)
        {
            if (fieldCollection == null)
            {
                throw new ArgumentNullException("fieldCollection", "NO fieldCollection given!");
            }

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Debug, MultiIndexDialogModule.BusinessGetCustomMultiIndexFields, null, TraceCategory, this))
            {
                try
                {
                    // get current archive name
                    var currentArchiveName = this.GetCurrentArchiveName();
                    recorderScope.RecordInformation(currentArchiveName);

                    // get fields defined in archive DDC
                    var ddcFields = this.DdcFieldsProvider.GetFieldCollection(currentArchiveName);
                    // A null DDC list produces only a warning trace and leaves the collection as
                    // it is.
                    if (ddcFields != null)
                    {
                        // eliminate system fields (blacklist)
                        ddcFields = this.SubtractFieldsFromBlackList(ddcFields, this.GetBlacklistForArchiveContext(currentArchiveName));
                        // eliminate config fields 
                        ddcFields = ddcFields != null ? this.SubtractFieldsFromConfiguration(ddcFields, fieldCollection) : null;
                        // add custom fields
                        this.AddCustomMultiIndexFields(ddcFields, fieldCollection);
                    }
                    else
                    {
                        recorderScope.RecordInformation("WARNING: NO DDC fields for '{0}'", currentArchiveName);
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    // Because this records instead of rethrowing, a failure partway through
                    // AddCustomMultiIndexFields keeps any custom fields already added.
                    DmsRecorder.RecordError(Reasons.Info, MultiIndexDialogModule.BusinessGetCustomMultiIndexFields, TraceCategory, ex);
                }
            }
        }

        /// <summary>
        /// Keeps, in input order, the DDC fields whose name is not a key of blackList. Returns null
        /// rather than an empty sequence when nothing survives, for example for an empty DDC list
        /// or one made only of blacklisted names. SubtractFieldsFromConfiguration throws
        /// ArgumentNullException for a null input.
        /// </summary>
        private IEnumerable<IDdcField> SubtractFieldsFromBlackList(IEnumerable<IDdcField> ddcFields, IReadOnlyDictionary<string, string> blackList)
        {
            ICollection<IDdcField> result = null;

            if (ddcFields == null)
            {
                throw new ArgumentNullException("ddcFields", "NO ddcFields given!");
            }

            if (blackList == null)
            {
                throw new ArgumentNullException("blackList", "NO blackList given!");
            }
            foreach (var ddcField in ddcFields)
            {
                if (blackList.ContainsKey(ddcField.Name) == false)
                {
                    // The list is created on the first kept field, which is what makes the
                    // all-removed case come back as null.
                    if (result == null)
                    {
                        result = new List<IDdcField>();
                    }
                    result.Add(ddcField);
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the blacklist by archive name, ignoring case: I_ARCHIV gives the document list,
        /// I_BELEG gives the record list, and any other archive also gets the document list. For
        /// example, i_beleg selects BlackListOfRecordFields. A null or empty name throws
        /// ArgumentNullException.
        /// </summary>
        private IReadOnlyDictionary<string, string> GetBlacklistForArchiveContext(string archiveContext)
        {
            if (string.IsNullOrEmpty(archiveContext))
            {
                throw new ArgumentNullException("archiveContext", "NO archiveContext given!");
            }

            if (string.Equals(archiveContext, DefaultArchiveName, StringComparison.OrdinalIgnoreCase))
            {
                return this.BlackListOfDocumentFields;
            }
            else if (string.Equals(archiveContext, "I_BELEG", StringComparison.OrdinalIgnoreCase))
            {
                return this.BlackListOfRecordFields;
            }
            return this.BlackListOfDocumentFields;
        }

        /// <summary>
        /// Drops DDC fields whose name is already a physical name in the collection, including the
        /// $EMPTY$ placeholder and every partner-configured field. For example, if a partner setup
        /// added ABC and the DDC list holds ABC and XYZ, only XYZ is returned. When everything is
        /// removed, the result is null, and AddCustomMultiIndexFields treats that as nothing to
        /// add.
        /// </summary>
        private IEnumerable<IDdcField> SubtractFieldsFromConfiguration(IEnumerable<IDdcField> ddcFields, ICollection<MultiIndexField> fieldCollection)
        {
            ICollection<IDdcField> result = null;

            if (ddcFields == null)
            {
                throw new ArgumentNullException("ddcFields", "NO ddcFields given!");
            }

            if (fieldCollection == null)
            {
                throw new ArgumentNullException("fieldCollection", "NO fieldCollection given!");
            }

            // Built once before the loop, so each DDC name costs one dictionary lookup instead of
            // a scan of the collection.
            var lookupFieldCollection = this.MapMultiIndexFieldCollectionToLookupDictionary(fieldCollection);
            foreach (var ddcField in ddcFields)
            {
                if (lookupFieldCollection.ContainsKey(ddcField.Name) == false)
                {
                    if (result == null)
                    {
                        result = new List<IDdcField>();
                    }
                    result.Add(ddcField);
                }
            }

            return result;
        }

        /// <summary>
        /// Indexes the collection by PhysicalName with the default case-sensitive comparer.
        /// Dictionary.Add throws on a repeated or null key. That exception is caught, and unless
        /// the helper deems it a system exception the entry is skipped, so the first field with a
        /// given name is the one kept.
        /// </summary>
        private IReadOnlyDictionary<string, MultiIndexField> MapMultiIndexFieldCollectionToLookupDictionary(ICollection<MultiIndexField> fieldCollection)
        {
            if (fieldCollection == null)
            {
                throw new ArgumentNullException("fieldCollection", "NO fieldCollection given!");
            }

            IDictionary<string, MultiIndexField> result = new Dictionary<string, MultiIndexField>();
            foreach (var field in fieldCollection)
            {
                try
                {
                    result.Add(field.PhysicalName, field);
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }
            }
            // Dictionary implements IReadOnlyDictionary, so this cast does not yield null.
            return result as IReadOnlyDictionary<string, MultiIndexField>;
        }

        /// <summary>
        /// Appends one entry per remaining DDC field, using its name as both physical and display
        /// name. A field with a lookup table becomes a ComboBox with the lookup-table handler key;
        /// any other field becomes a TextBox with the simple-text handler key. Its Length becomes
        /// InputLength, and all custom fields share one hint resource. A null ddcFields adds
        /// nothing.
        /// </summary>
        private void AddCustomMultiIndexFields(IEnumerable<IDdcField> ddcFields, ICollection<MultiIndexField> fieldCollection)
        {
            if (fieldCollection == null)
            {
                throw new ArgumentNullException("ddcFields", "NO fieldCollection given!");
            }
            if (ddcFields != null)
            {
                foreach (var ddcField in ddcFields)
                {
                    var field = new MultiIndexField()
                    {
                        PhysicalName = ddcField.Name,
                        DisplayName = ddcField.Name,
                        ControlType = ddcField.HasLookupTable ? MultiIndexControlType.ComboBox : MultiIndexControlType.TextBox,
                        HintResourceKey = "Torderel_PeldeRel_AppComponents_Microparts_MultiIndexDialog_Hint_CUSTOM_FIELD",
                        HintResourceHandlerKey = "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text",
                        FieldHandler = new MultiIndexFieldHandler()
                        {
                            TypeKeyRef = ddcField.HasLookupTable ? "MultiIndex.DmsLookupTableFieldHandler" : "MultiIndex.DmsSimpleTextFieldHandler"
                        },
                        InputLength = ddcField.Length
                    };
                    // Added in DDC order after all partner fields, so custom fields always follow
                    // the configured ones in the returned list.
                    fieldCollection.Add(field);
                }
            }
        }
    }
}
