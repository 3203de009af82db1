/*
 * Fills the properties of a DMS document from the field mappings of the document's profile.
 * ProcessFieldMappings walks the mappings, and ProcessConcreteFieldMapping sends each one through
 * three stages before it writes the trimmed value into the property named by the mask field. The
 * first stage picks a source strategy by source type: constant text, office document properties,
 * or a document field. The second applies a business strategy chosen by mask field. The third
 * post-processes by source-field prefix and drops numbers of zero or below. The strategy tables
 * and the source-field lookup are built lazily and kept on the instance, and the lookup is
 * prepared before any property mapping is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Diagnostics;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// OI field-mapping service.
    /// </summary>
    [DmsService(typeof(IOiFieldMappingService))]
    public sealed class OiFieldMappingService : IOiFieldMappingService
    {
        #region Attributes

        /// <summary>
        /// Source strategies keyed by the mapping's SourceType. Each entry returns the raw value
        /// for a mapping. Read only through FieldStrategies, which builds the table on first use.
        /// </summary>
        private IReadOnlyDictionary<SourceType, Func<FieldMapping, OiDocument, string, string>> _fieldStrategies;
        /// <summary>
        /// Business strategies keyed by mask-field name. Only two mask fields have an entry, so
        /// every other mapping leaves the business stage unchanged.
        /// </summary>
        private IReadOnlyDictionary<string, Func<FieldMapping, OiDocument, string, string>> _fieldBusinessStrategies;
        /// <summary>
        /// Value converters for the VM/VJ business strategy, keyed by the trimmed value text. A
        /// value with no entry is kept as it is.
        /// </summary>
        private IReadOnlyDictionary<string, Func<string>> _businessConverterStrategies;
        /// <summary>
        /// Fixed adapter values keyed by upper-cased property name. They are tried before the
        /// office properties, and only when the whole source field matches a key.
        /// </summary>
        private IReadOnlyDictionary<string, Func<IOfficeDocumentAdapter, string>> _documentPropertyStrategies;
        /// <summary>
        /// Upper-cased names found at even positions of '+'-joined property source fields, each
        /// mapped to the first mask field that used it. Entries are only ever added, so names from
        /// earlier calls on this instance stay in it. GetNativeOfficeDocumentProperty uses it to
        /// tell property names from literal text.
        /// </summary>
        private IDictionary<string, string> _sourceFieldLookup;
        /// <summary>
        /// Settings service, resolved from the service provider on first access and then reused.
        /// </summary>
        private IOiSettingsService _settingsService;

        #endregion Attributes

        #region Public interface IOiFieldMappingService

        /// <see cref="IOiFieldMappingService.ProcessFieldMappings"/>
        public void ProcessFieldMappings(OiDocument oiDocument)
        {
            // A missing document or profile is a caller error, so it is thrown before any
            // recording scope opens and without the wrapping exception below.
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
            }
            if (oiDocument.Profile == null)
            {
                throw new MemberAccessException(@"OI-profile NOT given!");
            }
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.ProcessFieldMappings))
            {
                // Remembered so that the wrapping exception can name the mapping in progress. It
                // stays null outside the loop, so a failure while preparing the lookup reports no
                // mapping.
                FieldMapping currentFieldMapping = null;
                try
                {
                    // With a null or empty mapping list only a note is recorded, and the document
                    // properties are left untouched.
                    if ((oiDocument.Profile.Mappings != null) && (oiDocument.Profile.Mappings.Count > 0))
                    {
                        // Diagnostics and lookup preparation run before the loop because property
                        // mappings consult SourceFieldLookup while resolving '+'-joined names, so
                        // every mapping's names must already be in it.
                        scope.RecordInformation($@"processing '{oiDocument.Profile.Mappings.Count}' field-mappings...");

                        // CR 269272 - show document-metadata if active in settings
                        CheckForDocumentMetadataDiagnostics(oiDocument);

                        // prepare lookup for source-fields
                        PrepareSourceFieldLookup(oiDocument.Profile.Mappings);
                        scope.RecordInformation(@"source-field lookup PREPARED!");

                        foreach (var fieldMapping in oiDocument.Profile.Mappings)
                        {
                            try
                            {
                                currentFieldMapping = fieldMapping;
                                // A mapping without a source field or a mask field is skipped, and
                                // the loop goes on. The null-conditional also skips null entries
                                // in the list.
                                if (!string.IsNullOrEmpty(fieldMapping?.SourceField) && !string.IsNullOrEmpty(fieldMapping.MaskField))
                                {
                                    ProcessConcreteFieldMapping(fieldMapping, oiDocument);
                                    scope.RecordInformation($@"field-mapping '{fieldMapping}' processed.");
                                }
                                else
                                {
                                    scope.RecordInformation(@"INVALID field-mapping FILTERED!");
                                }
                            }
                            catch (Exception ex)
                            {
                                // A non-system exception from one mapping is recorded and
                                // swallowed, so the remaining mappings still run. Exceptions that
                                // the helper classifies as system exceptions go to the outer
                                // handler, which rethrows them again.
                                if (DmsExceptionHelper.IsSystemException(ex))
                                {
                                    throw;
                                }
                                DmsRecorder.RecordError(Reasons.Info, OpCodes.UseCaseBusiness2Module.ProcessFieldMappings, ex);
                            }
                        }
                        // Cleared so that the wrapping exception does not blame the last mapping
                        // for something raised outside the loop.
                        currentFieldMapping = null;
                    }
                    else
                    {
                        scope.RecordInformation($@"NO field-mappings in profile ({oiDocument.Profile.Name})!");
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception reaching here, such as one from
                    // PrepareSourceFieldLookup, is recorded and then wrapped in an
                    // OiUseCaseException. Its user-facing message names the profile, the mapping
                    // in progress and the use case to repeat, and it keeps the original as the
                    // inner exception.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Info, OpCodes.UseCaseBusiness2Module.ProcessFieldMappings, ex);
                    throw new OiUseCaseException(
                        @"Beim Verarbeiten der Feldzuordnungen aus dem aktuellen OI-Profil " +
                        $"'{oiDocument.Profile.Name}' ist ein schwerwiegender Fehler aufgetreten.\n\n" +
                        $"Die aktuell in Verarbeitung befindliche Feldzuordnung ist '{currentFieldMapping}'.\n" +
                        "Bitte prüfen Sie die Feldzuordnungen im Profil und korrigieren ggf. enthaltene Fehler.\n" +
                        @"Sind die Feldzuordnungen alle korrekt, wiederholen " +
                        $@"Sie die Aktion '{oiDocument.UseCase.GetUseCaseName()}'.", ex);
                }
            }
        }

        #endregion Public interface IOiFieldMappingService

        #region Properties

        /// <summary>
        /// Built on first access. A SourceType with no entry makes GetStrategy return null, and
        /// ProcessConcreteFieldMapping then abandons that mapping without touching the document.
        /// </summary>
        private IReadOnlyDictionary<SourceType, Func<FieldMapping, OiDocument, string, string>> FieldStrategies => _fieldStrategies ?? (_fieldStrategies = new Dictionary<SourceType, Func<FieldMapping, OiDocument, string, string>>
        {
            {SourceType.Const, GetConstFieldMappingValue},
            {SourceType.Property, GetPropertyFieldMappingValue},
            {SourceType.Field, GetFieldFieldMappingValue}
        });

        /// <summary>
        /// VM and VJ share one handler. The lookup uses the dictionary's default string comparer,
        /// so only the exact upper-case mask-field names match; 'vm' gets no business strategy.
        /// </summary>
        private IReadOnlyDictionary<string, Func<FieldMapping, OiDocument, string, string>> FieldBusinessStrategies => _fieldBusinessStrategies ?? (_fieldBusinessStrategies = new Dictionary<string, Func<FieldMapping, OiDocument, string, string>>
        {
            {@"VM", GetValueForVmVj},
            {@"VJ", GetValueForVmVj}
        });

        /// <summary>
        /// Resolved lazily. If the provider yields null, the diagnostics check is skipped, and
        /// resolution is tried again on the next access because null is what was stored.
        /// </summary>
        private IOiSettingsService SettingsService => _settingsService?? (_settingsService = DmsServiceProvider.GetService<IOiSettingsService>());

        /// <summary>
        /// Created empty on first use and filled only by PrepareSourceFieldLookup.
        /// </summary>
        private IDictionary<string, string> SourceFieldLookup => _sourceFieldLookup ?? (_sourceFieldLookup = new Dictionary<string, string>());

        /// <summary>
        /// Prepare a source-field lookup.
        /// </summary>
        /// <param name="mappings">The mappings.</param>
        private void PrepareSourceFieldLookup(IReadOnlyCollection<FieldMapping> mappings) 
        {
            // A null list is a caller error. An empty list leaves the lookup as it was.
            if (mappings == null) 
            {
                throw new ArgumentNullException(nameof(mappings), @"NO field-mappings given!");
            }
            if (mappings.Count > 0) 
            {
                foreach (var mapping in mappings) 
                {
                    // Only property mappings contribute, because only they are split into
                    // '+'-joined parts by GetOfficeDocumentPropertyValue.
                    if (mapping.SourceType == SourceType.Property) 
                    {
                        // Parts are trimmed exactly as GetOfficeDocumentPropertyValue trims them,
                        // so the upper-cased keys match the names that are checked later.
                        var splittedSourceField = mapping.SourceField.Split('+').Select(@field => @field.Trim()).ToArray();
                        for (int fieldIdx = 0; fieldIdx < splittedSourceField.Length; fieldIdx++)
                        {
                            // CR 275708
                            // - Implementation based on QU 637098 - only add normal fields to lookup
                            // (Normal fields are are all fields belonging to the first element of two
                            // since first belongs to document and second field)
                            if (fieldIdx % 2 == 0)
                            {
                                // Even positions hold property names and odd positions hold the
                                // text between them. For 'Title + " - " + Author' the parts are
                                // 'Title', '" - "' and 'Author', and only TITLE and AUTHOR are
                                // added.
                                var sourceField = splittedSourceField[fieldIdx];
                                // When several mappings use the same name, the first one keeps its
                                // entry. Later duplicates are skipped instead of making Add throw.
                                if (!SourceFieldLookup.ContainsKey(sourceField.ToUpper(CultureInfo.CurrentCulture)))
                                {
                                    SourceFieldLookup.Add(sourceField.ToUpper(CultureInfo.CurrentCulture), mapping.MaskField);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Process the specified field-mapping using its source-type.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="oiDocument">The OI-document.</param>
        private void ProcessConcreteFieldMapping(FieldMapping fieldMapping, OiDocument oiDocument)
        {
            // Each check guards a later dereference: the source strategies read from the document,
            // and UpdateDocumentProperty writes to DmsDocument.
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
            }
            if (oiDocument.DmsDocument == null)
            {
                throw new MemberAccessException(@"NO DMS-document given!");
            }
            // The scope is labelled with the mapping, so every stage's intermediate value for this
            // mapping is recorded together.
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.ProcessConcreteFieldMapping, $@"{fieldMapping}"))
            {
                string currentFieldValue = null;
                bool abort = false;
                // Picks the source strategy by SourceType. If none exists, abort is set, and the
                // business stage, post-processing and the write are all skipped.
                var fieldStrategy = GetStrategy(fieldMapping.SourceType, FieldStrategies);
                if (fieldStrategy != null)
                {
                    scope.RecordInformation($@"field-strategy FOUND for '{fieldMapping.SourceType}'");
                    // None of the source strategies reads its third argument, so null is passed as
                    // the starting value.
                    currentFieldValue = fieldStrategy(fieldMapping, oiDocument, null);
                    scope.RecordInformation($@"field-value AFTER strategy = '{currentFieldValue}'");
                }
                else
                {
                    scope.RecordInformation($@"ERROR: NO strategy for source-type '{fieldMapping.SourceType}'");
                    abort = true;
                }
                if (!abort)
                {
                    scope.RecordInformation($@"applying business-logic... (input: '{currentFieldValue}')");
                    // The business stage runs before post-processing. A VM/VJ code such as '50'
                    // has therefore already become a month number when the zero check looks at it.
                    currentFieldValue = ProcessFieldMappingByBusinessLogic(fieldMapping, oiDocument, currentFieldValue);
                    scope.RecordInformation($@"field-value AFTER business-strategy = '{currentFieldValue}'");
                }
                if (!abort)
                {
                    scope.RecordInformation($@"applying post-processing (input: '{currentFieldValue}')");
                    // Post-processing can turn the value into null. For example, a constant '0'
                    // fails the positive-number check, and nothing is then written.
                    currentFieldValue = ProcessFieldMappingByPostProcessing(fieldMapping, oiDocument, currentFieldValue);
                    scope.RecordInformation($@"field-value AFTER post-processing = '{currentFieldValue}'");
                }
                // The value is trimmed before writing. A null or empty result is not written, so
                // the property keeps whatever value it already held.
                if (!abort)
                {
                    // Set doc-property
                    UpdateDocumentProperty(oiDocument.DmsDocument, fieldMapping.MaskField, currentFieldValue?.Trim());
                }
            }
        }

        /// <summary>
        /// Process the field-mapping using the business-logic.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="oiDocument">The OI-document.</param>
        /// <param name="currentFieldValue">The current field-value.</param>
        /// <returns>The resulting field-value.</returns>
        private string ProcessFieldMappingByBusinessLogic(FieldMapping fieldMapping, OiDocument oiDocument, string currentFieldValue)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.ProcessFieldMappingByBusinessLogic, $@"{fieldMapping} | {currentFieldValue}"))
            {
                result = currentFieldValue;
                // The business strategy is keyed by MaskField, not by source, so a VM or VJ mask
                // field gets the same rule whatever its source type. With no strategy, the value
                // passes through unchanged.
                var businessStrategy = GetStrategy(fieldMapping.MaskField, FieldBusinessStrategies);
                if (businessStrategy != null)
                {
                    scope.RecordInformation(@"business-strategy FOUND");
                    result = businessStrategy(fieldMapping, oiDocument, currentFieldValue);
                }
                else
                {
                    scope.RecordInformation($@"NO business-strategy for '{fieldMapping.MaskField}'");
                }
                scope.SetScopeReturnValue($@"field-value = {result}");
            }
            return result;
        }

        /// <summary>
        /// Process the specified field-mapping by post-processing.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="oiDocument">The OI-document.</param>
        /// <param name="currentFieldValue">The current field-value.</param>
        /// <returns>The re-processed field-value.</returns>
        private string ProcessFieldMappingByPostProcessing(FieldMapping fieldMapping, OiDocument oiDocument, string currentFieldValue)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.ProcessFieldMappingByPostProcessing, $@"{fieldMapping} | {currentFieldValue}"))
            {
                result = currentFieldValue;
                // The prefix checks look at the raw source-field text. For a '+'-joined property
                // source, only the start of the whole text decides.
                if (fieldMapping.SourceField.StartsWith(@"KAW003802"))
                {
                    // For sources starting with KAW003802, the first space-separated token of the
                    // value is padded to two digits.
                    result = PostProcessKaw003802(fieldMapping, currentFieldValue);
                }
                if (fieldMapping.SourceField.StartsWith(@"KAW002952"))
                {
                    // For sources starting with KAW002952, the value is replaced by the name of
                    // the matching addressor/recipient record.
                    result = PostProcessKaw002952(fieldMapping, currentFieldValue);
                }
                // Runs on the output of the steps above, and only when the first character is a
                // digit; anything else passes unchanged. A value that KAW002952 turned into a name
                // is therefore not touched here.
                if (!string.IsNullOrEmpty(result) && char.IsDigit(result[0]))
                {
                    result = PostProcessNegativeAndZeroValues(fieldMapping, result);
                }
                scope.SetScopeReturnValue($@"resulting value = {result}");
            }
            return result;
        }

        /// <summary>
        /// Post-process KAW-003802.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="currentFieldValue">The current field-value.</param>
        /// <returns>The resulting field-value.</returns>
        /// <exception cref="ArgumentNullException">fieldMapping - NO field-mapping given!</exception>
        private string PostProcessKaw003802(FieldMapping fieldMapping, string currentFieldValue)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.PostProcessKaw003802, $@"{fieldMapping} | {currentFieldValue}"))
            {
                // Splitting on single spaces keeps empty parts for repeated spaces, and rejoining
                // with one space each restores the original spacing: '5  x' becomes '05  x'.
                var splittedFieldValue = currentFieldValue.Split(' ');
                scope.RecordInformation($@"number of parts = {splittedFieldValue.Length}");
                if (splittedFieldValue.Length > 0)
                {
                    int currentMonth;
                    // Only the first token changes. '3 ab' becomes '03 ab', '12' stays '12', and
                    // 'ab 3' is kept because 'ab' does not parse. D2 is a minimum width, so '123'
                    // stays '123'.
                    result = int.TryParse(splittedFieldValue[0].Trim(), out currentMonth)
                        ? $@"{currentMonth:D2}"
                        : $@"{splittedFieldValue[0]}";
                    if (splittedFieldValue.Length > 1)
                    {
                        var builder = new StringBuilder(result);
                        for (int idx = 1; idx < splittedFieldValue.Length; idx++)
                        {
                            builder.Append($@" {splittedFieldValue[idx]}");
                        }
                        result = builder.ToString();
                    }
                }
                else
                {
                    result = currentFieldValue;
                }
                scope.SetScopeReturnValue($@"resulting value = {result}");
            }
            return result;
        }

        /// <summary>
        /// Post-process KAW-002952.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="currentFieldValue">The current field-value.</param>
        /// <returns>The resulting field-value.</returns>
        /// <exception cref="ArgumentNullException">fieldMapping - NO field-mapping given!</exception>
        private string PostProcessKaw002952(FieldMapping fieldMapping, string currentFieldValue)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.PostProcessKaw002952, $@"{fieldMapping} | {currentFieldValue}"))
            {
                int number;
                var fieldValue = currentFieldValue.Trim();
                // Only a whole integer after trimming is looked up. The first record whose Number
                // equals it supplies Name. With no match the result is null, and the property is
                // then left unwritten.
                if (int.TryParse(fieldValue, out number))
                {
                    // The data-model access is resolved from the service provider on every call
                    // rather than kept on the instance.
                    var addressAccess = DmsServiceProvider.GetService<IDmsDataModelAccessService>().AsDataModelAccess<IAddressorRecipient>();
                    result = addressAccess.Read(addrRecip => addrRecip.Number == number).FirstOrDefault()?.Name;
                }
                else
                {
                    scope.RecordInformation($@"WARNING: NO number in KAW002952 = {fieldValue}");
                    result = fieldValue;
                }
                scope.SetScopeReturnValue($@"resulting value = {result}");
            }
            return result;
        }

        /// <summary>
        /// Post-process negative and zero values.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="currentFieldValue">The current field-value.</param>
        /// <returns>The resulting field-value.</returns>
        /// <exception cref="ArgumentNullException">fieldMapping - NO field-mapping given!</exception>
        private string PostProcessNegativeAndZeroValues(FieldMapping fieldMapping, string currentFieldValue)
        {
            // The result starts as null, so a number of zero or below returns null and the
            // property is then left unwritten.
            string result = null;
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.PostProcessNegativeAndZeroValues, $@"{fieldMapping} | {currentFieldValue}"))
            {
                var fieldValue = currentFieldValue.Trim();
                int number;
                // Examples: '7' stays '7', '05' stays '05', and '0' or '00' become null.
                // '2147483648' does not fit an int, so it is kept as text.
                if (int.TryParse(fieldValue, out number))
                {
                    if (number > 0)
                    {
                        result = fieldValue;
                    }
                    else
                    {
                        scope.RecordInformation($@"field-value was NEGATIVE or 0 ({fieldValue})");
                    }
                }
                else
                {
                    scope.RecordInformation($@"current field-value NOT a number = {fieldValue}");
                    result = fieldValue;
                }
                scope.SetScopeReturnValue($@"resulting value = {result}");
            }
            return result;
        }

        /// <summary>
        /// Gets a strategy using the specified key.
        /// </summary>
        /// <typeparam name="TKey">The key-type.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="strategies">The concrete set of strategies.</param>
        /// <returns>The concrete strategy; or NULL if not exist.</returns>
        /// <exception cref="ArgumentNullException">strategies - NO strategies given!</exception>
        private Func<FieldMapping, OiDocument, string, string> GetStrategy<TKey>(TKey key, IReadOnlyDictionary<TKey, Func<FieldMapping, OiDocument, string, string>> strategies)
        {
            // A missing key yields null instead of throwing. Both callers treat null as no
            // strategy.
            Func<FieldMapping, OiDocument, string, string> result = null;
            if (strategies == null)
            {
                throw new ArgumentNullException(nameof(strategies), @"NO strategies given!");
            }
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.GetStrategy, $@"{key}"))
            {
                if (strategies.ContainsKey(key))
                {
                    result = strategies[key];
                }
                scope.SetScopeReturnValue(result != null ? @"OK" : @"<null>");
            }
            return result;
        }

        /// <summary>
        /// Update (Set) a document-property for the specified DMS-document.
        /// </summary>
        /// <param name="dmsDocument">The DMS-document.</param>
        /// <param name="maskField">the DmsPropertyName (mask-field).</param>
        /// <param name="fieldValue">The property-value.</param>
        /// <exception cref="ArgumentNullException">
        /// dmsDocument - NO DMS-document given!
        /// or
        /// maskField - NO mask-field-name given!
        /// </exception>
        private void UpdateDocumentProperty(IDmsDocument dmsDocument, string maskField, string fieldValue)
        {
            if (dmsDocument == null)
            {
                throw new ArgumentNullException(nameof(dmsDocument), @"NO DMS-document given!");
            }
            if (string.IsNullOrEmpty(maskField))
            {
                throw new ArgumentNullException(nameof(maskField), @"NO mask-field-name given!");
            }
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.UpdateDocumentProperty, $@"{maskField} => {fieldValue}"))
            {
                // An empty or null value leaves the existing property value untouched instead of
                // clearing it.
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    // A mask field that the document does not have is only noted in the recorder.
                    // No exception is raised, so the remaining mappings still run.
                    if (dmsDocument.Properties.Exists(maskField))
                    {
                        dmsDocument.Properties.SetPropertyValue(maskField, fieldValue);
                        scope.RecordInformation($@"value SET for {maskField}");
                    }
                    else
                    {
                        scope.RecordInformation($@"doc-property {maskField} does NOT EXIST!");
                    }
                }
            }
        }

        /// <summary>
        /// Check for document meta-data diagnostics.
        /// If the settings specify this diagnostic function then show the information.
        /// </summary>
        /// <param name="oiDocument">The oi document.</param>
        private void CheckForDocumentMetadataDiagnostics(OiDocument oiDocument)
        {
            // CR 269272 - show document-metadata if active in settings
            if (SettingsService != null && oiDocument != null) 
            {
                // The settings are read on every call. Failures other than system exceptions are
                // recorded and swallowed, so a diagnostics problem does not stop the mapping run.
                try
                {
                    var oiSettings = SettingsService.ReadOiSettings();
                    // ShowDocumentMetadata in the diagnostics settings decides whether the
                    // visualizer is used. If the visualizer cannot be resolved, nothing is shown.
                    if (oiSettings != null && oiSettings.DiagnosticsSettings.ShowDocumentMetadata) 
                    {
                        var metaDataVisualizer = DmsServiceProvider.GetService<IOiDocumentMetadataVisualizer>();
                        // A missing application or document adapter is shown as a fixed
                        // placeholder text, and the third argument is always that placeholder.
                        metaDataVisualizer?.ShowDocumentMetadata(oiDocument.ApplicationAdapter?.ApplicationName ?? "<keine Angabe>", oiDocument.DocumentAdapter?.FullFileName ?? "<keine Angabe>",
                            "<keine Angabe>");
                    }
                }
                catch (Exception ex) 
                {
                    if (DmsExceptionHelper.IsSystemException(ex)) 
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Info, OpCodes.UseCaseBusiness2Module.ProcessFieldMappings, ex);
                }
            }
        }

        #endregion Properties

        #region Source strategies

        /// <summary>
        /// Gets the document property strategies.
        /// </summary>
        private IReadOnlyDictionary<string, Func<IOfficeDocumentAdapter, string>> DocumentPropertyStrategies => _documentPropertyStrategies
                                                                                                                ?? (_documentPropertyStrategies = new Dictionary<string, Func<IOfficeDocumentAdapter, string>>
        {
            {@"Name".ToUpper(CultureInfo.CurrentCulture), docAdapter => docAdapter.Name},
            {@"Fullname".ToUpper(CultureInfo.CurrentCulture), docAdapter => docAdapter.FullFileName},
            {@"Path".ToUpper(CultureInfo.CurrentCulture), docAdapter => docAdapter.FullPath}
        });

        /// <summary>
        /// Gets the const field-mapping value.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="oiDocument">The OI-document.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>The concrete field-value.</returns>
        /// <exception cref="ArgumentNullException">fieldMapping - NO field-mapping given!</exception>
        private string GetConstFieldMappingValue(FieldMapping fieldMapping, OiDocument oiDocument, string currentValue)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.GetConstFieldMappingValue, $@"{fieldMapping}"))
            {
                // Constant mappings return the source-field text itself, trimmed: '  50 ' becomes
                // '50'. Null or empty text is returned as it is.
                result = string.IsNullOrEmpty(fieldMapping.SourceField)
                    ? fieldMapping.SourceField
                    : fieldMapping.SourceField.Trim();
                scope.SetScopeReturnValue($@"result = '{result}'");
            }
            return result;
        }

        /// <summary>
        /// Gets the property field-mapping value.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="oiDocument">The OI-document.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>The concrete field-value.</returns>
        /// <exception cref="ArgumentNullException">fieldMapping - NO field-mapping given!</exception>
        private string GetPropertyFieldMappingValue(FieldMapping fieldMapping, OiDocument oiDocument, string currentValue)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.GetPropertyFieldMappingValue, $@"{fieldMapping}"))
            {
                // CR 262544
                // Implementation based on CR 275708 - first part take over mask-fields
                // Both new behaviour dependent on configured source-fields
                // (1) If source-field contains document properties then these might be processed by 'first chance'
                var fieldProcessed = false;

                // First chance: a source field that as a whole names a fixed adapter value (Name,
                // Fullname or Path, in any case) is read straight from the adapter. 'Name + Path'
                // is not a whole match and goes to the office properties.
                result = GetFixDocumentPropertyValue(fieldMapping, oiDocument.DocumentAdapter, out fieldProcessed);

                // fieldProcessed is false only when no fixed strategy matched. A matched value
                // that is null or empty is kept and not retried as an office property.
                if (!fieldProcessed)
                {
                    // (2) Otherwise all office specific properties can be processed by 'second chance'
                    result = GetOfficeDocumentPropertyValue(fieldMapping, oiDocument.DocumentAdapter);
                }

                scope.SetScopeReturnValue($@"result = '{result}'");
            }
            return result;
        }

        /// <summary>
        /// Gets the field field-mapping value.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="oiDocument">The OI-document.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>The concrete field-value.</returns>
        /// <exception cref="ArgumentNullException">
        /// fieldMapping - NO field-mapping given!
        /// or
        /// oiDocument - NO OI-document given!
        /// </exception>
        /// <exception cref="MemberAccessException">NO document-adapter given!</exception>
        private string GetFieldFieldMappingValue(FieldMapping fieldMapping, OiDocument oiDocument, string currentValue)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
            }
            // Field mappings read straight from the document adapter. A missing adapter ends this
            // mapping with an exception that the per-mapping handler in ProcessFieldMappings
            // receives.
            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException(@"NO document-adapter given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.GetFieldFieldMappingValue, $@"{fieldMapping}"))
            {
                var processed = false;
                // Reads the document field named by the whole source field. No '+' splitting or
                // literal handling applies to field mappings.
                result = oiDocument.DocumentAdapter.GetField(fieldMapping.SourceField, out processed);
                scope.SetScopeReturnValue($@"processed = {processed} | fieldValue for {fieldMapping.SourceField} = {result}");
            }
            return result;
        }

        /// <summary>
        /// Get fix value from meta-data-properties of office-document-adapter.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="documentAdapter">The document-adapter.</param>
        /// <param name="fieldProcessed">Indicates if a fix property was processed or not.</param>
        /// <returns>The resulting value; <b>null</b> if NO fix-value for mapping exist.</returns>
        /// <exception cref="ArgumentNullException">
        /// fieldMapping - NO field-mapping given!
        /// or
        /// documentAdapter - NO document-adapter given!
        /// </exception>
        private string GetFixDocumentPropertyValue(FieldMapping fieldMapping, IOfficeDocumentAdapter documentAdapter, out bool fieldProcessed)
        {
            string result = null;
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            // GetPropertyFieldMappingValue passes the document's adapter directly, so a property
            // mapping on a document without an adapter fails here.
            if (documentAdapter == null)
            {
                throw new ArgumentNullException(nameof(documentAdapter), @"NO document-adapter given!");
            }
            // Assigned after the null checks, so every path that returns normally has set the out
            // parameter.
            fieldProcessed = false;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.GetFixDocumentPropertyValue, $@"{fieldMapping}"))
            {
                Func<IOfficeDocumentAdapter, string> fixFieldStrategy = null;
                if (!string.IsNullOrEmpty(fieldMapping.SourceField))
                {
                    // Upper-casing with the current culture matches how the strategy keys were
                    // built, which makes the match case-insensitive.
                    var sourceFieldUpper = fieldMapping.SourceField.ToUpper(CultureInfo.CurrentCulture);
                    if (DocumentPropertyStrategies.ContainsKey(sourceFieldUpper))
                    {
                        fixFieldStrategy = DocumentPropertyStrategies[sourceFieldUpper];
                        scope.RecordInformation($@"strategy FOUND for '{sourceFieldUpper}'");
                    }
                }
                if (fixFieldStrategy != null)
                {
                    result = fixFieldStrategy(documentAdapter);
                    fieldProcessed = true;
                }
                else
                {
                    scope.RecordInformation($@"NO FixDocumentProperty-strategy FOUND for '{fieldMapping.SourceField}'");
                }
                scope.SetScopeReturnValue($@"field processed = {fieldProcessed} | result = {result}");
            }
            return result;
        }

        /// <summary>
        /// Get specific value from office-document-adapter document-properties.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="documentAdapter">The document-adapter.</param>
        /// <returns>The resulting value; <b>EMPTY</b> if NO value was found.</returns>
        /// <exception cref="MemberAccessException">NO source-field given!</exception>
        /// <exception cref="ArgumentNullException">
        /// fieldMapping - NO field-mapping given!
        /// or
        /// documentAdapter - NO document-adapter given!
        /// </exception>
        private string GetOfficeDocumentPropertyValue(FieldMapping fieldMapping, IOfficeDocumentAdapter documentAdapter)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            if (documentAdapter == null)
            {
                throw new ArgumentNullException(nameof(documentAdapter), @"NO document-adapter given!");
            }
            // A property mapping needs a source field to split. GetPropertyFieldMappingValue gets
            // here only when the whole field was not a fixed property.
            if (string.IsNullOrEmpty(fieldMapping.SourceField))
            {
                throw new MemberAccessException(@"NO source-field given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.GetOfficeDocumentPropertyValue, $@"{fieldMapping} | Office-app = {documentAdapter.ApplicationAdapter.ApplicationName}"))
            {
                // CR 245185
                // Extended to support concatenation of several file-property values by splitting source-field by '+' (plus)
                var trimmedPropertyNames = fieldMapping.SourceField.Split('+').Select(propName => propName.Trim()).ToArray();
                // Each trimmed part is resolved in order and appended without separators, so
                // separators must come from literal parts. With property values T and A, 'Title +
                // " - " + Author' yields 'T - A'.
                var valueBuilder = new StringBuilder();
                foreach (var currentPropertyName in trimmedPropertyNames)
                {
                    // Computed before the call so that the part knows whether text precedes it.
                    // The first part is therefore never taken as literal text.
                    var alreadyHasText = valueBuilder.Length > 0;

                    scope.RecordInformation($@"current property = {currentPropertyName}");
                    var fieldValue = GetNativeOfficeDocumentProperty(currentPropertyName, documentAdapter, alreadyHasText);
                    scope.RecordInformation($@"current field-value = {fieldValue}");
                    // A part that yields null or empty discards everything read so far and ends
                    // the loop. The mapping then gets an empty string, never a partial value.
                    if (!string.IsNullOrEmpty(fieldValue))
                    {
                        valueBuilder.Append(fieldValue);
                    }
                    else
                    {
                        // If no field can be read then again empty result will be set
                        valueBuilder.Clear();
                        break;
                    }
                }
                result = valueBuilder.ToString();
                scope.SetScopeReturnValue($@"{result}");
            }
            return result;
        }

        /// <summary>
        /// Get a native office-document office-property value using the adapter.
        /// And do special translations.
        /// </summary>
        /// <param name="propertyName">The property-name of the native office-document office-property to get.</param>
        /// <param name="documentAdapter">The document-adapter.</param>
        /// <param name="hasAlreadyText">True, if document has already read some text</param>
        /// <returns>The resulting value; <b>EMPTY</b> if NO value was found.</returns>
        /// <exception cref="ArgumentNullException">
        /// propertyName - NO property-name given!
        /// or
        /// documentAdapter - NO document-adapter given!
        /// </exception>
        private string GetNativeOfficeDocumentProperty(string propertyName, IOfficeDocumentAdapter documentAdapter, bool hasAlreadyText)
        {
            // An empty part, such as the middle of 'Title + + Author' or the end after a trailing
            // '+', throws here. That ends the mapping before anything is written.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException(nameof(propertyName), @"NO property-name given!");
            }
            if (documentAdapter == null)
            {
                throw new ArgumentNullException(nameof(documentAdapter), @"NO document-adapter given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.GetNativeOfficeDocumentProperty, $@"input = '{propertyName}'"))
            {
                var processed = false;
                // The adapter reports whether it recognised the name. Its returned value is kept
                // unless the literal rule below applies.
                result = documentAdapter.GetProperty(propertyName, out processed);

                // Check if source-field is a native property in office-document (only for non-concatenated fields allowed)
                // PropertyName is supposed a value when quotes present
                if (!processed && !SourceFieldLookup.ContainsKey(propertyName.ToUpper(CultureInfo.CurrentCulture)) && hasAlreadyText) 
                {
                    // Reached only when the adapter did not recognise the part, the part is not a
                    // name listed in SourceFieldLookup, and text was already read. Double quotes
                    // are removed, so '" - "' contributes ' - ' to the value.
                    propertyName = propertyName.Replace("\"", "");
                    result = propertyName;
                    scope.RecordInformation($@"field-value SET TO propertyName '{propertyName}'");
                }

                scope.SetScopeReturnValue($@"processed = {processed} | fieldValue for {propertyName} = {result}");
            }
            return result;
        }


        #endregion Source strategies

        #region Business strategies

        /// <summary>
        /// Keys are compared exactly with the trimmed VM/VJ value. '50' yields the current month
        /// number without padding, '-1' the previous year, and '-5' the current year, all from the
        /// local clock.
        /// </summary>
        private IReadOnlyDictionary<string, Func<string>> BusinessConverterStrategies => _businessConverterStrategies ?? (_businessConverterStrategies = new Dictionary<string, Func<string>>
        {
            {@"50", GetCurrentMonth},
            {@"-1", GetLastYear},
            {@"-5", GetCurrentYear}
        });

        /// <summary>
        /// Gets the value of VM and VJ.
        /// </summary>
        /// <param name="fieldMapping">The field-mapping.</param>
        /// <param name="oiDocument">The OI-document.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>The concrete field-value.</returns>
        /// <exception cref="ArgumentNullException">
        /// fieldMapping - NO field-mapping given!
        /// or
        /// oiDocument - NO OI-document given!
        /// </exception>
        private string GetValueForVmVj(FieldMapping fieldMapping, OiDocument oiDocument, string currentValue)
        {
            if (fieldMapping == null)
            {
                throw new ArgumentNullException(nameof(fieldMapping), @"NO field-mapping given!");
            }
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
            }
            string result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.UseCaseBusiness2Module.GetValueForVmVj, $@"{fieldMapping}"))
            {
                // Trimmed so that ' 50 ' still matches a converter key. A null value is checked
                // before the lookup because a null dictionary key would throw.
                result = string.IsNullOrEmpty(currentValue) 
                    ? currentValue
                    : currentValue.Trim();
                scope.RecordInformation($@"input-value = '{result}'");
                if (result != null && BusinessConverterStrategies.ContainsKey(result))
                {
                    scope.RecordInformation($@"business-converter FOUND for '{result}'");
                    // Example: a VM mapping with the constant '50', run in March, becomes '3'. The
                    // later zero check keeps it because 3 is greater than 0.
                    result = BusinessConverterStrategies[result]();
                }
                else
                {
                    scope.RecordInformation($@"NO business-converter FOUND for '{result}'");
                }
                scope.SetScopeReturnValue($@"final-result = '{result}'");
            }
            return result;
        }

        /// <summary>
        /// Month 1 to 12 as plain digits, formatted with the current culture. No two-digit padding
        /// is applied here or afterwards unless the source starts with KAW003802.
        /// </summary>
        private string GetCurrentMonth()
        {
            return DateTime.Now.Month.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The year before the current one, taken from the local clock and formatted with the
        /// current culture.
        /// </summary>
        private string GetLastYear()
        {
            return (DateTime.Now.Year - 1).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The current year from the local clock. A VJ value of '-5' is replaced by this.
        /// </summary>
        private string GetCurrentYear()
        {
            return DateTime.Now.Year.ToString(CultureInfo.CurrentCulture);
        }

        #endregion Business strategies
    }
}
