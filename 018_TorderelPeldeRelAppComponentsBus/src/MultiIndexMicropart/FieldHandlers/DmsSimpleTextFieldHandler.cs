/*
 * Handles plain text index fields: it needs no initial editing data, puts each field in a group on
 * its own and checks entered values. Validation dispatches twice. It looks first at the field's
 * FormatType, where only "CommonDate" has a check, and then at the field's physical name, where
 * only the listed date fields are passed to a shared DmsFullDateValidator. Any field or value that
 * finds no entry in either table passes. Both tables and the validator are built on first use and
 * kept on the instance without locking.
 */
#region Precompiler entries

#endregion

#region using

using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

#endregion

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    /// <summary>
    /// This is DmsSimpleTextFieldHandler class.
    /// </summary>
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsSimpleTextFieldHandler")]
    public sealed class DmsSimpleTextFieldHandler : DmsBaseMicropartService, IMultiIndexFieldHandler, IMultiIndexFieldValueValidator
    {
        #region Fields and properties

        /// <summary>
        /// Created with the work item on first use through FullDateValidator and reused for every
        /// later date check.
        /// </summary>
        private DmsFullDateValidator _fullDateValidator;
        /// <summary>
        /// Maps a FormatType to its check; filled lazily by ValidationStrategies.
        /// </summary>
        private IReadOnlyDictionary<string, Func<MultiIndexField, string, bool>> _validationStrategies;
        /// <summary>
        /// Maps a physical name to a date check that takes the field, the value, a name for the
        /// date field and the inFuture flag.
        /// </summary>
        private IReadOnlyDictionary<string, Func<MultiIndexField, string, string, bool, bool>> _dateValidationStrategies;

        #endregion

        #region Methods

        /// <summary>
        /// Only the null check happens; ListOfValues and ListSet stay untouched for text fields.
        /// </summary>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            if (editingInfo == null)
            {
                throw new ArgumentNullException("editingInfo", "NO editing-info given!");
            }

            // not required for textbox!
        }

        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            // Unlike the lookup handler, there is no catch here, so exceptions pass through the
            // recorder scope unchanged.
            using (DmsRecorder.RecordScope(Reasons.UnusualProgramFlow, 
                                           FieldHandlersModule.SimpleTextGetValueFieldGroup, 
                                           currentField.PhysicalName, 
                                           TraceCategory.Microparts, 
                                           this))
            {
                var valueFieldGroup = new MultiIndexValueFieldGroup
                                      {
                                          ValueFields = new List<MultiIndexValueField>
                                                        {
                                                            currentField
                                                        }
                                      };

                return valueFieldGroup;
            }
        }

        public bool ValidateValueForField(MultiIndexField field, string fieldValue)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", 
                                                "NO field given");
            }

            // The lookup uses the default case-sensitive comparer. FormatType "CommonDate" goes to
            // ValidateCommonDateField, while "commondate" or any other type returns true without a
            // check; a null FormatType makes ContainsKey throw ArgumentNullException.
            return ValidationStrategies.ContainsKey(field.FormatType) ? 
                   ValidationStrategies[field.FormatType](field, fieldValue) : 
                   true;
        }

        private IReadOnlyDictionary<string, Func<MultiIndexField, string, bool>> ValidationStrategies
        {
            // use simplicity over performance here (no thread-safety)

            get
            {
                if (_validationStrategies == null)
                {
                    // Holds a single format type, so each further checked format needs its own
                    // entry here.
                    _validationStrategies = new Dictionary<string, Func<MultiIndexField, string, bool>>
                                            {
                                                { "CommonDate",  ValidateCommonDateField}
                                            };
                }

                return _validationStrategies;
            }
        }

        private IReadOnlyDictionary<string, Func<MultiIndexField, string, string, bool, bool>> DateValidationStrategies
        {
            // use simplicity over performance here (no thread-safety)

            get
            {
                if (_dateValidationStrategies == null)
                {
                    // Keys are compared ordinally against PhysicalName, so a field named
                    // "re_datum" finds no entry and its value is accepted unchecked.
                    _dateValidationStrategies = new Dictionary<string, Func<MultiIndexField, string, string, bool, bool>>
                                                {
                                                    // physical names in this collection have to be upper-case!
                                                    
                                                    // .. "RE_DATUM" is allowed to be in past or in future ..
                                                    { "RE_DATUM",          ValidateFullDateValue},
                                                    // .. "VERTRAGS_BEGINN" is allowed to be in past or in future ..
                                                    { "VERTRAGS_BEGINN",   ValidateFullDateValue},
                                                    // .. "VERTRAGS_ENDE" is allowed to be in past or in future ..
                                                    { "VERTRAGS_ENDE",     ValidateFullDateValue},
                                                    // .. "BELEG_DATUM" is allowed to be in past or in future ..
                                                    { "BELEG_DATUM",       ValidateFullDateValue},
                                                    // .. "KOST_DATUM" is allowed to be in past or in future ..
                                                    { "KOST_DATUM",        ValidateFullDateValue}
                                                };
                }

                return _dateValidationStrategies;
            }
        }

        private DmsFullDateValidator FullDateValidator
        {
            // use simplicity over performance here (no thread-safety)

            get
            {
                if (_fullDateValidator == null)
                {
                    // Built on the first date check and then shared by every field listed in
                    // DateValidationStrategies.
                    _fullDateValidator = new DmsFullDateValidator(WorkItem);
                }

                return _fullDateValidator;
            }
        }

        /// <summary>
        /// Rejects a null field with ArgumentNullException and an empty physical name with
        /// ArgumentException before the recorder scope reads PhysicalName.
        /// </summary>
        private void GuardCurrentField(MultiIndexValueField currentField)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }

            if (string.IsNullOrEmpty(currentField.PhysicalName))
            {
                throw new ArgumentException("NO physical-name for field!");
            }
        }


        #region Date-time fields

        private bool ValidateCommonDateField(MultiIndexField field, string fieldValue)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", 
                                                "NO field given!");
            }

            // Empty or null values pass, as do physical names outside the date table. For
            // "BELEG_DATUM" with a value entered, the call becomes ValidateFullDateValue(field,
            // value, field.DisplayName, false).
            return !string.IsNullOrEmpty(fieldValue) ? 
                   DateValidationStrategies.ContainsKey(field.PhysicalName) ? 
                   DateValidationStrategies[field.PhysicalName](field, fieldValue, field.DisplayName, false) : 
                   true : 
                   true;
        }

        /// <summary>
        /// inFuture defaults to false and is forwarded unchanged; the only caller here always
        /// passes false.
        /// </summary>
        private bool ValidateFullDateValue(MultiIndexField field, string fieldValue, string dateFieldName, bool inFuture = false)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            // An empty display name falls back to "Datum", so the validator always receives a
            // non-empty date field name; the result of DmsFullDateValidator alone decides
            // validity.
            return FullDateValidator.ValidateFieldValue(field, 
                                                        fieldValue, 
                                                        !string.IsNullOrEmpty(dateFieldName) ? dateFieldName : "Datum",
                                                        inFuture);
        }


        #endregion


        #endregion
    }
}
