/*
 * Holds the index values entered for one document as named groups of value fields, along with the
 * field metadata those values are built from. AddMultiIndexValueFieldGroup stores a new group,
 * replaces an existing one, or merges fields into it by physical name. RemoveMultiIndexValueField
 * takes a single field out of the "<keine Angabe>" group, or drops a whole named group after the
 * user confirms. Every group without a name is kept under the "<keine Angabe>" key.
 * ValueFieldDictionary flattens all groups into one lookup by physical name, and Reset discards
 * all state so the handler can start over.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
    /// <summary>
    /// The attribute declares this class as the IDmsMultiIndexStateHandler service, the interface
    /// DmsBaseFieldHandler asks WorkItem.Services for, so the groups and metadata here are what
    /// those handlers read.
    /// </summary>
    [Service(typeof(IDmsMultiIndexStateHandler))]
    public sealed class DmsMultiIndexStateHandler : DmsBaseMicropartService, IDmsMultiIndexStateHandler
    {
        #region props..
        public MultiIndexRequestData RequestData { get; set; }

        #endregion

        #region fields..
        #region readonly...
        #endregion

        #region normal...
        /// <summary>
        /// Keyed by group name, with every unnamed group stored under "&lt;keine Angabe&gt;". It is
        /// created lazily through ValueFieldGroupsDictionary and set back to null by Reset.
        /// </summary>
        private IDictionary<string, MultiIndexValueFieldGroup> _valueFieldGroupDictionary;

        /// <summary>
        /// Field metadata that DmsBaseFieldHandler.GetDependentField uses to build value fields
        /// that have no entered value yet.
        /// </summary>
        private IReadOnlyCollection<MultiIndexField> _fieldsCollection;
        #endregion
        #endregion

        #region ctors + dtor +-----------------------------------------------
        #endregion

        #region proeprties..
        /// <summary>
        /// Never returns null: a missing or nulled collection is replaced with a new empty list on
        /// read. Whatever is assigned is stored as is, so Reset later clears it in place if it is a
        /// list.
        /// </summary>
        public IReadOnlyCollection<MultiIndexField> FieldsCollection
        {
            get
            {
                if (_fieldsCollection == null)
                {
                    _fieldsCollection = new List<MultiIndexField>();
                }
                return _fieldsCollection;
            }

            set
            {
                _fieldsCollection = value;
            }
        }

        /// <summary>
        /// A live view of the dictionary's values, so it reflects groups added or removed after it
        /// was read.
        /// </summary>
        public IReadOnlyCollection<MultiIndexValueFieldGroup> ValueFieldGroups
        {
            get
            {
                return ValueFieldGroupsDictionary.Values as IReadOnlyCollection<MultiIndexValueFieldGroup>;
            }
        }

        /// <summary>
        /// Rebuilt from all groups on every read, so each read allocates a new dictionary. The
        /// value-field objects in it are the same instances the groups hold.
        /// </summary>
        public IReadOnlyDictionary<string, MultiIndexValueField> ValueFieldDictionary
        {
            get
            {
                return MapValueFieldGroupsToDictionary();
            }
        }

        private IDictionary<string, MultiIndexValueFieldGroup> ValueFieldGroupsDictionary
        {
            get
            {
                if (_valueFieldGroupDictionary == null)
                {
                    _valueFieldGroupDictionary = new Dictionary<string, MultiIndexValueFieldGroup>();
                }
                return _valueFieldGroupDictionary;
            }
        }

        #endregion

        #region inferface implementations..
        /// <summary>
        /// Example: group "X" holds A=1 and B=2, and "X" is added again with B=5 and C=7. With
        /// ReplaceExistingGroup false the result is A=1, B=5, C=7. With it true the old group is
        /// dropped first and the new instance is stored, giving B=5, C=7.
        /// </summary>
        public void AddMultiIndexValueFieldGroup(MultiIndexValueFieldGroup valueFieldGroup)
        {
            GuardMultiValueFieldGroup(valueFieldGroup);
            // A null or empty group name maps to "<keine Angabe>", so all unnamed groups merge
            // into one entry.
            string groupName = GetGroupName(valueFieldGroup);
            // This must run before the ContainsKey check. Removing a group marked for replacement
            // makes the branch below store the new group instead of merging into the old one.
            ReplaceExistingGroup(valueFieldGroup);
            if (ValueFieldGroupsDictionary.ContainsKey(groupName))
            {
                UpdateValueFieldsInGroup(ValueFieldGroupsDictionary[groupName], valueFieldGroup);
            }
            else
            {
                // The passed instance itself becomes the stored group, so later merges modify it.
                // Its GroupName may stay empty while its key is "<keine Angabe>".
                ValueFieldGroupsDictionary.Add(groupName, valueFieldGroup);
            }
        }

        /// <summary>
        /// Returns true when something was removed. Returns false when the group isn't found, the
        /// field isn't in the "&lt;keine Angabe&gt;" group, or the user declines. With silent true
        /// no confirmation is asked, and a named group that is present is always removed.
        /// </summary>
        public bool RemoveMultiIndexValueField(string groupName, MultiIndexValueField valueField, bool silent = false)
        {
            bool result = false;

            if (valueField == null)
            {
                throw new ArgumentNullException(nameof(valueField), "NO value-field is given!");
            }

            // The recording scope logs the group and field names on entry and receives the result
            // only when the method exits normally.
            using (var dmsRecorder = DmsRecorder.RecordScope(
                Reasons.Information,
                MultiIndexDialogModule.BusinessRemoveMultiIndexValueField,
                "group: {0} | field: {1}",
                "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts",
                this,
                new object[] { groupName, valueField.PhysicalName }))
            {
                try
                {
                    // An empty group name is resolved from the field's current group. This throws
                    // when no group, or more than one, holds the field, and the catch block below
                    // handles that.
                    groupName = GuardGroupName(groupName, valueField);
                    dmsRecorder.RecordInformation("guard group: {0}", groupName);

                    if (ValueFieldGroupsDictionary.ContainsKey(groupName))
                    {
                        // The stored ValueFields must be an ICollection; otherwise the removal
                        // fails with ArgumentException.
                        ICollection<MultiIndexValueField> targetFieldCollection = ValueFieldGroupsDictionary[groupName].ValueFields as
                            ICollection<MultiIndexValueField>;
                        if (targetFieldCollection == null)
                        {
                            throw new ArgumentException("field-collection NOT modifiable!");
                        }

                        // The "<keine Angabe>" group gathers the fields of all unnamed groups, so
                        // only the matching field is taken out and the group stays. Any other
                        // group is removed as a whole.
                        if (string.Equals(groupName, "<keine Angabe>", StringComparison.Ordinal))
                        {
                            // SingleOrDefault throws when the group holds two fields with this
                            // physical name.
                            MultiIndexValueField currentValueField = targetFieldCollection.Where((vf) =>
                                string.Equals(vf.PhysicalName, valueField.PhysicalName, StringComparison.Ordinal)).SingleOrDefault();
                            if (currentValueField != null)
                            {
                                targetFieldCollection.Remove(currentValueField);
                                result = true;
                                dmsRecorder.RecordInformation("field '{0}' removed!", currentValueField.PhysicalName);
                            }
                        }
                        else
                        {
                            bool removeGroup = true;
                            if (!silent)
                            {
                                // The message is shown with the group name and the field's display
                                // name. Any answer other than an explicit No counts as consent.
                                if (MessageManager.Show<MessageResult>("DMS89004", groupName, valueField.DisplayName) == MessageResult.No)
                                {
                                    removeGroup = false;
                                }
                            }
                            if (removeGroup)
                            {
                                // The field collection is emptied before the group is dropped, so
                                // any other reference to the same group or collection also sees it
                                // empty.
                                targetFieldCollection.Clear();
                                ValueFieldGroupsDictionary.Remove(groupName);
                                result = true;
                                dmsRecorder.RecordInformation("group '{0}' removed!", groupName);
                            }
                        }
                    }

                }
                catch (Exception dmsError)
                {
                    // Exceptions flagged by IsSystemException pass through unrecorded. Business
                    // exceptions are recorded and rethrown unchanged. Everything else is recorded
                    // and wrapped in DmsAppComponentsBusinessException, with the original as the
                    // inner exception.
                    if (dmsError.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(
                        reasons: Reasons.Error,
                        opCode: MultiIndexDialogModule.BusinessRemoveMultiIndexValueField,
                        configuration: "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts",
                        exception: dmsError);
                    if (dmsError.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("ERROR in RemoveMultiIndexValueField", dmsError);
                }

                dmsRecorder.SetScopeReturnValue(result);
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null field. Otherwise Single requires exactly one group to contain a
        /// field with the same physical name, and throws InvalidOperationException for none or
        /// several. An empty group name is reported as "&lt;keine Angabe&gt;", matching the key
        /// AddMultiIndexValueFieldGroup uses for such groups.
        /// </summary>
        public string GetGroupNameForField(MultiIndexValueField valueField)
        {
            string groupName = null;
            if (valueField != null)
            {
                groupName = (from a in (from fieldGroup in ValueFieldGroups
                                        from field in fieldGroup.ValueFields
                                        select new
                                        {
                                            fieldGroup,
                                            field
                                        })
                             where string.Equals(a.field.PhysicalName, valueField.PhysicalName, StringComparison.Ordinal)
                             select a.fieldGroup.GroupName).Single();
                if (string.IsNullOrEmpty(groupName))
                {
                    groupName = "<keine Angabe>";
                }
            }
            return groupName;
        }

        /// <summary>
        /// Drops all groups and metadata; the next read of either property creates fresh empty
        /// collections.
        /// </summary>
        public void Reset()
        {
            // A collection assigned through FieldsCollection is cleared in place when it is a
            // list, so a caller still holding it sees it empty.
            if (_fieldsCollection != null)
            {
                (_fieldsCollection as IList<MultiIndexField>)?.Clear();
                _fieldsCollection = null;
            }
            if (_valueFieldGroupDictionary != null)
            {
                // Clearing before dropping the reference also empties the live Values view that
                // earlier readers of ValueFieldGroups may hold.
                _valueFieldGroupDictionary.Clear();
                _valueFieldGroupDictionary = null;
            }
        }

        #endregion

        #region private Methods(sorted by name)

        /// <summary>
        /// Rejects a null group and a group whose ValueFields is null or empty, so every group has
        /// at least one field when it is added.
        /// </summary>
        private void GuardMultiValueFieldGroup(MultiIndexValueFieldGroup valueFieldGroup)
        {
            if (valueFieldGroup == null)
            {
                throw new ArgumentNullException(nameof(valueFieldGroup), "NO valueFieldGroup given!");
            }
            if (valueFieldGroup.ValueFields == null)
            {
                throw new ArgumentException("NO ValueFields in group! (<null>)");
            }
            if (valueFieldGroup.ValueFields.Count == 0)
            {
                throw new ArgumentException("NO ValueFields in group! ('empty')");
            }
        }

        private string GetGroupName(MultiIndexValueFieldGroup valueFieldGroup)
        {
            if (!string.IsNullOrEmpty(valueFieldGroup.GroupName))
            {
                return valueFieldGroup.GroupName;
            }
            return "<keine Angabe>";
        }

        /// <summary>
        /// Removes the stored group only when ReplaceExistingGroup is set and the name is not
        /// "&lt;keine Angabe&gt;". Merging into that group is therefore unaffected by the flag. The
        /// lookup uses the key GetGroupName returns, so an unnamed group is never replaced.
        /// </summary>
        private void ReplaceExistingGroup(MultiIndexValueFieldGroup valueFieldGroup)
        {
            if (valueFieldGroup == null)
            {
                throw new ArgumentNullException(nameof(valueFieldGroup), "NO valueFieldGroup given!");
            }
            string groupName = GetGroupName(valueFieldGroup);
            if (!string.Equals(groupName, "<keine Angabe>", StringComparison.Ordinal)
                && valueFieldGroup.ReplaceExistingGroup
                && ValueFieldGroupsDictionary.ContainsKey(groupName))
            {
                ValueFieldGroupsDictionary.Remove(groupName);
            }
        }

        /// <summary>
        /// Merges by physical name. A matching stored field takes over Value, ValueObject,
        /// DataObject, HierarchicalDataObject and Hint from the incoming one. An unmatched incoming
        /// field is appended as is, and stored fields missing from the incoming group are kept.
        /// </summary>
        private void UpdateValueFieldsInGroup(MultiIndexValueFieldGroup originalFieldGroup, MultiIndexValueFieldGroup currentFieldGroup)
        {
            if (originalFieldGroup == null)
            {
                throw new ArgumentNullException(nameof(originalFieldGroup), "NO original-field-group given!");
            }
            if (currentFieldGroup == null)
            {
                throw new ArgumentNullException(nameof(currentFieldGroup), "NO current-field-group given!");
            }

            ICollection<MultiIndexValueField> valueFieldColection = originalFieldGroup.ValueFields as
                ICollection<MultiIndexValueField>;
            if (valueFieldColection == null)
            {
                throw new ArgumentException("value-fields-collection NOT modifiable!");
            }

            foreach (MultiIndexValueField currentField in currentFieldGroup.ValueFields)
            {
                // SingleOrDefault throws if the stored group already holds two fields with this
                // physical name.
                MultiIndexValueField valueField = (from vf in valueFieldColection
                                                   where string.Equals(vf.PhysicalName, currentField.PhysicalName, StringComparison.Ordinal)
                                                   select vf).SingleOrDefault();
                if (valueField != null)
                {
                    // The stored instance is updated in place rather than swapped, so earlier
                    // results of ValueFieldDictionary keep pointing to the updated object.
                    valueField.Value = currentField.Value;
                    valueField.ValueObject = currentField.ValueObject;
                    valueField.DataObject = currentField.DataObject;
                    valueField.HierarchicalDataObject = currentField.HierarchicalDataObject;
                    valueField.Hint = currentField.Hint;
                }
                else
                {
                    valueFieldColection.Add(currentField);
                }
            }
        }

        /// <summary>
        /// Flattens all groups into one map keyed by physical name. Dictionary.Add throws
        /// ArgumentException when two groups hold a field with the same physical name, so such
        /// names must be unique across groups.
        /// </summary>
        private IReadOnlyDictionary<string, MultiIndexValueField> MapValueFieldGroupsToDictionary()
        {
            IDictionary<string, MultiIndexValueField> valueFieldMap = new Dictionary<string, MultiIndexValueField>();

            if (ValueFieldGroups != null
                && ValueFieldGroups.Count > 0)
            {
                foreach (MultiIndexValueFieldGroup valueFieldGroup in ValueFieldGroups)
                {
                    if (valueFieldGroup.ValueFields != null
                        && valueFieldGroup.ValueFields.Count > 0)
                    {
                        foreach (MultiIndexValueField valueField in valueFieldGroup.ValueFields)
                        {
                            valueFieldMap.Add(valueField.PhysicalName, valueField);
                        }
                    }
                }
            }

            return valueFieldMap as IReadOnlyDictionary<string, MultiIndexValueField>;
        }

        /// <summary>
        /// Requires a field with a physical name. A non-empty group name is returned unchanged;
        /// otherwise the field's current group is looked up.
        /// </summary>
        private string GuardGroupName(string groupName, MultiIndexValueField valueField)
        {
            if (valueField == null)
            {
                throw new ArgumentNullException(nameof(valueField), "NO valueField given!");
            }
            if (string.IsNullOrEmpty(valueField.PhysicalName))
            {
                throw new ArgumentException("NO physical-name specified!");
            }
            string resultGroupName = groupName;
            if (string.IsNullOrEmpty(groupName))
            {
                resultGroupName = GetGroupNameForField(valueField);
            }
            return resultGroupName;
        }
        #endregion
    }
}
