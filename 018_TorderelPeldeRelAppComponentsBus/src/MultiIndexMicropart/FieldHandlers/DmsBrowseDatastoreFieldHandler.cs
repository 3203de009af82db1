/*
 * Builds the pick-list tables for browse fields in a multi-index dialog, and builds the group of
 * fields that a picked row fills. GetInitialEditingInfo finds a loader by the field's physical
 * name. The loader rebuilds the editing info's DataSet as one string-typed table, reads entities
 * with SysIndexState below 65000 from the data-access layer into its rows, and chooses the column
 * the list shows. The picked DataRow later comes back as the field's DataObject, and
 * GetValueFieldGroup uses a second name-keyed table of builders to copy that row's other columns
 * into partner fields. Both tables use the same twenty physical names, so a new field name has to
 * be added to both before it can load and be picked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using FieldHandlersModule = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog.FieldHandlersModule;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    /// <summary>
    /// The field-handler for browsing a Data-Store via BrowseDatastoreDialog.
    /// </summary>
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsBrowseDatastoreFieldHandler")]
    public sealed class DmsBrowseDatastoreFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        //*** Constants ***
        private const String BrowseTableName = "BrowseTable";
        private const String ColumnIdValue = "Id";           // keep in sync with ID-Column in DataStoreFormLoader.show_list
        private const String ColumnNameValue = "Name";       // keep in sync with NAME-Column in DataStoreFormLoader.show_list
        private const String ColumnNumberValue = "Nummer";   // keep in sync with NR-Column in DataStoreFormLoader.show_list
        private const String ColumnGroupNameValue = "Gruppe"; // keep in sync with GRUPPE-Column in DataStoreFormLoader.show_list
        /// <summary>
        /// Id/Name layout shared by the record-type, record-state, document-state, access-list and
        /// object loaders. The object group builder reads the picked field's partner from these two
        /// columns.
        /// </summary>
        private static readonly String[] BasicDataColumns = { ColumnIdValue, ColumnNameValue };
        /// <summary>
        /// Client layout. The array order only sets the column order in the table. MANDANT_NR,
        /// MANDANT_BEZ, MANDANT_ID and MANDANT_GRUPPE are each filled later from one of these
        /// columns by its name.
        /// </summary>
        private static readonly String[] ClientDataColumns = { ColumnNumberValue, ColumnNameValue, ColumnIdValue, ColumnGroupNameValue };
        /// <summary>
        /// Layout for cost, account, order, case and project lists. Id holds the entity's number,
        /// Name its text and Nummer the client number, so one picked row can fill both a number
        /// field and a text field.
        /// </summary>
        private static readonly String[] IdNameNumberColumns = { ColumnIdValue, ColumnNameValue, ColumnNumberValue };
        /// <summary>
        /// Cache of loaders keyed by physical name. EditingInfoStrategies builds it on first
        /// access, and it is then kept for the life of this handler instance.
        /// </summary>
        private IDictionary<String, Action<MultiIndexFieldEditingInfo>> _editingInfoStrategies;
        /// <summary>
        /// Cache of group builders keyed by physical name. FieldGroupStrategies builds it on first
        /// access. Its keys mirror those of the loader cache.
        /// </summary>
        private IDictionary<String, Func<MultiIndexValueField, IReadOnlyDictionary<String, MultiIndexValueField>, MultiIndexValueFieldGroup>> _fieldGroupStrategies;

        /// <see cref="IMultiIndexFieldHandler.GetInitialEditingInfo"/>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<String, MultiIndexValueField> valueFields)
        {
            // The guard runs before editingInfo.Field.PhysicalName is read to open the trace scope
            // on the next line.
            GuardEditingInfo(editingInfo);
            // The scope is disposed when the method leaves, whether the loader finished or an
            // exception was rethrown from the catch block.
            using (IRecorderScope traceScope = DmsRecorder.RecordScope(Reasons.MethodEnter, FieldHandlersModule.BrowseDataGetInitialEditingInfo, editingInfo.Field.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                try
                {
                    // is physical name valid for strategies?
                    Action<MultiIndexFieldEditingInfo> editingInfoAction = GetEditingInfoStrategyForField(editingInfo.Field.PhysicalName);
                    // Records whether the lookup found a loader, before that result decides
                    // between loading the list and throwing.
                    traceScope.RecordInformation(editingInfoAction != null ? "strategy OK" : " strategy <null>");
                    // A null loader means the name is not a key of EditingInfoStrategies. A null
                    // or empty name has already thrown ArgumentNullException inside the lookup and
                    // reaches the catch below. ListSet is set only after the loader returns
                    // without throwing, so a failed load leaves the flag as it was.
                    if (editingInfoAction != null)
                    {
                        // execute the specific editing-info method
                        editingInfoAction.Invoke(editingInfo);

                        // set the flag that the list-of-values is already loaded
                        editingInfo.ListSet = true;
                    }
                    else
                    {
                        // an invalid physical-field name was given !!
                        throw new DmsAppComponentsBusinessException(String.Format(CultureInfo.CurrentCulture, "NO editing-strategy for {0}", editingInfo.Field.PhysicalName));
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions the helper counts as system exceptions leave at once, unrecorded
                    // and unwrapped. Every other kind is recorded once below before it leaves.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Error, FieldHandlersModule.BrowseDataGetInitialEditingInfo, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", ex);
                    // Business exceptions, including the one raised above for an unknown name,
                    // pass through unchanged, so the caller sees their original message.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                    {
                        throw;
                    }
                    // Any other failure, for example one from the data-access layer, is wrapped.
                    // Callers therefore always get the business exception type, with the original
                    // as its inner exception.
                    throw new DmsAppComponentsBusinessException("ERROR in GetInitialEditingInfo (Browse datastore)", ex);
                }
            }
        }

        /// <see cref="IMultiIndexFieldHandler.GetValueFieldGroup"/>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<String, MultiIndexValueField> valueFields)
        {
            // The guard runs before currentField.PhysicalName is read for the trace scope.
            GuardCurrentField(currentField);
            // Stays null unless a builder runs. Only the builder's return value is ever assigned
            // here.
            MultiIndexValueFieldGroup result = null;
            using (IRecorderScope traceScope = DmsRecorder.RecordScope(Reasons.MethodEnter, FieldHandlersModule.BrowseDataGetValueFieldGroup, currentField.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                try
                {
                    // The lookup uses the dictionary's default comparer, so the name must match a
                    // key exactly, including case. For example, "vorgang_nr" is not found, even
                    // though the Vorgang builder itself compares names case-insensitively.
                    if (FieldGroupStrategies.ContainsKey(currentField.PhysicalName))
                    {
                        Func<MultiIndexValueField, IReadOnlyDictionary<String, MultiIndexValueField>, MultiIndexValueFieldGroup> fieldGroupFunc = FieldGroupStrategies[currentField.PhysicalName];
                        // A key registered with a null delegate is turned into a traced business
                        // exception instead of failing on Invoke.
                        if (fieldGroupFunc != null)
                        {
                            // The builder gets the full field dictionary so that some builders can
                            // update partner fields that already exist instead of creating new
                            // ones.
                            result = fieldGroupFunc.Invoke(currentField, valueFields);
                        }
                        else
                        {
                            string errText = String.Format(CultureInfo.CurrentCulture, "ERROR: group-strategy for field '{0}' is <null>", currentField.PhysicalName);
                            traceScope.RecordInformation(errText);
                            throw new DmsAppComponentsBusinessException(errText);
                        }
                    }
                    else
                    {
                        // Any name without a builder ends here. It produces the same traced
                        // business exception as a null builder, with its own message.
                        string errText = String.Format(CultureInfo.CurrentCulture, "ERROR: field '{0}' NOT found in group-strategies", currentField.PhysicalName);
                        traceScope.RecordInformation(errText);
                        throw new DmsAppComponentsBusinessException(errText);
                    }
                }
                catch (Exception ex)
                {
                    // Same three-way handling as in GetInitialEditingInfo: system exceptions pass
                    // unrecorded, business exceptions are recorded and rethrown, and all others
                    // are recorded and wrapped.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Error, FieldHandlersModule.BrowseDataGetValueFieldGroup, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", ex);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("ERROR in GetValueFieldGroup (Browse datastore)", ex);
                }
                // Reached only when no exception left the try block, so the scope's return value
                // is set only after a builder returned.
                traceScope.SetScopeReturnValue(result != null ? "result-group OK" : "result-group <null>");
            }
            return result;
        }

        #region Metadata helper methods for specific editing-infos
        /// <summary>
        /// Each ID/BEZ pair maps to the same loader, so both fields of a pair show the same rows.
        /// The group builder then fills whichever field was not picked from the chosen row.
        /// </summary>
        private IDictionary<String, Action<MultiIndexFieldEditingInfo>> EditingInfoStrategies
        {
            get
            {
                if (_editingInfoStrategies == null)
                {
                    // The initializer calls Add for each entry. A duplicate key here would throw
                    // ArgumentException the first time this property is read.
                    _editingInfoStrategies = new Dictionary<string, Action<MultiIndexFieldEditingInfo>>
                    {
                      { "BELEG_ART", MakeEditingInfoForRecordType },
                      { "BELEG_STATUS", MakeEditingInfoForRecordState },
                      { "DOKU_STATUS", MakeEditingInfoForDocumentState },
                      { "DOKU_ACL", MakeEditingInfoForDocumentAcl },
                      { "OBJEKT_01_ID", MakeEditingInfoForObject01 },
                      { "OBJEKT_01_BEZ", MakeEditingInfoForObject01 }, // depends on next field
                      { "OBJEKT_02_ID", MakeEditingInfoForObject02 },
                      { "OBJEKT_02_BEZ", MakeEditingInfoForObject02 }, // depends on next field
                      { "OBJEKT_03_ID", MakeEditingInfoForObject03 },
                      { "OBJEKT_03_BEZ", MakeEditingInfoForObject03 }, // depends on next field
                      { "MANDANT_NR", MakeEditingInfoForClientNumber },
                      { "KOST1_NR", MakeEditingInfoForKostNr },
                      { "KOST2_NR", MakeEditingInfoForKostNr },
                      { "SACHKONTO_NR", MakeEditingInfoForSachkonto },
                      { "VERTRAGS_STATUS", MakeEditingInfoForVertragsstatus },
                      { "AUFTRAG_NR", MakeEditingInfoForAuftragsNr },
                      { "VORGANG_NR", MakeEditingInfoForVorgang },
                      { "VORGANG_BEZ", MakeEditingInfoForVorgang }, // depends on next field
                      { "PROJEKT_NR", MakeEditingInfoForProjekt },
                      { "PROJEKT_BEZ", MakeEditingInfoForProjekt } // depends on next field
                    };
                }
                return _editingInfoStrategies;
            }
        }

        /// <summary>
        /// Returns null instead of throwing for an unknown name, so GetInitialEditingInfo can trace
        /// the result and raise its own business exception. Only a null or empty name throws here.
        /// </summary>
        private Action<MultiIndexFieldEditingInfo> GetEditingInfoStrategyForField(String physicalName)
        {
            Action<MultiIndexFieldEditingInfo> result = null;
            if (String.IsNullOrEmpty(physicalName))
            {
                throw new ArgumentNullException("physicalName", "NO physical-name given!");
            }
            if (EditingInfoStrategies.ContainsKey(physicalName))
            {
                result = EditingInfoStrategies[physicalName];
            }
            return result;
        }

        // create the DataSet and DataTable and its columns for the EDITING INFO
        private void CreateDataTable(DataSet dataSet, params String[] dataColumns)
        {
            // Every loader passes its editingInfo.ListOfValues here before it adds any rows.
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet", "NO dataSet given!");
            }
            // Because of the params signature, a call with no column names arrives as an empty
            // array and is rejected here.
            if ((dataColumns == null) || (dataColumns.Length == 0))
            {
                throw new ArgumentNullException("dataColumns", "NO dataColumns given!");
            }

            // create new DataTable container
            if (dataSet.Tables.Count > 0)
            {
                // Removes any table from an earlier load, so the browse table is always Tables[0],
                // which every loader indexes directly. Reloading a field therefore discards its
                // previous rows.
                dataSet.Tables.Clear();
            }
            // Every list gets the same table name. Because the set is cleared first, the name
            // never collides inside one DataSet.
            dataSet.Tables.Add(BrowseTableName);

            // create the DataColumns
            foreach (String dataColumn in dataColumns)
            {
                // All columns are typed String. A cell that a loader does not assign stays DBNull,
                // which the readers below treat as "no value".
                dataSet.Tables[0].Columns.Add(dataColumn, typeof(System.String));
            }
        }

        /// <summary>
        /// Builds a group title from the second underscore-separated part of the name.
        /// "OBJEKT_02_ID" splits into OBJEKT, 02 and ID, which gives "Objekt 02". A name with no
        /// underscore gives just "Objekt ", and a null or empty name throws.
        /// </summary>
        private string GroupNameFromPhysicalName(string physicalName)
        {
            StringBuilder result = new StringBuilder(@"Objekt ");
            if (String.IsNullOrEmpty(physicalName))
            {
                throw new ArgumentNullException("physicalName", "NO physical-name given!");
            }
            string[] physicalNameArray = physicalName.Split('_');
            if (physicalNameArray.Length > 1)
            {
                result.Append(physicalNameArray[1].Trim());
            }
            return result.ToString();
        }

        // returns the matching field for the current Object-ID or -Name field
        // depending on the PhysicalName of the current field
        private MultiIndexValueField GetDependentObjectField(MultiIndexValueField theField, DataRow dataRow)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }

            // A new partner field is built on every call instead of being taken from the current
            // field list. The switch covers exactly the six OBJEKT keys registered in
            // FieldGroupStrategies.
            MultiIndexValueField result = new MultiIndexValueField();
            switch (theField.PhysicalName)
            {
                // Picking an Id fills the name partner from the Name column, and picking a name
                // fills the Id partner from the Id column. The same mirror holds for objects 02
                // and 03.
                case "OBJEKT_01_ID":
                    result.PhysicalName = "OBJEKT_01_BEZ";
                    result.DisplayName = "Objekt 01 - Name";
                    SetObjectFieldValue(result, ColumnNameValue, dataRow);
                    break;
                case "OBJEKT_01_BEZ":
                    result.PhysicalName = "OBJEKT_01_ID";
                    result.DisplayName = "Objekt 01 - Id";
                    SetObjectFieldValue(result, ColumnIdValue, dataRow);
                    break;

                case "OBJEKT_02_ID":
                    result.PhysicalName = "OBJEKT_02_BEZ";
                    result.DisplayName = "Objekt 02 - Name";
                    SetObjectFieldValue(result, ColumnNameValue, dataRow);
                    break;
                case "OBJEKT_02_BEZ":
                    result.PhysicalName = "OBJEKT_02_ID";
                    result.DisplayName = "Objekt 02 - Id";
                    SetObjectFieldValue(result, ColumnIdValue, dataRow);
                    break;

                case "OBJEKT_03_ID":
                    result.PhysicalName = "OBJEKT_03_BEZ";
                    result.DisplayName = "Objekt 03 - Name";
                    SetObjectFieldValue(result, ColumnNameValue, dataRow);
                    break;
                case "OBJEKT_03_BEZ":
                    result.PhysicalName = "OBJEKT_03_ID";
                    result.DisplayName = "Objekt 03 - Id";
                    SetObjectFieldValue(result, ColumnIdValue, dataRow);
                    break;
            }

            return result;
        }

        // read from DataRow and set the requested field
        private void SetObjectFieldValue(MultiIndexValueField field, String columnName, DataRow dataRow)
        {
            // Both the field and the column name are required. The row may be null, and then only
            // DataObject is set.
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given");
            }
            // Checked before the row is touched, so a missing column name fails even when the row
            // is null.
            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName", "NO columnName given");
            }

            // fill the DataObject for dependent object-fields
            field.DataObject = dataRow;

            // set the object-name of the requested Object-Field
            if ((dataRow != null) && (dataRow[columnName] != DBNull.Value))
            {
                // Cells in tables made by CreateDataTable are strings and take this branch. For
                // any other type, Value gets the text form while ValueObject keeps the raw cell
                // object. When the cell is DBNull, Value and ValueObject keep whatever the field
                // already held.
                String value = dataRow[columnName] as String;
                if (value != null)
                {
                    field.Value = value as String;
                    field.ValueObject = value;
                }
                else
                {
                    field.Value = dataRow[columnName].ToString();
                    field.ValueObject = dataRow[columnName];
                }
            }
        }

        // read the requested value from the data-row
        private string GetStringValueForColumn(DataRow data, String columnName)
        {
            // A column name that the row's table does not have makes the DataRow indexer throw
            // ArgumentException. This check only rejects null or empty names.
            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName", "NO columnName given!");
            }
            // An empty string is the result for a null row or a DBNull cell. A cell holding a
            // non-string object gives null through the as-cast.
            String result = String.Empty;
            if ((data != null) && (data[columnName] != DBNull.Value))
            {
                result = data[columnName] as String;
            }
            return result;
        }

        // returns the required dependent field, creates it if not already existing and updates it with the passed value
        private void AddOrUpdateDependentFieldFromData(DataRow data, String physicalName, String displayName, String columnName,
            IReadOnlyDictionary<String, MultiIndexValueField> valueFieldList, IList<MultiIndexValueField> resultingFieldList, bool hidden = false)
        {
            // Names, column and both lists are required. The row may be null, and then the partner
            // field gets an empty value.
            if (String.IsNullOrEmpty(physicalName))
            {
                throw new ArgumentNullException("physicalName", "NO physicalName given!");
            }
            if (String.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName", "NO displayName given!");
            }
            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName", "NO columnName given!");
            }
            if (valueFieldList == null)
            {
                throw new ArgumentNullException("valueFieldList", "NO valueFieldList given");
            }
            if (resultingFieldList == null)
            {
                throw new ArgumentNullException("resultingFieldList", "NO resultingFieldList given!");
            }
            // If GetDependentField returns a field, that field is updated in place with the row,
            // its visibility and its value. Otherwise a new field with the given physical and
            // display names is created.
            MultiIndexValueField result = GetDependentField(physicalName, valueFieldList);
            if (result == null)
            {
                result = new MultiIndexValueField { PhysicalName = physicalName, DisplayName = displayName };
            }
            result.DataObject = data;
            // Hidden is applied to found fields too, so a visible existing partner becomes hidden
            // when the client group passes true.
            result.Hidden = hidden;
            // With no row the value is String.Empty. The same string goes into both Value and
            // ValueObject.
            String value = String.Empty;
            if (data != null)
            {
                value = GetStringValueForColumn(data, columnName);
            }
            result.Value = value;
            result.ValueObject = value;
            // Appended after the fields already in the group list, so the order of the group
            // follows the order of the calls.
            resultingFieldList.Add(result);
        }
        #endregion

        #region get initial editing info strategies
        /// <summary>
        /// Fills Id/Name rows from record types, formatting the identifier with the current
        /// culture. The list shows the Name column.
        /// </summary>
        private void MakeEditingInfoForRecordType(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);

            // retrieve all record-types from access layer
            IDmsDataModelAccess<IRecordType> recordTypeAccess = DataAccessService.AsDataModelAccess<IRecordType>();
            if (recordTypeAccess != null)
            {
                // Only entities with SysIndexState below 65000 are listed. Every loader in this
                // region except the access-list loader applies the same filter.
                IEnumerable<IRecordType> recordTypes = recordTypeAccess.Read(recType => recType.SysIndexState < 65000);
                foreach (IRecordType recordType in recordTypes)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = recordType.Identifier.ToString(CultureInfo.CurrentCulture);
                    row[ColumnNameValue] = recordType.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                // The display column is set only after the rows are loaded. When data access is
                // missing, the table has already been created empty and the exception below is
                // raised instead.
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IRecordType");
            }
        }

        /// <summary>
        /// Same pattern as the record-type loader, reading record states into Id/Name rows and
        /// showing the name.
        /// </summary>
        private void MakeEditingInfoForRecordState(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);

            // retrieve all record-states from access layer
            IDmsDataModelAccess<IRecordState> recordStateAccess = DataAccessService.AsDataModelAccess<IRecordState>();
            if (recordStateAccess != null)
            {
                IEnumerable<IRecordState> recordStates = recordStateAccess.Read(recState => recState.SysIndexState < 65000);
                foreach (IRecordState recordState in recordStates)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = recordState.Identifier.ToString(CultureInfo.CurrentCulture);
                    row[ColumnNameValue] = recordState.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IRecordState");
            }
        }

        /// <summary>
        /// Same pattern for document states: identifier as Id, name as Name, and the Name column
        /// shown.
        /// </summary>
        private void MakeEditingInfoForDocumentState(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);

            // retrieve all document-states from access layer
            IDmsDataModelAccess<IDocumentState> docStateAccess = DataAccessService.AsDataModelAccess<IDocumentState>();
            if (docStateAccess != null)
            {
                IEnumerable<IDocumentState> documentStates = docStateAccess.Read(docState => docState.SysIndexState < 65000);
                foreach (IDocumentState docState in documentStates)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = docState.Identifier.ToString(CultureInfo.CurrentCulture);
                    row[ColumnNameValue] = docState.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IDocumentState");
            }
        }

        /// <summary>
        /// Also serves OBJEKT_01_BEZ, so both fields list the same Id/Name rows. Their order is the
        /// order Read returns, because no sort is applied.
        /// </summary>
        private void MakeEditingInfoForObject01(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);

            // retrieve all Object01s from access layer
            IDmsDataModelAccess<IObject01> object01Access = DataAccessService.AsDataModelAccess<IObject01>();
            if (object01Access != null)
            {
                IEnumerable<IObject01> object01s = object01Access.Read(obj01 => obj01.SysIndexState < 65000);
                foreach (IObject01 object01 in object01s)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = object01.Identifier.ToString(CultureInfo.CurrentCulture);
                    row[ColumnNameValue] = object01.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IObject01");
            }
        }

        /// <summary>
        /// Same loader shape for object 02, serving both OBJEKT_02_ID and OBJEKT_02_BEZ.
        /// </summary>
        private void MakeEditingInfoForObject02(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);

            // retrieve all Object02s from access layer
            IDmsDataModelAccess<IObject02> object02Access = DataAccessService.AsDataModelAccess<IObject02>();
            if (object02Access != null)
            {
                IEnumerable<IObject02> object02s = object02Access.Read(obj02 => obj02.SysIndexState < 65000);
                foreach (IObject02 object02 in object02s)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = object02.Identifier.ToString(CultureInfo.CurrentCulture);
                    row[ColumnNameValue] = object02.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IObject02");
            }
        }

        /// <summary>
        /// Same loader shape for object 03, serving both OBJEKT_03_ID and OBJEKT_03_BEZ.
        /// </summary>
        private void MakeEditingInfoForObject03(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);

            // retrieve all Object03s from access layer
            IDmsDataModelAccess<IObject03> object03Access = DataAccessService.AsDataModelAccess<IObject03>();
            if (object03Access != null)
            {
                IEnumerable<IObject03> object03s = object03Access.Read(obj03 => obj03.SysIndexState < 65000);
                foreach (IObject03 object03 in object03s)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = object03.Identifier.ToString(CultureInfo.CurrentCulture);
                    row[ColumnNameValue] = object03.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IObject03");
            }
        }

        /// <summary>
        /// Loads clients into the four-column client layout. The list shows the client number.
        /// </summary>
        private void MakeEditingInfoForClientNumber(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, ClientDataColumns);

            // retrieve all clients from access layer
            IDmsDataModelAccess<IClient> clientAccess = DataAccessService.AsDataModelAccess<IClient>();
            if (clientAccess != null)
            {
                // Clients are ordered by the key that SortOrder.OrderByNumbering returns for each
                // client number, after the SysIndexState filter is applied.
                IEnumerable<IClient> clients = clientAccess.Read(client => client.SysIndexState < 65000).OrderBy(c => SortOrder.OrderByNumbering(c.Number));
                foreach (IClient client in clients)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    // Nummer is the shown column and also the cell that the MANDANT_NR group
                    // builder later copies back into the picked field's value.
                    row[ColumnNumberValue] = client.Number;
                    row[ColumnNameValue] = client.Name;
                    row[ColumnIdValue] = client.Identifier; // normally empty
                    row[ColumnGroupNameValue] = client.Group; // normally empty
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnNumberValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IClient");
            }
        }

        /// <summary>
        /// Lists access lists by name, with their description as the Name column where one is
        /// usable.
        /// </summary>
        private void MakeEditingInfoForDocumentAcl(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);

            // retrieve all access-lists from access layer
            IDmsDataModelAccess<IAccessList> acessListAccess = DataAccessService.AsDataModelAccess<IAccessList>();
            // Unlike the other loaders, all access lists are read with no SysIndexState filter,
            // then filtered in memory to those with a non-empty Name and Description.
            if (acessListAccess != null)
            {
                // Filter out access-lists with empty Name or Description (see TORDEREL_Zugriffsverwaltung_Arbeitsschritte_v3.1.doc, chapter 3.1.4.5)
                IEnumerable<IAccessList> accessLists = acessListAccess.Read().Where(acl => !String.IsNullOrEmpty(acl.Name) && !String.IsNullOrEmpty(acl.Description));
                foreach (IAccessList accessList in accessLists)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    // The access list's name serves as the Id, and the Id column is also the shown
                    // column set below.
                    row[ColumnIdValue] = accessList.Name;
                    // Description can contain things like:
                    // "$ (dev 2) Durchsehen und Freigeben von Steuerkonto und Ausnutzung"
                    // "$ [SuTest (0) Freigabe0]"
                    // "$ (bst 0) Durchsehen und Freigeben von Vorjahresbetrag und Verschieben in Finanzkonto"
                    // "$ (dev 0) Durchsehen und Freigeben von Steuerkonto und Ausnutzung"
                    // Therefore filter those Tolldings out
                    if (!accessList.Description.StartsWith("$"))
                    {
                        // A description starting with "$" leaves the Name cell DBNull instead of
                        // skipping the row. Such lists still appear, listed only by their name.
                        row[ColumnNameValue] = accessList.Description;
                    }
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnIdValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IAccessList");
            }
        }

        /// <summary>
        /// KOST1_NR, compared case-insensitively, loads cost centres. Every other name mapped to
        /// this loader, that is KOST2_NR, loads cost units. Both fill Id with the entity number,
        /// Name with LongName and Nummer with the client number.
        /// </summary>
        private void MakeEditingInfoForKostNr(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);
            if (String.Equals(editingInfo.Field.PhysicalName, @"KOST1_NR", StringComparison.OrdinalIgnoreCase))
            {
                // retrieve all CompanyCostCentres from access layer
                IDmsDataModelAccess<ICompanyCostCentre> costCentreAccess = DataAccessService.AsDataModelAccess<ICompanyCostCentre>();
                if (costCentreAccess != null)
                {
                    // Cost centres are ordered by the OrderByNumbering key of their number, so the
                    // list follows the shown Id column.
                    IEnumerable<ICompanyCostCentre> costCentres = costCentreAccess.Read(costCentre => costCentre.SysIndexState < 65000).OrderBy(cost => SortOrder.OrderByNumbering(cost.Number));
                    foreach (ICompanyCostCentre costCentre in costCentres)
                    {
                        DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                        row[ColumnIdValue] = costCentre.Number;
                        row[ColumnNameValue] = costCentre.LongName;
                        row[ColumnNumberValue] = costCentre.ClientNumber;
                        editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                    }
                }
                else
                {
                    throw new DmsAppComponentsBusinessException("NO data-access for ICompanyCostCentre");
                }
            }
            else
            {
                // retrieve all CompanyCostUnits from access layer
                IDmsDataModelAccess<ICompanyCostUnit> costUnitAccess = DataAccessService.AsDataModelAccess<ICompanyCostUnit>();
                if (costUnitAccess != null)
                {
                    // Cost units use the same ordering on their number.
                    IEnumerable<ICompanyCostUnit> costUnits = costUnitAccess.Read(costUnit => costUnit.SysIndexState < 65000).OrderBy(cost => SortOrder.OrderByNumbering(cost.Number));
                    foreach (ICompanyCostUnit costUnit in costUnits)
                    {
                        DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                        row[ColumnIdValue] = costUnit.Number;
                        row[ColumnNameValue] = costUnit.LongName;
                        row[ColumnNumberValue] = costUnit.ClientNumber;
                        editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                    }
                }
                else
                {
                    throw new DmsAppComponentsBusinessException("NO data-access for ICompanyCostUnit");
                }
            }
            // Set after either branch, so it is skipped only when a branch throws for missing data
            // access.
            editingInfo.DisplayMember = ColumnIdValue;
        }

        /// <summary>
        /// Lists nominal accounts: account number as Id and shown column, description as Name,
        /// client number as Nummer. Ordering uses the OrderByNumbering key of the account number.
        /// </summary>
        private void MakeEditingInfoForSachkonto(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);

            // retrieve all CompanyNominalAccounts from access layer
            IDmsDataModelAccess<ICompanyNominalAccount> nominalAccountAccess = DataAccessService.AsDataModelAccess<ICompanyNominalAccount>();
            if (nominalAccountAccess != null)
            {
                IEnumerable<ICompanyNominalAccount> nominalAccounts = nominalAccountAccess.Read(account => account.SysIndexState < 65000).OrderBy(acc => SortOrder.OrderByNumbering(acc.AccountNumber));
                foreach (ICompanyNominalAccount nominalAccount in nominalAccounts)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = nominalAccount.AccountNumber;
                    row[ColumnNameValue] = nominalAccount.AccountDescription;
                    row[ColumnNumberValue] = nominalAccount.ClientNumber;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnIdValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyNominalAccount");
            }
        }

        /// <summary>
        /// The list has a single column, Name, which holds the contract state text and is also what
        /// is shown. No sort is applied.
        /// </summary>
        private void MakeEditingInfoForVertragsstatus(MultiIndexFieldEditingInfo editingInfo)
        {
            // There is only one single value field: "Name"
            GuardEditingInfo(editingInfo);
            // Passed as a single params argument, so the table gets exactly one column.
            CreateDataTable(editingInfo.ListOfValues, ColumnNameValue);

            // retrieve all CompanyContractStates from access layer
            IDmsDataModelAccess<ICompanyContractState> companyContractStateAccess = DataAccessService.AsDataModelAccess<ICompanyContractState>();
            if (companyContractStateAccess != null)
            {
                IEnumerable<ICompanyContractState> companyContractStates = companyContractStateAccess.Read(contract => contract.SysIndexState < 65000);
                foreach (ICompanyContractState companyContractState in companyContractStates)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnNameValue] = companyContractState.State;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyContractState");
            }
        }

        /// <summary>
        /// Lists order files: number as Id and shown column, description as Name, client number as
        /// Nummer. They are ordered by the OrderByNumbering key of the number.
        /// </summary>
        private void MakeEditingInfoForAuftragsNr(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);

            // retrieve all CompanyOrderfiles from access layer
            IDmsDataModelAccess<ICompanyOrderfile> companyOrderfileAccess = DataAccessService.AsDataModelAccess<ICompanyOrderfile>();
            if (companyOrderfileAccess != null)
            {
                IEnumerable<ICompanyOrderfile> companyOrderfiles = companyOrderfileAccess.Read(orderCaseFile => orderCaseFile.SysIndexState < 65000).OrderBy(ocf => SortOrder.OrderByNumbering(ocf.Number));
                foreach (ICompanyOrderfile companyOrderfile in companyOrderfiles)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = companyOrderfile.Number;
                    row[ColumnNameValue] = companyOrderfile.Description;
                    row[ColumnNumberValue] = companyOrderfile.ClientNumber;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
                editingInfo.DisplayMember = ColumnIdValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyOrderfile");
            }
        }

        /// <summary>
        /// Serves both VORGANG_NR and VORGANG_BEZ. Every row carries number, description and client
        /// number, so one pick can fill both fields.
        /// </summary>
        private void MakeEditingInfoForVorgang(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);

            // retrieve all CompanyIncidents from access layer
            IDmsDataModelAccess<ICompanyIncident> companyIncidentAccess = DataAccessService.AsDataModelAccess<ICompanyIncident>();
            if (companyIncidentAccess != null)
            {
                IEnumerable<ICompanyIncident> companyIncidents = companyIncidentAccess.Read(compIncident => compIncident.SysIndexState < 65000);
                IEnumerable<ICompanyIncident> orderedCompanyIncidents;
                // The number field sorts by the OrderByNumbering key and shows the Id column. The
                // description field sorts by description with the default string comparer and
                // shows the Name column.
                if (String.Equals(editingInfo.Field.PhysicalName, @"VORGANG_NR", StringComparison.OrdinalIgnoreCase))
                {
                    orderedCompanyIncidents = companyIncidents.OrderBy(compIncident => SortOrder.OrderByNumbering(compIncident.Number));
                    editingInfo.DisplayMember = ColumnIdValue;
                }
                else
                {
                    orderedCompanyIncidents = companyIncidents.OrderBy(compIncident => compIncident.Description);
                    editingInfo.DisplayMember = ColumnNameValue;
                }
                foreach (ICompanyIncident companyIncident in orderedCompanyIncidents)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    // The Id column holds the case number, not an identifier. The Vorgang group
                    // builder reads it when VORGANG_BEZ was picked.
                    row[ColumnIdValue] = companyIncident.Number;
                    row[ColumnNameValue] = companyIncident.Description;
                    row[ColumnNumberValue] = companyIncident.ClientNumber;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyIncident");
            }
        }

        /// <summary>
        /// Same split as the case loader, for projects: PROJEKT_NR sorts by the number key and
        /// shows Id, while PROJEKT_BEZ sorts by description and shows Name.
        /// </summary>
        private void MakeEditingInfoForProjekt(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);

            // retrieve all CompanyProjects from access layer
            IDmsDataModelAccess<ICompanyProject> companyProjectAccess = DataAccessService.AsDataModelAccess<ICompanyProject>();
            if (companyProjectAccess != null)
            {
                IEnumerable<ICompanyProject> companyProjects = companyProjectAccess.Read(compProj => compProj.SysIndexState < 65000);
                IEnumerable<ICompanyProject> orderedCompanyProjects;
                // Compared case-insensitively here, although the strategy lookup that routes
                // fields to this loader is case-sensitive.
                if (String.Equals(editingInfo.Field.PhysicalName, @"PROJEKT_NR", StringComparison.OrdinalIgnoreCase))
                {
                    orderedCompanyProjects = companyProjects.OrderBy(compProject => SortOrder.OrderByNumbering(compProject.Number));
                    editingInfo.DisplayMember = ColumnIdValue;
                }
                else
                {
                    orderedCompanyProjects = companyProjects.OrderBy(compProject => compProject.Description);
                    editingInfo.DisplayMember = ColumnNameValue;
                }
                foreach (ICompanyProject companyProject in orderedCompanyProjects)
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[ColumnIdValue] = companyProject.Number;
                    row[ColumnNameValue] = companyProject.Description;
                    row[ColumnNumberValue] = companyProject.ClientNumber;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyProject");
            }
        }
        #endregion

        #region get field-group strategies
        /// <summary>
        /// Single-value fields get a group holding only themselves. Object, client, case and
        /// project fields get builders that add partner fields filled from the picked row.
        /// </summary>
        private IDictionary<String, Func<MultiIndexValueField, IReadOnlyDictionary<String, MultiIndexValueField>, MultiIndexValueFieldGroup>> FieldGroupStrategies
        {
            get
            {
                if (_fieldGroupStrategies == null)
                {
                    _fieldGroupStrategies = new Dictionary<String, Func<MultiIndexValueField, IReadOnlyDictionary<String, MultiIndexValueField>, MultiIndexValueFieldGroup>>
                    {
                        { "BELEG_ART", CreateFieldGroupFromField },
                        { "BELEG_STATUS", CreateFieldGroupFromField },
                        { "DOKU_STATUS", CreateFieldGroupFromField },
                        { "DOKU_ACL", CreateFieldGroupFromField },
                        { "OBJEKT_01_ID", CreateObjectFieldGroupFromFieldWithDependingField },
                        { "OBJEKT_01_BEZ", CreateObjectFieldGroupFromFieldWithDependingField },
                        { "OBJEKT_02_ID", CreateObjectFieldGroupFromFieldWithDependingField },
                        { "OBJEKT_02_BEZ", CreateObjectFieldGroupFromFieldWithDependingField },
                        { "OBJEKT_03_ID", CreateObjectFieldGroupFromFieldWithDependingField },
                        { "OBJEKT_03_BEZ", CreateObjectFieldGroupFromFieldWithDependingField },
                        { "MANDANT_NR", CreateClientFieldGroupFromFieldWithDependingFields },
                        { "KOST1_NR", CreateFieldGroupFromField },
                        { "KOST2_NR", CreateFieldGroupFromField },
                        { "SACHKONTO_NR", CreateFieldGroupFromField },
                        { "VERTRAGS_STATUS", CreateFieldGroupFromField },
                        { "AUFTRAG_NR", CreateFieldGroupFromField },
                        { "VORGANG_NR", CreateVorgangFieldGroupFromFieldWithDependingField },
                        { "VORGANG_BEZ", CreateVorgangFieldGroupFromFieldWithDependingField },
                        { "PROJEKT_NR", CreateProjektFieldGroupFromFieldWithDependingField },
                        { "PROJEKT_BEZ", CreateProjektFieldGroupFromFieldWithDependingField }
                    };
                }
                return _fieldGroupStrategies;
            }
        }

        /// <summary>
        /// Wraps the field alone, with no GroupName. Neither the picked row nor the field list is
        /// read here.
        /// </summary>
        private MultiIndexValueFieldGroup CreateFieldGroupFromField(MultiIndexValueField theField, IReadOnlyDictionary<String, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }

            MultiIndexValueFieldGroup result = new MultiIndexValueFieldGroup
            {
                ValueFields = new List<MultiIndexValueField> { theField }
            };
            return result;
        }

        /// <summary>
        /// Requires the field. The picked row is taken from its DataObject.
        /// </summary>
        private MultiIndexValueFieldGroup CreateObjectFieldGroupFromFieldWithDependingField(MultiIndexValueField theField, IReadOnlyDictionary<String, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }

            // The group title comes from the physical name, so OBJEKT_03_BEZ gives "Objekt 03".
            // The partner always comes from GetDependentObjectField as a new field, and the field
            // list is not consulted.
            MultiIndexValueFieldGroup result = new MultiIndexValueFieldGroup { GroupName = GroupNameFromPhysicalName(theField.PhysicalName) };
            IList<MultiIndexValueField> valueFields = new List<MultiIndexValueField> { theField };

            // add the dependent field "ObjektName" or "ObjektId" to the Field-Group
            MultiIndexValueField dependentField = GetDependentObjectField(theField, theField.DataObject);
            if (dependentField != null)
            {
                valueFields.Add(dependentField);
            }

            // update the value-field-list for the Field-Group
            result.ValueFields = valueFields as IReadOnlyCollection<MultiIndexValueField>;
            // The group holds the picked field first and its partner second.
            return result;
        }

        /// <summary>
        /// Requires the field. The picked client row is read from its DataObject.
        /// </summary>
        private MultiIndexValueFieldGroup CreateClientFieldGroupFromFieldWithDependingFields(MultiIndexValueField theField, IReadOnlyDictionary<String, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }

            // add own field
            MultiIndexValueFieldGroup result = new MultiIndexValueFieldGroup { GroupName = @"Mandantendaten" };
            // The picked field's own value is then overwritten with the row's Nummer cell, so any
            // text the field held is discarded. With no row it becomes an empty string.
            IList<MultiIndexValueField> valueFields = new List<MultiIndexValueField> { theField };

            // and add ALL dependent Client-Fields to the Field-Group
            DataRow dataRow = theField.DataObject;
            // overwrite the value in the field with the value from DataRow
            theField.Value = GetStringValueForColumn(dataRow, ColumnNumberValue);

            // the dependent value fields depend on different columns of the DataRow
            AddOrUpdateDependentFieldFromData(dataRow, "MANDANT_BEZ", "Mandantenbezeichnung", ColumnNameValue, currentFieldList, valueFields, true);
            // Together with MANDANT_BEZ above, the client Id and group follow as hidden fields, in
            // this order. Each is reused from the field list when GetDependentField finds it.
            // Cells the loader filled with DBNull give empty strings.
            AddOrUpdateDependentFieldFromData(dataRow, "MANDANT_ID", "Mandanten-ID", ColumnIdValue, currentFieldList, valueFields, true);
            AddOrUpdateDependentFieldFromData(dataRow, "MANDANT_GRUPPE", "Mandantengruppe", ColumnGroupNameValue, currentFieldList, valueFields, true);

            // update the value-field-list for the Field-Group
            result.ValueFields = valueFields as IReadOnlyCollection<MultiIndexValueField>;
            // The group holds MANDANT_NR followed by the three hidden client fields.
            return result;
        }

        /// <summary>
        /// Requires the field. The picked case row is read from its DataObject.
        /// </summary>
        private MultiIndexValueFieldGroup CreateVorgangFieldGroupFromFieldWithDependingField(MultiIndexValueField theField, IReadOnlyDictionary<String, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }

            // add own field
            MultiIndexValueFieldGroup result = new MultiIndexValueFieldGroup { GroupName = @"Vorgang" };
            IList<MultiIndexValueField> valueFields = new List<MultiIndexValueField> { theField };

            // determine physical-name, display-name, field-value as: either the "Nr." or the "Bezeichnung"
            String depPhysicalName, depDisplayName, depFieldColumn;
            // Unlike the client builder, the picked field keeps its own value. Only the partner is
            // set, and it stays visible.
            DataRow dataRow = theField.DataObject;
            // Picking VORGANG_NR adds VORGANG_BEZ from the row's Name column. Picking VORGANG_BEZ,
            // or any other name routed here, adds VORGANG_NR from the Id column, which the loader
            // filled with the case number.
            if (String.Equals(theField.PhysicalName, @"VORGANG_NR", StringComparison.OrdinalIgnoreCase))
            {
                depPhysicalName = "VORGANG_BEZ";
                depDisplayName = "Vorgang-Bez.";
                depFieldColumn = ColumnNameValue;
            }
            else
            {
                depPhysicalName = "VORGANG_NR";
                depDisplayName = "Vorgang-Nr.";
                depFieldColumn = ColumnIdValue;
            }

            // update and add dependent field based on the DataRow
            AddOrUpdateDependentFieldFromData(dataRow, depPhysicalName, depDisplayName, depFieldColumn, currentFieldList, valueFields, false);

            // update the value-field-list for the Field-Group
            result.ValueFields = valueFields as IReadOnlyCollection<MultiIndexValueField>;
            // The group holds the picked field first, then its partner.
            return result;
        }

        /// <summary>
        /// Requires the field. The picked project row is read from its DataObject.
        /// </summary>
        private MultiIndexValueFieldGroup CreateProjektFieldGroupFromFieldWithDependingField(MultiIndexValueField theField, IReadOnlyDictionary<String, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }

            // add own field
            MultiIndexValueFieldGroup result = new MultiIndexValueFieldGroup { GroupName = @"Projekt" };
            IList<MultiIndexValueField> valueFields = new List<MultiIndexValueField> { theField };

            // determine physical-name, display-name, field-value as: either the "Nr." or the "Bezeichnung"
            String depPhysicalName, depDisplayName, depFieldColumn;
            DataRow dataRow = theField.DataObject;
            // Picking PROJEKT_NR adds PROJEKT_BEZ from the Name column. Any other name routed here
            // adds PROJEKT_NR from the Id column, which holds the project number. The partner is
            // reused from the field list when found, and it stays visible.
            if (String.Equals(theField.PhysicalName, @"PROJEKT_NR", StringComparison.OrdinalIgnoreCase))
            {
                depPhysicalName = "PROJEKT_BEZ";
                depDisplayName = "Projekt-Bez.";
                depFieldColumn = ColumnNameValue;
            }
            else
            {
                depPhysicalName = "PROJEKT_NR";
                depDisplayName = "Projekt-Nr.";
                depFieldColumn = ColumnIdValue;
            }

            // update and add dependent field based on the DataRow
            AddOrUpdateDependentFieldFromData(dataRow, depPhysicalName, depDisplayName, depFieldColumn, currentFieldList, valueFields, false);

            // update the value-field-list for the Field-Group
            result.ValueFields = valueFields as IReadOnlyCollection<MultiIndexValueField>;
            // The group holds the picked field first, then its partner.
            return result;
        }
        #endregion
    }
}
