/*
 * Builds the indexing dialog's pick list of company articles and, once an article number or
 * description is chosen, groups that field with hidden companion fields that carry the article's
 * other values. GetInitialEditingInfo reads every article through the data access service and
 * writes them into one table inside the editing info's list-of-values DataSet. The rows are sorted
 * by the column that matches the edited field, and the display column is picked through the
 * physical-name lookup. GetValueFieldGroup later builds a group named after that same table: it
 * starts with the current field and appends the two sibling fields, whose values are read from the
 * current field's DataObject by the same column names used to build the table. Those column-name
 * constants therefore link both phases, so renaming one breaks the lookup in the other.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    /// <summary> Handler für alle Felder der Artikel im GenericMultiIndex Dialog </summary>
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsCommodityFieldHandler")]
    public sealed class DmsCommodityFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        #region CONSTANTS
        /// <summary> trace category for microparts </summary>
        private const string TraceCategoryMicroparts = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";
        /// <summary> tablename for dependant fields </summary>
        private const string TableName = "CommodityTable";
        /// <summary> column-name within commodity-listofvalues </summary>
        private const string ColumnCommodityId = "ArtikelId";
        /// <summary> column-name with commodity-listofvalues </summary>
        private const string ColumnCommodityNumber = "Artikel-Nr.";
        /// <summary> column-name with commodity-listofvalues </summary>
        private const string ColumnCommodityName = "Artikel-Bez.";
        /// <summary> field-name for commodity-number </summary> 
        private const string FieldCommodityNumber = "ARTIKEL_NR";
        /// <summary> field-name for commodity-name </summary> 
        private const string FieldCommodityName = "ARTIKEL_BEZ";
        /// <summary> field-name for commodity-id </summary> 
        private const string FieldCommodityId = "ARTIKEL_ID";
        #endregion

        #region PROPERTIES
        /// <summary> lookup-table for physicalname-to-columnname </summary>
        private Dictionary<string, string> _physicalNameToColumnNameMapping = null;
        /// <summary>
        /// Maps each of the three physical field names to its table column. It is built on first
        /// read by the null-coalescing assignment and reused afterwards. Indexing it with any other
        /// physical name throws KeyNotFoundException.
        /// </summary>
        private IReadOnlyDictionary<string, string> PhysicalNameToColumnNameMapping
        {
            get
            {
                return _physicalNameToColumnNameMapping ?? (_physicalNameToColumnNameMapping = new Dictionary<string, string>
                {
                    { FieldCommodityNumber, ColumnCommodityNumber},
                    { FieldCommodityName, ColumnCommodityName},
                    { FieldCommodityId, ColumnCommodityId}
                });
            }
        }
        #endregion

        #region INTERFACE METHODS

        /// <summary>
        /// Fills contents of specified field. 
        /// The data is taken from current edit-context (editingInfo.FieldList).
        /// </summary>
        /// <param name="editingInfo">editingInfo-parameter</param>
        /// <param name="valueFields">all value-fields</param>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            this.GuardEditingInfo(editingInfo);

            using (var scope = (IRecorderScope)DmsRecorder.RecordScope(Reasons.exception, CorporateFieldHandlersModule.CommodityGetInitialEditingInfo, editingInfo.Field.PhysicalName, TraceCategoryMicroparts, this))
            {
                // The list is filled before the display member is set. A failure while filling the
                // list leaves DisplayMember untouched.
                this.FillCommodityData(editingInfo);
                // The display member must name a column of the table FillCommodityData just built;
                // for example, editing ARTIKEL_NR shows the "Artikel-Nr." column. A field outside
                // the three mapped names throws here, after the list has already been filled.
                editingInfo.DisplayMember = this.PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];
                scope.RecordInformation("editing info OK");
            }
        }

        /// <summary>
        /// Gets the field group.
        /// </summary>
        /// <param name="currentField">The System.String current field.</param>
        /// <param name="valueFields">all value-fields</param>
        /// <returns> </returns>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            this.GuardCurrentField(currentField);

            using (var s = (IRecorderScope)DmsRecorder.RecordScope(Reasons.exception, CorporateFieldHandlersModule.CommodityGetValueFieldGroup, currentField.PhysicalName, TraceCategoryMicroparts, this))
            {
                // factory method to create new MultiIndexValueFieldGroup from current field
                var fieldGroup = this.CreateNewFieldGroup(currentField, valueFields);

                // execute strategy regarding current field
                switch (currentField.PhysicalName)
                {
                    // A chosen number brings in the description and identifier as dependent
                    // fields.
                    case FieldCommodityNumber:
                        this.ExecuteCommodityNumberStrategy(currentField, fieldGroup, valueFields);
                        break;
                    // A chosen description brings in the number and identifier.
                    case FieldCommodityName:
                        this.ExecuteCommodityNameStrategy(currentField, fieldGroup, valueFields);
                        break;
                    // ARTIKEL_ID and any unknown field get no companions; the group then holds
                    // only the current field and is still returned.
                    default:
                        s.RecordInformation("ERROR: no strategy for this field", currentField.PhysicalName);
                        break;
                }

                // The returned group has ReplaceExistingGroup set, so its fields replace any
                // earlier group of the same name.
                return fieldGroup;
            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// set listofvalues for commodity
        /// </summary>
        /// <param name="editingInfo"></param>
        private void FillCommodityData(MultiIndexFieldEditingInfo editingInfo)
        {
            // Every failure inside the try, including the null-service check, goes through the
            // catch below, which decides between rethrowing and wrapping.
            using (var s = (IRecorderScope)DmsRecorder.RecordScope(Reasons.exception, CorporateFieldHandlersModule.FillCommodityData, null, TraceCategoryMicroparts, this))
            {
                try
                {
                    var accessService = this.DataAccessService.AsDataModelAccess<ICompanyCommodity>();
                    // A missing data-model adapter for ICompanyCommodity is turned into an
                    // exception rather than an empty list.
                    if (accessService == null)
                    {
                        throw new ArgumentException("commodity-data-access is <null>!");
                    }
                    var commodities = accessService.Read();

                    // liste von artikeln in dataset-listofvalues umwandeln
                    editingInfo.ListOfValues.Clear();
                    // Columns.Add with only a name creates string columns, so identifier,
                    // description and number are all stored as text. This is why AddDependentField
                    // can hand back the cell's ToString as the field value.
                    editingInfo.ListOfValues.Tables.Add(TableName);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnCommodityId);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnCommodityName);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnCommodityNumber);

                    // Sorting happens before the rows are written, so the table's row order is the
                    // order shown in the list.
                    var tmpCommoditiesSorted = this.GetSortedCompanyCommodities(editingInfo, commodities);

                    foreach (var c in tmpCommoditiesSorted)
                    {
                        // NewRow takes the table's three-column schema, and Rows.Add appends, so
                        // insertion order is kept.
                        DataRow thisRow = editingInfo.ListOfValues.Tables[TableName].NewRow();
                        thisRow[ColumnCommodityId] = c.Identifier;
                        thisRow[ColumnCommodityName] = c.Description;
                        thisRow[ColumnCommodityNumber] = c.Number;
                        editingInfo.ListOfValues.Tables[TableName].Rows.Add(thisRow);
                    }

                    // Set only after every row was added; if an exception escapes earlier, the
                    // flag keeps its previous value.
                    editingInfo.ListSet = true;

                    s.RecordInformation("commodity dataset created");
                }
                catch (Exception ex)
                {
                    // System exceptions propagate unchanged and without an error record.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {           
                        throw;
                    }

                    // Every remaining exception is recorded exactly once, here, before it is
                    // rethrown or wrapped.
                    DmsRecorder.RecordError(Reasons.first, CorporateFieldHandlersModule.FillCommodityData, TraceCategoryMicroparts, ex);

                    // A business exception raised deeper down is passed on as is, so it is not
                    // wrapped twice.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                    {
                        throw;
                    }

                    // Any other exception is wrapped with the original kept as the inner
                    // exception.
                    throw new DmsAppComponentsBusinessException("Error first level: commodity", ex);
                }
            }
        }

        /// <summary> Creates a new and empty MultiIndexValueFieldGroup </summary>
        /// <param name="currentField">current field</param>
        /// <param name="valueFields">all value-fields</param>
        /// <returns></returns>
        private MultiIndexValueFieldGroup CreateNewFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            this.GuardCurrentField(currentField);

            using (var s = DmsRecorder.RecordScope(Reasons.exception, CorporateFieldHandlersModule.CreateNewFieldCommodityGroup, currentField.PhysicalName, TraceCategoryMicroparts, this))
            {
                // Group names tie the group to the list-of-values table, so both use TableName.
                var tmpFieldGroup = new MultiIndexValueFieldGroup();

                tmpFieldGroup.GroupName = DmsCommodityFieldHandler.TableName;
                // A List is used so that AddDependentField's cast to ICollection succeeds and its
                // Add calls work.
                var tmpValueFields = new List<MultiIndexValueField>();
                tmpValueFields.Add(currentField);

                tmpFieldGroup.ValueFields = tmpValueFields;
                // Each call for the field replaces the previous group instead of stacking a new
                // one beside it.
                tmpFieldGroup.ReplaceExistingGroup = true;

                return tmpFieldGroup;
            }
        }

        /// <summary>
        /// add given (dependent) field to given field-group -> if field does not exist, it will be created with columnName!
        /// </summary>
        /// <param name="physicalFieldName">given field-name which physical name to add to field-group</param>
        /// <param name="columnName">used to create a new field with given columnName, when adding field</param>
        /// <param name="currentField">current field</param>
        /// <param name="fieldGroup">field-group where field to be added</param>
        /// <param name="valueFields">all value-fields</param>
        private void AddDependentField(string physicalFieldName, string columnName, MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Argument checks for the remaining parameters happen inside the recorder scope, so
            // their exceptions are raised within the traced call.
            this.GuardCurrentField(currentField);

            using (var s = (IRecorderScope)DmsRecorder.RecordScope(Reasons.exception, CorporateFieldHandlersModule.AddDependentCommodityField, physicalFieldName, TraceCategoryMicroparts, this))
            {
                if (string.IsNullOrWhiteSpace(physicalFieldName))
                {
                    throw new ArgumentException("physical field name is <<null>> or empty");
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    throw new ArgumentException("column name is <<null>> or empty");
                }

                if (fieldGroup == null)
                {
                    throw new ArgumentException("field group is <<null>>");
                }

                // The group's field sequence must be a writable collection; a sequence that is not
                // an ICollection fails here.
                var editableValueFields = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;

                if (editableValueFields == null)
                {
                    throw new ArgumentException("value-fields-collection NOT modifiable");
                }

                // If no existing field with this physical name is found (null), a new hidden field
                // is created with the column name as its display name.
                var tmpDependentField = this.GetDependentField(physicalFieldName, valueFields);

                if (tmpDependentField == null)
                {
                    tmpDependentField = new MultiIndexValueField();
                    tmpDependentField.Hidden = true;
                    tmpDependentField.PhysicalName = physicalFieldName;
                    tmpDependentField.DisplayName = columnName;
                    s.RecordInformation(string.Format("field created : '{0}'", physicalFieldName));
                }

                // empty fields return an empty string and not null
                if (tmpDependentField.ValueObject == null)
                {
                    tmpDependentField.ValueObject = string.Empty;
                }

                // When the dependent field holds this clear marker, both its values are emptied
                // and any selected row is ignored.
                if (tmpDependentField.ValueObject.ToString() == "< leeren >")
                {
                    tmpDependentField.ValueObject = string.Empty;
                    tmpDependentField.Value = string.Empty;
                }
                else if (currentField.DataObject != null)
                {
                    // The selected entry is indexed by column name. For example, choosing number
                    // "4711" on a row whose "Artikel-Bez." is "Schraube" and "ArtikelId" is "17"
                    // sets the ARTIKEL_BEZ field to "Schraube" and the ARTIKEL_ID field to "17".
                    tmpDependentField.ValueObject = currentField.DataObject[columnName].ToString();
                    tmpDependentField.Value = currentField.DataObject[columnName].ToString();
                }
                else
                {
                    // With no selected entry, the companion field is cleared so that no stale
                    // value survives.
                    tmpDependentField.ValueObject = string.Empty;
                    tmpDependentField.Value = string.Empty;

                }

                // The field is added in every branch, including when it already existed, so a
                // fresh group ends up with the current field plus two siblings. Calling this twice
                // on the same group would add it twice.
                editableValueFields.Add(tmpDependentField);
            }
        }

        /// <summary>
        /// add necesary dependent fields to value group if current field is number-field
        /// </summary>
        /// <param name="currentField">current field</param>
        /// <param name="fieldGroup">current field's value group</param>
        /// <param name="valueFields">all value-fields</param>
        private void ExecuteCommodityNumberStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            using (var s = (IRecorderScope)DmsRecorder.RecordScope(Reasons.exception, CorporateFieldHandlersModule.ExecuteCommodityNumberStrategy, fieldGroup.GroupName, TraceCategoryMicroparts, this))
            {
                // Order of the calls sets the group's field order: description, then identifier.
                this.AddDependentField(DmsCommodityFieldHandler.FieldCommodityName, DmsCommodityFieldHandler.ColumnCommodityName, currentField, fieldGroup, valueFields);
                this.AddDependentField(DmsCommodityFieldHandler.FieldCommodityId, DmsCommodityFieldHandler.ColumnCommodityId, currentField, fieldGroup, valueFields);
                s.RecordInformation("dependent fields added for CommodityNumber strategy");
            }
        }

        /// <summary>
        /// add necesary dependent fields to value group in case current field is name-field
        /// </summary>
        /// <param name="currentField">current field</param>
        /// <param name="fieldGroup">current field's value group</param>
        /// <param name="valueFields">all value-fields</param>
        private void ExecuteCommodityNameStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            using (var s = (IRecorderScope)DmsRecorder.RecordScope(Reasons.exception, CorporateFieldHandlersModule.ExecuteCommodityNameStrategy, fieldGroup.GroupName, TraceCategoryMicroparts, this))
            {
                // Group order here is number, then identifier.
                this.AddDependentField(FieldCommodityNumber, ColumnCommodityNumber, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldCommodityId, ColumnCommodityId, currentField, fieldGroup, valueFields);
                s.RecordInformation("dependent fields added for CommodityName strategy");
            }
        }

        /// <summary>
        /// Geht abhängig von "physicalname" eine IEnumerable mit ordended by "number" oder "name" zurück!
        /// </summary>
        /// <param name="editingInfo">physicalname-prüfung -> ordnet die liste nach number oder name!</param>
        /// <param name="commodities">liste die zurückgegen wird, je nach ordered-prüfung!</param>
        /// <returns>IEnumerable ordered by number or name</returns>
        private IEnumerable<ICompanyCommodity> GetSortedCompanyCommodities(MultiIndexFieldEditingInfo editingInfo, IEnumerable<ICompanyCommodity> commodities)
        {
            // OrderBy is deferred and stable, so sorting runs when FillCommodityData enumerates
            // the result, and equal keys keep their read order. ARTIKEL_ID and other fields get
            // the articles in the order Read returned them.
            switch (editingInfo.Field.PhysicalName)
            {
                case FieldCommodityNumber:
                    return commodities.OrderBy(t => t.Number);
                case FieldCommodityName:
                    return commodities.OrderBy(t => t.Description);
                default:
                    return commodities;
            }
        }

        #endregion
    }
}
