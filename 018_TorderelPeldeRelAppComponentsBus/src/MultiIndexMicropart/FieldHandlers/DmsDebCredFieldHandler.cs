/*
 * Supplies the list of values for the three business-partner index fields (number, name, ledger
 * account) and, once the user picks a row, builds the group of fields that must change with it.
 * The editing-info methods rebuild one table in the editing info's ListOfValues with the edited
 * field's column first. They then either load every partner sorted by that field or add only the
 * single partner the user browses to. GetValueFieldGroup reads the chosen row from the current
 * field's DataObject and copies its other columns into hidden dependent fields. The physical field
 * names and the column names must therefore stay paired exactly as in the mapping below.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

#endregion

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
  [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsDebCredFieldHandler")]
  public sealed class DmsDebCredFieldHandler :
    DmsBrowseBaseFieldHandler,
    IMultiIndexFieldHandler,
    IMultiIndexBrowsableFieldHandler
  {
    #region private properties

    /// <summary>
    /// Serves both as the name of the DataTable inside ListOfValues and as the GroupName of every
    /// field group this handler returns.
    /// </summary>
    private const string TableName = "Geschäftspartner";

    /// <summary>
    /// Column names of the list-of-values table; AddDependentField later reads the chosen row by
    /// these same names, so a renamed column changes what the dependent fields receive.
    /// </summary>
    private const string ColumnDebCredId = "DebKredId";
    private const string ColumnDebCredNr = "Geschäftspartner-Nr.";
    private const string ColumnDebCredBez = "Geschäftspartner-Bez.";
    private const string ColumnDebCredAbwNr = "Fibu-Konto GP";
    private const string ColumnDebCredCheck = "DebCredCheck";
    private const string ColumnDebCredClientNumber = "DebCredClientNumber";

    /// <summary>
    /// Only the first three physical names get a column layout, a sort order and a strategy; ID and
    /// CHECK are only ever filled as dependent fields of those three.
    /// </summary>
    private const string FieldDebCredNr = "DEBKRED_NR";
    private const string FieldDebCredBez = "DEBKRED_BEZ";
    private const string FieldDebCredAbwNr = "DEBKRED_ABW_NR";
    private const string FieldDebCredId = "DEBKRED_ID";
    private const string FieldDebCredCheck = "DEBKRED_CHECK";

    private Dictionary<string, string> _physicalNameToColumnNameMapping;

    /// <summary>
    /// Built on first access and reused afterwards; it turns the edited field's physical name into
    /// the column the dialog displays, and the indexer throws KeyNotFoundException for any name not
    /// listed here.
    /// </summary>
    private IReadOnlyDictionary<string, string> PhysicalNameToColumnNameMapping
    {
      get
      {
        return _physicalNameToColumnNameMapping ??
               (_physicalNameToColumnNameMapping = new Dictionary<string, string>
               {
                 {FieldDebCredNr, ColumnDebCredNr},
                 {FieldDebCredBez, ColumnDebCredBez},
                 {FieldDebCredAbwNr, ColumnDebCredAbwNr},
                 {FieldDebCredId, ColumnDebCredId},
                 {FieldDebCredCheck, ColumnDebCredCheck}
               });
      }
    }

    #endregion

    #region IMultiIndexFieldHandler member implementation

    /// <summary>
    /// Passes forceBrowsing as true, so the partner count is ignored and the table holds at most
    /// the one partner returned by browsing.
    /// </summary>
    public void GetInitialEditingInfoByBrowsing(
      MultiIndexFieldEditingInfo editingInfo,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardEditingInfo(editingInfo);

      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry,
          CorporateFieldHandlersModule.DebCredGetInitialEditingInfo, editingInfo.Field.PhysicalName))
      {
        FillDebCredData(editingInfo, true);
        // The column shown for a row is the one matching the edited field, e.g. DEBKRED_BEZ
        // displays "Geschäftspartner-Bez.".
        editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

        scope.RecordInformation("editing info OK");
      }
    }

    /// <summary>
    /// Passes forceBrowsing as false, so this yields the same table as GetInitialEditingInfo: every
    /// partner when there are at most 100, otherwise an empty table.
    /// </summary>
    public void ResetInitialEditingInfoForBrowsing(
      MultiIndexFieldEditingInfo editingInfo,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardEditingInfo(editingInfo);

      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry,
          CorporateFieldHandlersModule.DebCredGetInitialEditingInfo, editingInfo.Field.PhysicalName))
      {
        FillDebCredData(editingInfo, false);
        editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

        scope.RecordInformation("editing info OK");
      }
    }

    /// <summary>
    /// Relies on the default forceBrowsing of false.
    /// </summary>
    public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardEditingInfo(editingInfo);

      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry,
          CorporateFieldHandlersModule.DebCredGetInitialEditingInfo, editingInfo.Field.PhysicalName))
      {
        FillDebCredData(editingInfo);
        editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

        scope.RecordInformation("editing info OK");
      }
    }

    /// <summary>
    /// The returned group always starts with the current field, and for the three known fields four
    /// hidden dependent fields are appended holding the other columns of the chosen row.
    /// </summary>
    public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardCurrentField(currentField);

      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry,
          CorporateFieldHandlersModule.DebCredGetValueFieldGroup, currentField.PhysicalName))
      {
        var fieldGroup = CreateNewFieldGroup(currentField, valueFields);

        switch (currentField.PhysicalName)
        {
          case FieldDebCredNr:
            ExecuteDebKredNrStrategy(currentField, fieldGroup, valueFields);
            break;

          case FieldDebCredBez:
            ExecuteDebKredBezStrategy(currentField, fieldGroup, valueFields);
            break;

          case FieldDebCredAbwNr:
            ExecuteDebKredAbwNrStrategy(currentField, fieldGroup, valueFields);
            break;

          // For any other field the group holds only the current field and nothing else is
          // changed.
          default:
            scope.RecordInformation("ERROR: no strategy for this field", currentField.PhysicalName);
            break;
        }

        return fieldGroup;
      }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Clears and rebuilds the list-of-values table on every call, then chooses between a full list
    /// and a single browsed partner; ListSet is set true whichever branch runs, even when no row
    /// was added.
    /// </summary>
    private void FillDebCredData(MultiIndexFieldEditingInfo editingInfo, bool forceBrowsing = false)
    {
      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry,
          CorporateFieldHandlersModule.GetDebCredData))
      {
        try
        {
          // A missing data access is raised as ArgumentException, which the catch below logs and
          // wraps in the business exception.
          var dataAccess = DataAccessService.AsDataModelAccess<IDebCred>();
          if (dataAccess == null)
          {
            throw new ArgumentException("debcred-data-access is <null>!");
          }

          // Must run before any row is created, because NewRow takes its columns from the table
          // built here.
          CreateListOfValuesTable(editingInfo);

          // Example: with 80 partners and forceBrowsing false all rows are listed; with 150
          // partners and forceBrowsing false neither branch adds rows and the table stays empty.
          if (GetCountForDto<IDebCred>() <= 100 && !forceBrowsing)
          {
            // Only records whose SysIndexState is below 65000 are read.
            var debCreds = dataAccess.Read(dc => dc.SysIndexState < 65000);

            foreach (var debCred in GetSortedDebCreds(editingInfo, debCreds))
            {
              var row = editingInfo.ListOfValues.Tables[TableName].NewRow();
              row[ColumnDebCredId] = debCred.Identifier;
              row[ColumnDebCredNr] = debCred.Number;
              row[ColumnDebCredBez] = debCred.Name;
              row[ColumnDebCredAbwNr] = debCred.DifferingNumber;
              row[ColumnDebCredCheck] = debCred.RecordType;
              row[ColumnDebCredClientNumber] = debCred.ClientNumber;

              editingInfo.ListOfValues.Tables[TableName].Rows.Add(row);
            }
          }
          else
          {
            if (forceBrowsing)
            {
              // A null result, or one that is not an IDebCred, leaves the table empty without
              // raising an error.
              var debCredDto = GetDtoByBrowsing(typeof(IDebCred), 100) as IDebCred;
              if (debCredDto != null)
              {
                var row = editingInfo.ListOfValues.Tables[TableName].NewRow();
                row[ColumnDebCredId] = debCredDto.Identifier;
                row[ColumnDebCredNr] = debCredDto.Number;
                row[ColumnDebCredBez] = debCredDto.Name;
                row[ColumnDebCredAbwNr] = debCredDto.DifferingNumber;
                row[ColumnDebCredCheck] = debCredDto.RecordType;
                row[ColumnDebCredClientNumber] = debCredDto.ClientNumber;

                editingInfo.ListOfValues.Tables[TableName].Rows.Add(row);
              }
            }
          }
          editingInfo.ListSet = true;

          scope.RecordInformation("debCred dataset created");
        }
        catch (Exception ex)
        {
          // System exceptions pass through unchanged and without being recorded.
          if (ex.IsSystemException())
          {
            throw;
          }
          DmsRecorder.RecordError(Reasons.MethodOutFailure, CorporateFieldHandlersModule.GetDebCredData, ex);

          // Business exceptions are recorded but rethrown as they are, so they are never wrapped
          // twice.
          if (ex.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }

          // Every other failure, including the null data-access case, reaches callers as a
          // DmsAppComponentsBusinessException holding the original as inner exception.
          throw new DmsAppComponentsBusinessException("Error first level: DebCred", ex);
        }
      }
    }

    /// <summary>
    /// Clear removes all tables from ListOfValues, so exactly one table named TableName exists
    /// afterwards; the edited field's column always comes first, followed by the others and the ID
    /// last.
    /// </summary>
    private void CreateListOfValuesTable(MultiIndexFieldEditingInfo editingInfo)
    {
      editingInfo.ListOfValues.Clear();
      editingInfo.ListOfValues.Tables.Clear();
      editingInfo.ListOfValues.Tables.Add(TableName);

      // There is no default case, so for a physical name outside the three the table is created
      // without columns.
      switch (editingInfo.Field.PhysicalName)
      {
        case FieldDebCredNr:
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredNr); // nr, bez, chk, cln, abw, id
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredBez);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredCheck);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredClientNumber);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredAbwNr);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredId);
          break;
        case FieldDebCredBez:
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredBez); // bez, nr, chk, cln, abw, id
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredNr);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredCheck);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredClientNumber);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredAbwNr);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredId);
          break;

        case FieldDebCredAbwNr:
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredAbwNr); // abw, bez, chk, cln, nr, id
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredBez);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredCheck);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredClientNumber);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredNr);
          editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredId);
          break;
      }
    }

    /// <summary>
    /// The current field is put in first so it leads the group; the list is a List, which lets
    /// AddDependentField's cast to ICollection succeed.
    /// </summary>
    private MultiIndexValueFieldGroup CreateNewFieldGroup(MultiIndexValueField currentField,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardCurrentField(currentField);

      using (
        DmsRecorder.RecordScope(Reasons.MethodEntry, CorporateFieldHandlersModule.CreateNewFieldDebCredGroup,
          currentField.PhysicalName))
      {
        var fieldGroup = new MultiIndexValueFieldGroup {GroupName = TableName};

        var valueFieldList = new List<MultiIndexValueField>();
        valueFieldList.Add(currentField);
        fieldGroup.ValueFields = valueFieldList;
        fieldGroup.ReplaceExistingGroup = true;

        return fieldGroup;
      }
    }

    /// <summary>
    /// Takes the existing field for physicalFieldName from valueFields when there is one, otherwise
    /// creates a hidden one, and in both cases sets its value from the column of the chosen row and
    /// appends it to the group.
    /// </summary>
    private void AddDependentField(string physicalFieldName, string columnName,
      MultiIndexValueField currentField,
      MultiIndexValueFieldGroup fieldGroup,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardCurrentField(currentField);

      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry,
          CorporateFieldHandlersModule.AddDependentDebCredField,
          physicalFieldName))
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
        // ValueFields is only typed as readable here, so it is cast to a collection in order to
        // append; a group built by CreateNewFieldGroup always passes this check.
        var valueFieldCollection = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;
        if (valueFieldCollection == null)
        {
          throw new ArgumentException("value-fields-collection NOT modifiable");
        }

        var valueField = GetDependentField(physicalFieldName, valueFields);
        if (valueField == null)
        {
          // A newly created field is hidden and uses the column name as its display name.
          valueField = new MultiIndexValueField();

          valueField.Hidden = true;
          valueField.PhysicalName = physicalFieldName;
          valueField.DisplayName = columnName;

          scope.RecordInformation(string.Format("field created : '{0}'", physicalFieldName));
        }

        // Both ValueObject and Value receive the string form of the cell, e.g. a Number cell
        // "10001" becomes "10001" in DEBKRED_NR; without a chosen row both are set to the empty
        // string.
        if (currentField.DataObject != null)
        {
          valueField.ValueObject = currentField.DataObject[columnName].ToString();
          valueField.Value = currentField.DataObject[columnName].ToString();
        }
        else
        {
          valueField.ValueObject = string.Empty;
          valueField.Value = string.Empty;
        }

        // The field is appended even when it came from valueFields, so the group carries the
        // updated instance.
        valueFieldCollection.Add(valueField);
      }
    }

    /// <summary>
    /// Fills name, ledger account, ID and check from the row chosen by number; the three strategies
    /// differ only in which of number, name and ledger account they leave out, because that one is
    /// the current field.
    /// </summary>
    private void ExecuteDebKredNrStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry, CorporateFieldHandlersModule.ExecuteDebKredNrStrategy,
          fieldGroup.GroupName))
      {
        AddDependentField(FieldDebCredBez, ColumnDebCredBez, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredAbwNr, ColumnDebCredAbwNr, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredId, ColumnDebCredId, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredCheck, ColumnDebCredCheck, currentField, fieldGroup, valueFields);

        scope.RecordInformation("dependent fields added for DebKredNr strategy");
      }
    }

    private void ExecuteDebKredBezStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry, CorporateFieldHandlersModule.ExecuteDebKredBezStrategy,
          fieldGroup.GroupName))
      {
        AddDependentField(FieldDebCredNr, ColumnDebCredNr, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredAbwNr, ColumnDebCredAbwNr, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredId, ColumnDebCredId, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredCheck, ColumnDebCredCheck, currentField, fieldGroup, valueFields);

        scope.RecordInformation("dependent fields added for DebKredBez strategy");
      }
    }

    private void ExecuteDebKredAbwNrStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      using (
        var scope = DmsRecorder.RecordScope(Reasons.MethodEntry,
          CorporateFieldHandlersModule.ExecuteDebKredAbwNrStrategy, fieldGroup.GroupName))
      {
        AddDependentField(FieldDebCredNr, ColumnDebCredNr, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredBez, ColumnDebCredBez, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredId, ColumnDebCredId, currentField, fieldGroup, valueFields);
        AddDependentField(FieldDebCredCheck, ColumnDebCredCheck, currentField, fieldGroup, valueFields);

        scope.RecordInformation("dependent fields added for DebKredAbwNr strategy");
      }
    }

    /// <summary>
    /// Orders by the property behind the edited field, so the row order matches the first column;
    /// OrderBy is evaluated lazily when the caller enumerates, and equal keys keep their read
    /// order.
    /// </summary>
    private IEnumerable<IDebCred> GetSortedDebCreds(MultiIndexFieldEditingInfo editingInfo,
      IEnumerable<IDebCred> commodities)
    {
      switch (editingInfo.Field.PhysicalName)
      {
        case FieldDebCredNr:
          return commodities.OrderBy(t => t.Number);

        case FieldDebCredBez:
          return commodities.OrderBy(t => t.Name);

        case FieldDebCredAbwNr:
          return commodities.OrderBy(t => t.DifferingNumber);
      }

      // Any other field gets the records in the order they were read.
      return commodities;
    }

    #endregion
  }
}
