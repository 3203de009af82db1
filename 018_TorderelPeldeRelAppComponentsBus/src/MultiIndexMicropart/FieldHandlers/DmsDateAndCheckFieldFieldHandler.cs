/// <summary>
/// Class <c>DmsDateAndCheckFieldFieldHandler</c> provides handler for DATE and CHECK field.
/// </summary>
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators;
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.Framework.Messages;

    /// <summary>
    /// The DmsDateAndCheckFieldFieldHandler provides business for DATE and CHECK fields.
    /// </summary>
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsDateAndCheckFieldFieldHandler")]
    public sealed class DmsDateAndCheckFieldFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler, IMultiIndexFieldValueValidator {
        /// <summary>
        /// Shared by all instances and filled on first read through FieldToGroupNameMapping. Both
        /// reminder fields map to the same group name, so either one produces the same group.
        /// </summary>
        private static IReadOnlyDictionary<string, string> _fieldToGroupNameMapping;
        /// <summary>
        /// This and CheckedValue are the only two strings written to the check field. The
        /// comparisons below use exact ordinal equality, so any other spelling or casing matches
        /// neither.
        /// </summary>
        private const string NotCheckedValue = "Nein";
        private const string CheckedValue = "Ja";
        /// <summary>
        /// A per-instance dispatch table from a physical field name to the action that adds that
        /// field's partner to the group. DependentFieldsAction builds it lazily.
        /// </summary>
        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>> _dependentFieldsAction;
        /// <summary>
        /// Created on first use by FullDateValidator with this handler's WorkItem, then reused for
        /// every later validation.
        /// </summary>
        private DmsFullDateValidator _fullDateValidator;

        /// <summary>
        /// The lookup uses the default case-sensitive dictionary comparer, so a name that differs
        /// only in case gets no mapped group name.
        /// </summary>
        private static IReadOnlyDictionary<string, string> FieldToGroupNameMapping {
            get {
                if (_fieldToGroupNameMapping == default(IReadOnlyDictionary<string, string>)) {
                    _fieldToGroupNameMapping = new Dictionary<string, string> {
                        { "WV_DATUM", "Wiedervorlage" },
                        { "WV_CHECK", "Wiedervorlage" }
                    };
                }
                return _fieldToGroupNameMapping;
            }
        }

        /// <summary>
        /// Get the field specific information for editing.
        /// </summary>
        /// <param name="editingInfo">The <c>MultiIndexFieldEditingInfo</c> instance to modify.</param>
        /// <param name="valueFields">The dictionary of fields with their current values.</param>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields) {
            // The guard must run before the recorder scope is opened, because the scope reads
            // editingInfo.Field.PhysicalName.
            this.GuardEditingInfo(editingInfo);
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.RecordExecution, FieldHandlersModule.DateAndCheckFieldGetInitialEditingInfo,
                                                               editingInfo.Field.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {
                // A list of values is built only when the field has a configured value list, and
                // ListSet records that it was filled. Otherwise editingInfo is returned untouched.
                if (!string.IsNullOrEmpty(editingInfo.Field.ValueList)) {
                    this.MakeListOfValuesFromValueList(editingInfo.ListOfValues, editingInfo.Field.ValueList);
                    editingInfo.ListSet = true;
                    recorderScope.RecordInformation("list from value-list!");
                }
            }
        }

        /// <summary>
        /// Get the field specific value field group. A subclass shell provide the SWITCH statement
        /// to modifiy the result according to the current field the user is editing.
        /// For example, a touching a CHECK field will set the reminder field.
        /// </summary>
        /// <param name="currentField">The <c>MultiIndexValueField</c> instance contianing the current edited field.</param>
        /// <param name="valueFields">The dictionary of fields with their current values.</param>
        /// <returns>The field group with value fields relevant for a given field, default value for current field.</returns>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields) {
            this.GuardCurrentField(currentField);
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.RecordExecution, FieldHandlersModule.DateAndCheckFieldGetValueFieldGroup,
                                                               currentField.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {

                // The new group always holds the current field as its first element.
                // AddDependentFieldsToGroup relies on that position to know which field is being
                // edited.
                MultiIndexValueFieldGroup resultGroup = this.MakeResultValueFieldGroupFromCurrentField(currentField);
                recorderScope.RecordInformation(resultGroup != default(MultiIndexValueFieldGroup) ? "group OK" : "group <null>");

                if (resultGroup != default(MultiIndexValueFieldGroup)) {
                    AddDependentFieldsToGroup(resultGroup, valueFields);
                }
                else {
                    // The failure is first written to the recorder as an error and then thrown
                    // with the same message, which names the field.
                    var message = string.Format(CultureInfo.CurrentCulture, "value-field-group is <null> for {0}", currentField.PhysicalName);
                    DmsRecorder.RecordError(Reasons.RecordError, FieldHandlersModule.DateAndCheckFieldGetValueFieldGroup, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", message);
                    throw new DmsAppComponentsBusinessException(message);
                }

                return resultGroup;
            }
        }

        /// <summary>
        /// This method performs the fieldValue validation based on the field type.
        /// </summary>
        /// <param name="field">Corresponding field for validation.</param>
        /// <param name="fieldValue">Value of the corresponding field for validation.</param>
        /// <returns>True if the field validation was successful, otherwise false.</returns>
        public bool ValidateValueForField(MultiIndexField field, string fieldValue) {
            // Starts false, so every field other than WV_DATUM, including WV_CHECK, is reported as
            // invalid by this method.
            bool result = false;

            if (field == default(MultiIndexField)) {
                throw new ArgumentNullException("field", "NO field given");
            }

            // This name match ignores case, unlike the ordinal comparisons in
            // AddDependentFieldsForReminder.
            if (string.Equals(field.PhysicalName, "WV_DATUM", StringComparison.OrdinalIgnoreCase)) {
                // The field, its value and its display name go to the shared full-date validator,
                // and that validator's result is returned unchanged.
                result = this.FullDateValidator.ValidateFieldValue(field, fieldValue, field.DisplayName, true);
            }

            return result;
        }

        /// <summary>
        /// Both reminder names route to AddDependentFieldsForReminder, which branches on the name
        /// again. The delegates are bound to this instance, which is why the table is an instance
        /// member rather than static.
        /// </summary>
        private IReadOnlyDictionary<string, Action<MultiIndexValueField,
                                                   MultiIndexValueFieldGroup,
                                                   IReadOnlyDictionary<string, MultiIndexValueField>
                                                   >
                           > DependentFieldsAction {
            get {
                if (_dependentFieldsAction == default(IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>)) {
                    _dependentFieldsAction = new Dictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>> {
                        {"WV_DATUM", this.AddDependentFieldsForReminder},
                        {"WV_CHECK", this.AddDependentFieldsForReminder}
                    };
                }
                return _dependentFieldsAction;
            }
        }

        private DmsFullDateValidator FullDateValidator {
            get {
                if (_fullDateValidator == default(DmsFullDateValidator)) {
                    _fullDateValidator = new DmsFullDateValidator(this.WorkItem);
                }
                return _fullDateValidator;
            }
        }


        /// <summary>
        /// Example: for a current field WV_CHECK, this returns a group named "Wiedervorlage" whose
        /// ValueFields list holds only WV_CHECK.
        /// </summary>
        private MultiIndexValueFieldGroup MakeResultValueFieldGroupFromCurrentField(MultiIndexValueField currentField) {
            this.GuardCurrentField(currentField);
            using (DmsRecorder.RecordScope(Reasons.RecordExecution, FieldHandlersModule.DateAndCheckFieldMakeResultValueFieldGroupFromCurrentField,
                                           currentField.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {

                var resultGroup = new MultiIndexValueFieldGroup {
                    GroupName = SetGroupNameFromCurrentField(currentField),
                    ValueFields = new List<MultiIndexValueField> { currentField }
                };

                return resultGroup;
            }
        }

        /// <summary>
        /// Names without a mapping fall back to the placeholder "&lt;keine Angabe&gt;", so a group
        /// is still produced and no exception is thrown here.
        /// </summary>
        private string SetGroupNameFromCurrentField(MultiIndexValueField currentField) {
            this.GuardCurrentField(currentField);
            if (FieldToGroupNameMapping.ContainsKey(currentField.PhysicalName)) {
                return FieldToGroupNameMapping[currentField.PhysicalName];
            }
            else {
                return "<keine Angabe>";
            }
        }

        private void AddDependentFieldsToGroup(MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields) {
            if (resultGroup == default(MultiIndexValueFieldGroup)) {
                throw new ArgumentNullException("resultGroup", "NO result-group given!");
            }
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.RecordExecution, FieldHandlersModule.DateAndCheckFieldAddDependentFieldsToGroup,
                                                               null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {
                // First() takes the field placed there by
                // MakeResultValueFieldGroupFromCurrentField. First() throws
                // InvalidOperationException if the list is empty.
                var currentField = resultGroup.ValueFields.First();
                if (currentField == default(MultiIndexValueField)) {
                    DmsRecorder.RecordError(Reasons.RecordError, FieldHandlersModule.DateAndCheckFieldAddDependentFieldsToGroup, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", "current field is <null>!");
                    throw new DmsAppComponentsBusinessException("current field is <null>!");
                }
                // A field with no entry in the table only gets a trace message, and the group
                // keeps just the current field.
                if (this.DependentFieldsAction.ContainsKey(currentField.PhysicalName)) {
                   this.DependentFieldsAction[currentField.PhysicalName].Invoke(currentField, resultGroup, valueFields);
                } else {
                    recorderScope.RecordInformation("dependent-action NOT found for {0}", currentField.PhysicalName);
                }
            }
        }

        private void AddDependentFieldsForReminder(MultiIndexValueField currentField, MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields) {
            this.GuardCurrentField(currentField);
            if (resultGroup == default(MultiIndexValueFieldGroup)) {
                throw new ArgumentNullException("resultGroup", "NO result-group given!");
            }
            // The partner field is appended in place, so ValueFields must be modifiable. Groups
            // from MakeResultValueFieldGroupFromCurrentField hold a List, so the cast succeeds for
            // them.
            var groupFields = resultGroup.ValueFields as ICollection<MultiIndexValueField>;
            if (groupFields == default(ICollection<MultiIndexValueField>)) {
                throw new ArgumentException("value-fields-collection NOT modifiable");
            }
            // Example: if WV_DATUM is edited to an empty value, WV_CHECK becomes unchecked. If it
            // is edited to any non-empty value, WV_CHECK becomes checked. In both cases the group
            // ends as [WV_DATUM, WV_CHECK].
            if (string.Equals(currentField.PhysicalName, "WV_DATUM", StringComparison.Ordinal)) {
                var checkField = this.GetDependentField("WV_CHECK", valueFields);
                // If no check field is found, only a warning is recorded and the group keeps the
                // date field alone.
                if (checkField != default(MultiIndexValueField)) {
                    if (string.IsNullOrEmpty(currentField.Value)) {
                        // Value and ValueObject are both set so that the two stay in step. The
                        // WV_CHECK branch re-reads Value from ValueObject, so this keeps that
                        // branch consistent.
                        checkField.Value = NotCheckedValue;
                        checkField.ValueObject = NotCheckedValue;
                    } else {
                        checkField.Value = CheckedValue;
                        checkField.ValueObject = CheckedValue;
                    }
                    groupFields.Add(checkField);
                } else {
                    DmsRecorder.RecordWarning(Reasons.RecordExecution, FieldHandlersModule.DateAndCheckFieldAddDependentFieldsForReminder, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", "NO WV_CHECK field!");
                }
                // The return stops the WV_CHECK branch from running for a date edit.
                return;
            }
            if (string.Equals(currentField.PhysicalName, "WV_CHECK", StringComparison.Ordinal)) {
                var dateField = this.GetDependentField("WV_DATUM", valueFields);
                if (dateField != default(MultiIndexValueField)) {
                    // Value is replaced by what the base helper returns for this field, so the
                    // comparisons below work on that result rather than on the incoming Value.
                    currentField.Value = this.GetValueFromValueObject(currentField);
                    if (string.Equals(currentField.Value, NotCheckedValue)) {
                        // Unticking the box always clears the date's Value, whatever date it held
                        // before.
                        dateField.Value = default(string);
                    } else if (string.Equals(currentField.Value, CheckedValue) && string.IsNullOrEmpty(dateField.Value)) {
                        var result = MessageManager.Show<MessageResult>("DMS89501");
                        if (result == MessageResult.Yes) {
                            // MustEditNext tells the caller which field to move to next, so that
                            // the missing date can be entered.
                            resultGroup.MustEditNext = dateField;
                        }
                        else if (result == MessageResult.No) {
                            // A No answer reverts the tick by writing the unchecked value into
                            // both Value and ValueObject. Any other result leaves the tick in
                            // place with an empty date.
                            currentField.Value = NotCheckedValue;
                            currentField.ValueObject = NotCheckedValue;
                        }
                    }
                    // The date field is added in every case once it is found, so the group ends as
                    // [WV_CHECK, WV_DATUM].
                    groupFields.Add(dateField);
                } else {
                    DmsRecorder.RecordWarning(Reasons.RecordExecution, FieldHandlersModule.DateAndCheckFieldAddDependentFieldsForReminder, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", "NO WV_DATUM field!");
                }
            }
        }

    }
}
