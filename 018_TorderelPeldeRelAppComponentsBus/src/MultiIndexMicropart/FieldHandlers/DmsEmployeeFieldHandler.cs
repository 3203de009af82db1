/*
 * Builds the pick list for the employee number, name and client number fields of the multi-index
 * dialog and, once one of them is set, bundles that field with its counterpart into a value-field
 * group. Each GetInitialEditingInfo variant first adds an Employee table to the editing info's
 * ListOfValues, then fills it through FillEmployeeData, and chooses the display column from the
 * field's physical name. GetValueFieldGroup wraps the current field in a group named through
 * FieldToGroupNameMapping and dispatches through DependentFieldsAction, so a number or name field
 * also carries the other one, valued from its DataObject. The data access and the three mappings
 * are built on first use and then kept for the handler's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsEmployeeFieldHandler")]
    public sealed class DmsEmployeeFieldHandler : DmsBrowseBaseFieldHandler, IMultiIndexFieldHandler, IMultiIndexBrowsableFieldHandler
    {
        /// <summary>
        /// Null until DataAccessEmployee first resolves it from the service container.
        /// </summary>
        private IDmsDataModelAccess<IEmployee> _dataAccessEmployee;
        /// <summary>
        /// Backing fields for the lazily built mappings below; each is created once on first read
        /// and reused after that.
        /// </summary>
        private Dictionary<string, string> _fieldToGroupNameMapping;
        private Dictionary<string, string> _physicalNameToColumnNameMapping;
        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>> _dependentFieldsAction;

        private const string TraceCategory = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";

        // Employee structure
        private const string EmployeeTable = "Employee";
        /// <summary>
        /// Column names of the list table; DataObject is read back by these same names in the
        /// dependent-field actions.
        /// </summary>
        private const string NumberColumn = "Nummer";
        private const string NameColumn = "Name";

        // Multi index structure
        private const string EmployeeClientNumberColumn = "Mandantennummer";

        /// <summary>
        /// Physical field names this handler recognizes; they are the keys of all three mappings.
        /// </summary>
        private const string EmployeeNumber = "PERSONAL_NR";
        private const string EmployeeName = "PERSONAL_NAME";
        private const string EmployeeClientNumber = "MANDANT_NR";

        /// <summary>
        /// A DisplayMember lookup throws KeyNotFoundException when the field's physical name is
        /// none of the three known names.
        /// </summary>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardEditingInfo(editingInfo);

            using (var outerRs = DmsRecorder.RecordScope(
                Reasons.MultiIndexDialog, OpCodes.MultiIndexDialog.FieldHandlersModule.EmployeeFieldGetInitialEditingInfo, editingInfo.Field.PhysicalName,
                TraceCategory, this))
            {
                // Must run before FillEmployeeData, which writes rows into Tables[0] by these
                // column names.
                InitializeEmployeeTable(editingInfo);

                FillEmployeeData(editingInfo);

                editingInfo.ListSet = true;
                // Example: a PERSONAL_NAME field shows the Name column, and a MANDANT_NR field
                // shows the Mandantennummer column.
                editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

                outerRs.RecordInformation("list from data-access employee!");
            }
        }

        /// <summary>
        /// Returns a group whose first entry is currentField, plus the counterpart field when
        /// currentField is the number or the name.
        /// </summary>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            using (DmsRecorder.RecordScope(
                Reasons.MultiIndexDialog, OpCodes.MultiIndexDialog.FieldHandlersModule.EmployeeFieldGetValueFieldGroup, currentField.PhysicalName,
                TraceCategory, this))
            {
                var resultGroup = ResultValueFieldGroupFromCurrentField(currentField);

                if (resultGroup != null)
                {
                    AddDependentFieldsToGroup(resultGroup, valueFields);
                }
                else
                {
                    var message = string.Format(CultureInfo.CurrentCulture,
                        "value-field-group is <null> for {0}", currentField.PhysicalName);
                    DmsRecorder.RecordError(Reasons.Error,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.EmployeeFieldGetValueFieldGroup,
                        TraceCategory, message);
                    throw new DmsAppComponentsBusinessException(message);
                }

                return resultGroup;
            }
        }

        /// <summary>
        /// Same steps as GetInitialEditingInfo, but forces the browsing branch, so the list holds
        /// at most the single employee from GetDtoByBrowsing.
        /// </summary>
        public void GetInitialEditingInfoByBrowsing(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardEditingInfo(editingInfo);

            using (var outerRs = DmsRecorder.RecordScope(
                Reasons.MultiIndexDialog, OpCodes.MultiIndexDialog.FieldHandlersModule.EmployeeFieldGetInitialEditingInfo, editingInfo.Field.PhysicalName,
                TraceCategory, this))
            {
                InitializeEmployeeTable(editingInfo);

                FillEmployeeData(editingInfo, true);

                editingInfo.ListSet = true;
                editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

                outerRs.RecordInformation("list from data-access employee!");
            }
        }
        /// <summary>
        /// Rebuilds the list the same way GetInitialEditingInfo does, so the count rule decides
        /// again between the full list and an empty table.
        /// </summary>
        public void ResetInitialEditingInfoForBrowsing(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardEditingInfo(editingInfo);

            using (var outerRs = DmsRecorder.RecordScope(
                Reasons.MultiIndexDialog, OpCodes.MultiIndexDialog.FieldHandlersModule.EmployeeFieldGetInitialEditingInfo, editingInfo.Field.PhysicalName,
                TraceCategory, this))
            {
                InitializeEmployeeTable(editingInfo);

                FillEmployeeData(editingInfo);

                editingInfo.ListSet = true;
                editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

                outerRs.RecordInformation("list from data-access employee!");
            }
        }

        /// <summary>
        /// Later code reaches the table only as Tables[0], so ListOfValues must hold no other table
        /// before this call or the rows go into the wrong table.
        /// </summary>
        private static void InitializeEmployeeTable(MultiIndexFieldEditingInfo editingInfo)
        {
            editingInfo.ListOfValues.Tables.Add(EmployeeTable);
            editingInfo.ListOfValues.Tables[0].Columns.Add(NameColumn);
            editingInfo.ListOfValues.Tables[0].Columns.Add(NumberColumn);
            editingInfo.ListOfValues.Tables[0].Columns.Add(EmployeeClientNumberColumn);
        }

        /// <summary>
        /// Three outcomes: unforced with a count of at most 100 lists every employee; forced adds
        /// only the browsed result; unforced with a count above 100 adds nothing and leaves the
        /// table empty. Example: 80 employees unforced give 80 rows, while 250 give none.
        /// </summary>
        private void FillEmployeeData(MultiIndexFieldEditingInfo editingInfo, bool forceBrowsing = false)
        {
            if (GetCountForDto<IEmployee>() <= 100 && !forceBrowsing)
            {
                // Sorted by name, then number, then client number; an employee without a client
                // gets a null key, which the default comparer places before any client number when
                // name and number are equal.
                foreach (var employee in Employees.OrderBy(t => t.Name).ThenBy(t => t.Number).ThenBy(t => t.Client?.Number))
                {
                    var row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[NumberColumn] = employee.Number;
                    row[NameColumn] = employee.Name;
                    row[EmployeeClientNumberColumn] = employee.Client?.Number;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
            }
            else if(forceBrowsing)
            {
                // The 100 is passed on unchanged; the as-cast turns a result that is not an
                // IEmployee into null, in which case no row is added.
                var resultDto = GetDtoByBrowsing(typeof(IEmployee),100) as IEmployee;
                if (resultDto != null)
                {
                    var row = editingInfo.ListOfValues.Tables[0].NewRow();
                    row[NumberColumn] = resultDto.Number;
                    row[NameColumn] = resultDto.Name;
                    row[EmployeeClientNumberColumn] = resultDto.Client?.Number;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Resolved from the WorkItem service container on first access and cached, so every later
        /// read reuses the same access object.
        /// </summary>
        private IDmsDataModelAccess<IEmployee> DataAccessEmployee =>
            _dataAccessEmployee ?? (_dataAccessEmployee =
                WorkItem.Services.Get<IDmsDataModelAccessService>().AsDataModelAccess<IEmployee>(null));

        /// <summary>
        /// Queried again on every enumeration; only employees whose SysIndexState is below 65000
        /// are returned.
        /// </summary>
        private IEnumerable<IEmployee> Employees =>
            DataAccessEmployee.Read(emp => emp.SysIndexState < 65000);

        /// <summary>
        /// Number and name share the group Arbeitnehmer; MANDANT_NR has no entry and so falls back
        /// to &lt;keine Angabe&gt; in SetGroupNameFromCurrentField.
        /// </summary>
        private IReadOnlyDictionary<string, string> FieldToGroupNameMapping => _fieldToGroupNameMapping ??
            (_fieldToGroupNameMapping = new Dictionary<string, string>
            {
                {EmployeeNumber, "Arbeitnehmer" }, {EmployeeName, "Arbeitnehmer"}
            });

        /// <summary>
        /// Maps each physical field name to the list column used as DisplayMember, including the
        /// client number, which has no group or dependent action.
        /// </summary>
        private IReadOnlyDictionary<string, string> PhysicalNameToColumnNameMapping => _physicalNameToColumnNameMapping ??
            (_physicalNameToColumnNameMapping = new Dictionary<string, string>
            {
                {EmployeeNumber, NumberColumn},{EmployeeName, NameColumn}, {EmployeeClientNumber, EmployeeClientNumberColumn}
            });

        /// <summary>
        /// The current field goes first, because AddDependentFieldsToGroup takes First() as the
        /// field to dispatch on, and the List satisfies the ICollection cast in the dependent
        /// actions.
        /// </summary>
        private MultiIndexValueFieldGroup ResultValueFieldGroupFromCurrentField(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);

            using (DmsRecorder.RecordScope(
                Reasons.MultiIndexDialog, OpCodes.MultiIndexDialog.FieldHandlersModule.DateAndCheckFieldMakeResultValueFieldGroupFromCurrentField, currentField.PhysicalName,
                TraceCategory, this))

            {

                var resultGroup =
                new MultiIndexValueFieldGroup
                {
                    GroupName = SetGroupNameFromCurrentField(currentField),
                    ValueFields = new List<MultiIndexValueField> { currentField }
                };

                return resultGroup;
            }
        }

        /// <summary>
        /// An unknown physical name does not throw; it gets the placeholder group name.
        /// </summary>
        private string SetGroupNameFromCurrentField(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);

            string groupName;
            if (FieldToGroupNameMapping.ContainsKey(currentField.PhysicalName))
            {
                groupName = FieldToGroupNameMapping[currentField.PhysicalName];
            }
            else
            {
                groupName = "<keine Angabe>";
            }

            return groupName;
        }

        /// <summary>
        /// Only number and name have an action, so for MANDANT_NR the group keeps just the current
        /// field and only an information record is written.
        /// </summary>
        private void AddDependentFieldsToGroup(MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            if (resultGroup == null) { throw new ArgumentNullException(nameof(resultGroup), "NO result-group given!"); }

            using (var outerRs = DmsRecorder.RecordScope(
                Reasons.MultiIndexDialog, OpCodes.MultiIndexDialog.FieldHandlersModule.DateAndCheckFieldAddDependentFieldsToGroup, null,
                TraceCategory, this))
            {
                // First() throws InvalidOperationException on an empty ValueFields; a group built
                // by ResultValueFieldGroupFromCurrentField always holds exactly one entry here.
                var currentField = resultGroup.ValueFields.First();
                if (currentField == null)
                {
                    DmsRecorder.RecordError(Reasons.Error,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.DateAndCheckFieldAddDependentFieldsToGroup,
                        TraceCategory, "current field is <null>!");
                    throw new DmsAppComponentsBusinessException("current field is <null>!");
                }

                if (DependentFieldsAction.ContainsKey(currentField.PhysicalName))
                {
                    DependentFieldsAction[currentField.PhysicalName](currentField, resultGroup, valueFields);
                }
                else
                {
                    outerRs.RecordInformation("dependent-action NOT found for {0}", currentField.PhysicalName);
                }
            }
        }

        /// <summary>
        /// Number maps to the action that fills the name, and name to the one that fills the
        /// number; the delegates are bound to this instance when the dictionary is first built.
        /// </summary>
        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
            DependentFieldsAction => _dependentFieldsAction ?? (_dependentFieldsAction =
            new Dictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
            {
                {EmployeeNumber, AddDependentFieldNumber},
                {EmployeeName, AddDependentFieldName}
            });

        /// <summary>
        /// Copies the Name column of the current field's DataObject into the name field and appends
        /// that field to the group. Example: a DataObject whose Name column holds "A" sets the
        /// PERSONAL_NAME field to "A", while a null DataObject clears it to an empty string.
        /// </summary>
        private void AddDependentFieldNumber(MultiIndexValueField currentField, MultiIndexValueFieldGroup resultGroup,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);
            if (resultGroup == null) { throw new ArgumentNullException(nameof(resultGroup), "NO result-group given!"); }

            var valueFieldsCollection = resultGroup.ValueFields as ICollection<MultiIndexValueField>;
            // ValueFields must accept Add; any collection that is not an ICollection stops here
            // with an ArgumentException.
            if (valueFieldsCollection == null) { throw new ArgumentException("value-fields-collection NOT modifiable"); }

            // select required field
            var dependentField = GetDependentField(EmployeeName, valueFields);

            //if multi-index not have the field -> do nothing
            if (dependentField != null)
            {
                if (currentField.DataObject != null)
                {
                    dependentField.Value = currentField.DataObject[NameColumn].ToString();
                }
                else
                {
                    dependentField.Value = string.Empty;
                }

                valueFieldsCollection.Add(dependentField);
                return;
            }
            // Reached when GetDependentField finds no PERSONAL_NAME field, so the group holds only
            // the number field.
            DmsRecorder.RecordWarning(Reasons.MultiIndexDialog, OpCodes.MultiIndexDialog.FieldHandlersModule.EmployeeFieldAddDependentFields,
                TraceCategory, "NO field!");
        }
        /// <summary>
        /// Mirror of AddDependentFieldNumber: reads the Nummer column into the PERSONAL_NR field,
        /// or clears that field when DataObject is null.
        /// </summary>
        private void AddDependentFieldName(MultiIndexValueField currentField, MultiIndexValueFieldGroup resultGroup,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);
            if (resultGroup == null) { throw new ArgumentNullException(nameof(resultGroup), "NO result-group given!"); }

            var valueFieldsCollection = resultGroup.ValueFields as ICollection<MultiIndexValueField>;
            if (valueFieldsCollection == null) { throw new ArgumentException("value-fields-collection NOT modifiable"); }

            // select required field
            var dependentField = GetDependentField(EmployeeNumber, valueFields);

            //if multi-index not have the field -> do nothing
            if (dependentField != null)
            {
                if (currentField.DataObject != null)
                {
                    dependentField.Value = currentField.DataObject[NumberColumn].ToString();
                }
                else
                {
                    dependentField.Value = string.Empty;
                }

                valueFieldsCollection.Add(dependentField);
                return;
            }
            // Reached when GetDependentField finds no PERSONAL_NR field, so the group holds only
            // the name field.
            DmsRecorder.RecordWarning(Reasons.MultiIndexDialog, OpCodes.MultiIndexDialog.FieldHandlersModule.EmployeeFieldAddDependentFields,
                TraceCategory, "NO field!");
        }
    }
}
