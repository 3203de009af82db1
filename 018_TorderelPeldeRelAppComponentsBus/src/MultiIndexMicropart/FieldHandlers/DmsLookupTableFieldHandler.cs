/*
 * Fills the pick list of an index field from the lookup table configured on the matching DDC field
 * of the current archive. GetInitialEditingInfo first reads the archive name from the multi-index
 * state handler. It then finds the DDC field whose name matches the field's physical name. Next it
 * runs that field's lookup-table definition as a query and copies one column of every returned
 * document into a freshly rebuilt single-table DataSet on the editing info. The DDC field provider
 * is resolved once and cached on the instance, and non-system failures are recorded and surface as
 * DmsAppComponentsBusinessException, either as thrown or wrapped.
 */
#region Precompiler entries

#endregion

#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;

#endregion

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    /// <summary>
    /// This is DmsLookupTableFieldHandler class.
    /// </summary>
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsLookupTableFieldHandler")]
    public sealed class DmsLookupTableFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        #region Constants and enums

        /// <summary>
        /// Archive name used only when no IDmsMultiIndexStateHandler service is registered on the
        /// work item.
        /// </summary>
        private const string DefaultArchiveName = "I_ARCHIV";
        /// <summary>
        /// Name given to the single table that CreateDataTable puts into the list-of-values
        /// DataSet.
        /// </summary>
        private const string LookupTableName = "LookupTable";


        #endregion

        #region Fields and properties

        /// <summary>
        /// Backing field for DdcFieldsProvider; null until the first lookup, then reused for the
        /// lifetime of the handler.
        /// </summary>
        private IDdcFieldCollectionProvider _ddcFieldsProvider;


        #endregion

        #region Methods

        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardEditingInfo(editingInfo);

            // The recorder scope is opened by a using block, so it is closed even when an
            // exception leaves the method.
            using (var recorder = DmsRecorder.RecordScope(Reasons.UnusualProgramFlow, 
                                                          FieldHandlersModule.LookupTableGetInitialEditingInfo, 
                                                          editingInfo.Field.PhysicalName, 
                                                          TraceCategory.Microparts, 
                                                          this))
            {
                try
                {
                    // Returns null when the archive has DDC fields but none named like the
                    // physical name; throws when the archive has no field collection at all.
                    var ddcField = GetDdcFieldForMultiIndexField(editingInfo.Field);

                    if (ddcField != null)
                    {
                        recorder.RecordInformation("DDC-field OK ({0})", ddcField.LookupTableDef);

                        GetEditingInfoFromLookupTable(editingInfo, ddcField);

                        recorder.RecordInformation("data OK");
                    }
                    else
                    {
                        // Thrown inside the try so the catch below records it, then rethrows it
                        // unchanged because it is already the business exception type.
                        throw new DmsAppComponentsBusinessException("NO DDC-field (<null>)");
                    }
                }
                catch (Exception ex)
                {
                    // System exceptions leave without being recorded or wrapped; every other
                    // exception is recorded exactly once here.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Exception, 
                                            FieldHandlersModule.LookupTableGetInitialEditingInfo, 
                                            TraceCategory.Microparts, 
                                            ex);

                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    // Any remaining exception is wrapped so callers see one business exception
                    // type, with the original kept as the inner exception.
                    throw new DmsAppComponentsBusinessException("ERROR in GetInitialEditingInfo (Lookup-table)", 
                                                                ex);
                }
            }
        }

        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            using (DmsRecorder.RecordScope(Reasons.UnusualProgramFlow, 
                                           FieldHandlersModule.LookupTableGetValueFieldGroup, 
                                           currentField.PhysicalName, 
                                           TraceCategory.Microparts, 
                                           this))
            {
                try
                {
                    // The group always holds only the current field, so a lookup-table field is
                    // never grouped with other value fields; valueFields is not consulted.
                    var valueFieldGroup = new MultiIndexValueFieldGroup
                                          {
                                              ValueFields = new List<MultiIndexValueField>
                                                            {
                                                                currentField
                                                            }
                                          };

                    return valueFieldGroup;
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Exception, 
                                            FieldHandlersModule.LookupTableGetValueFieldGroup, 
                                            TraceCategory.Microparts, 
                                            ex);

                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("ERROR in GetValueFieldGroup (Lookup-table)", 
                                                                ex);
                }
            }
        }

        /// <summary>
        /// Resolves the provider from DmsServiceProvider on first access; if the service comes back
        /// null, the null check repeats and resolution is tried again on the next access.
        /// </summary>
        private IDdcFieldCollectionProvider DdcFieldsProvider
        {
            get
            {
                if (_ddcFieldsProvider == null)
                {
                    _ddcFieldsProvider = DmsServiceProvider.GetService<IDdcFieldCollectionProvider>();
                }

                return _ddcFieldsProvider;
            }
        }

        private IDdcField GetDdcFieldForMultiIndexField(MultiIndexField multiIndexField)
        {
            if (multiIndexField == null)
            {
                throw new ArgumentNullException("multiIndexField", 
                                                "NO multiIndexField given!");
            }

            IDdcField ddcField;

            using (var recorder = DmsRecorder.RecordScope(Reasons.UnusualProgramFlow, 
                                                          FieldHandlersModule.LookupTableGetDdcFieldForMultiIndexField, 
                                                          multiIndexField.PhysicalName, 
                                                          TraceCategory.Microparts, 
                                                          this))
            { 
                // Falls back to DefaultArchiveName when no state handler is registered, so a field
                // collection is always requested for some archive.
                var archiveName = GetCurrentArchiveName();
    
                recorder.RecordInformation(archiveName);
    
                var ddcFields = DdcFieldsProvider.GetFieldCollection(archiveName);
    
                if (ddcFields != null)
                {
                    // Matching ignores case, so a physical name "ABC" finds a DDC field named
                    // "Abc". SingleOrDefault yields null for no match and throws
                    // InvalidOperationException if two DDC fields differ only by case.
                    ddcField = ddcFields.SingleOrDefault(field => string.Equals(field.Name, multiIndexField.PhysicalName, StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    // A null collection is treated as an error for the whole archive, unlike a
                    // single missing field, which comes back as null.
                    var message = string.Format(CultureInfo.CurrentCulture, "ERROR: NO DDC-fields for '{0}'", archiveName);
    
                    recorder.RecordInformation(message);
    
                    throw new DmsAppComponentsBusinessException(message);
                }
            }

            return ddcField;
        }

        private string GetCurrentArchiveName()
        {
            var stateHandler = WorkItem.Services.Get<IDmsMultiIndexStateHandler>();

            // RequestData is read without a null check, so a registered state handler must carry
            // request data.
            return stateHandler != null ? stateHandler.RequestData.ArchiveName : DefaultArchiveName;
        }

        private void GetEditingInfoFromLookupTable(MultiIndexFieldEditingInfo editingInfo, IDdcField ddcField)
        {
            if (editingInfo == null)
            {
                throw new ArgumentNullException("editingInfo", "NO editingInfo given!");
            }

            if (ddcField == null)
            {
                throw new ArgumentNullException("ddcField", "NO ddcField given!");
            }

            using (var recorder = DmsRecorder.RecordScope(Reasons.UnusualProgramFlow,
                                                          FieldHandlersModule.LookupTableGetEditingInfoFromLookupTable,
                                                          string.Format("{0} | {1}", ddcField.LookupTableDef, ddcField.LookupTableField),
                                                          TraceCategory.Microparts,
                                                          this))
            {
                var lookupTableDef = ddcField.LookupTableDef;
                var lookupTableField = ddcField.LookupTableField;

                recorder.RecordInformation(string.Format("Initial data - lookup-table: {0} | lookup-field: {1}", 
                                                         lookupTableDef, 
                                                         lookupTableField));

                // Without a lookup table, or with an empty definition or field name, the method
                // returns quietly and leaves ListOfValues and ListSet as they were.
                if (ddcField.HasLookupTable && !string.IsNullOrEmpty(lookupTableDef) && !string.IsNullOrEmpty(lookupTableField))
                {
                    var saperionApplication = DmsServiceProvider.GetService<ISaperionApplication>();
    
                    if (saperionApplication != null)
                    {
                        // LookupTableDef is used as the query text; the cursor is disposed when
                        // the block ends.
                        using (var cursor = saperionApplication.SelectSql(lookupTableDef))
                        {
                            var numberOfDocuments = cursor.Count;

                            recorder.RecordInformation(string.Format("cursor-count: {0}", numberOfDocuments));

                            var documentCounter = 0;

                            // The table is built before the loop, so Tables[0] below is always the
                            // new lookup table with one string column named after
                            // lookupTableField.
                            CreateDataTable(editingInfo.ListOfValues, new[] { lookupTableField });

                            recorder.RecordInformation(string.Format("table created from field: {0}", lookupTableField));

                            cursor.First();

                            // The loop is driven by the count read up front rather than by the
                            // cursor. With a count of 3 and a null second document, the loop still
                            // runs three times and adds two rows.
                            while (documentCounter < numberOfDocuments)
                            {
                                var ddcValue = cursor.Document;

                                if (ddcValue != null)
                                {
                                    var fieldValue = ddcValue.GetProperty(lookupTableField);

                                    recorder.RecordInformation(string.Format("field: {0} | value: {1}", 
                                                                             lookupTableField, 
                                                                             fieldValue));

                                    var row = editingInfo.ListOfValues.Tables[0].NewRow(); 
                    
                                    row[lookupTableField] = fieldValue;

                                    recorder.RecordInformation("field-value SET");

                                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);

                                    recorder.RecordInformation("row ADDED");
                                }
                                else
                                {
                                    recorder.RecordInformation(string.Format("WARNING: document is <null> at index {0}", documentCounter)); 
                                }

                                // Both the cursor and the counter advance even after a null
                                // document; dropping either step would repeat a document or never
                                // end the loop.
                                cursor.Next();
                                documentCounter++;
                            }

                            // Set only after the whole cursor has been read. DisplayMember names
                            // the single column, so the list shows the lookup value itself.
                            editingInfo.ListSet = true;
                            editingInfo.DisplayMember = lookupTableField;
                        }
                    }
                    else
                    {
                        // Reached only when the field does define a usable lookup table, so a
                        // missing application service is reported as an error here.
                        throw new DmsBusinessException("Saperion-application is <null>!");
                    }
                }
            }
        }

        private void CreateDataTable(DataSet dataSet, string[] dataColumns)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet", "NO dataSet given!");
            }

            // An empty column array is rejected with the same exception as a null one.
            if (dataColumns == null || dataColumns.Length == 0)
            {
                throw new ArgumentNullException("dataColumns", "NO dataColumns given!");
            }

            // Existing tables, including a list built by an earlier call, are discarded, so
            // Tables[0] is always the lookup table added next.
            if (dataSet.Tables.Count > 0)
            {
                dataSet.Tables.Clear();
            }

            dataSet.Tables.Add(LookupTableName);

            // Each name becomes a string column; a repeated name makes Columns.Add throw
            // DuplicateNameException.
            foreach (string col in dataColumns)
            {
                dataSet.Tables[0].Columns.Add(col, typeof(string));
            }
        }


        #endregion
    }
}
