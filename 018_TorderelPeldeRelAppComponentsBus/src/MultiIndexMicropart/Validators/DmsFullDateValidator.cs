/*
 * Checks a date entered as text and reports problems to the user through message codes. Empty
 * input is accepted. Otherwise CheckFullDate parses the text and can reject dates before today. On
 * a parse failure it asks IsLeapYearUseCase whether the text is a 29 February entry, so a specific
 * message can replace the general one.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators
{
    internal sealed class DmsFullDateValidator : DmsBaseValidator
    {
        #region ctors + dtor +-----------------------------------------------
        internal DmsFullDateValidator(WorkItem workItem)
            : base(workItem)
        {
        }
        #endregion

        #region public methods[internal](sorted by name)

        /// <summary>
        /// The field is only null-checked and plays no further part. Null or empty text counts as
        /// valid.
        /// </summary>
        internal bool ValidateFieldValue(MultiIndexField field, string fieldValue, string nameOfDateField, bool inFuture = false)
        {
            if (field == null)
            {
                throw new ArgumentNullException(nameof(field), "NO field given!");
            }

            bool result;
            if (!string.IsNullOrEmpty(fieldValue))
            {
                result = CheckFullDate(fieldValue, nameOfDateField, inFuture);
            }
            else
            {
                result = true;
            }
            return result;
        }

        #endregion

        #region private methods(-informative : dated)

        /// <summary>
        /// DateTime.TryParse uses the current culture. With inFuture set, a date before today fails
        /// with DMS89557, while today itself passes because DateTime.Today is midnight. A parse
        /// failure always returns false, and the message shown then depends on IsLeapYearUseCase.
        /// </summary>
        private bool CheckFullDate(string fieldValue, string nameOfDateField, bool inFuture)
        {
            if (string.IsNullOrEmpty(fieldValue))
            {
                throw new ArgumentNullException(nameof(fieldValue), "NO fieldValue given!");
            }

            DateTime dateTime;
            bool result = DateTime.TryParse(fieldValue, out dateTime);
            if (result)
            {
                if (inFuture && dateTime < DateTime.Today)
                {
                    result = false;
                    MessageManager.Show("DMS89557", GetNameOfDateField(nameOfDateField), DateTime.Today.ToShortDateString());
                }
            }
            else
            {
                // When the text is a 29 February entry, IsLeapYearUseCase has already handled the
                // message, so DMS89556 is not shown as well.
                if (!IsLeapYearUseCase(fieldValue, GetNameOfDateField(nameOfDateField)))
                {
                    MessageManager.Show("DMS89556", GetNameOfDateField(nameOfDateField));
                }
            }
            return result;
        }

        /// <summary>
        /// Falls back to "Datum" for a null or empty name.
        /// </summary>
        private string GetNameOfDateField(string nameOfDateField)
        {
            nameOfDateField = !string.IsNullOrEmpty(nameOfDateField) ? nameOfDateField : "Datum";
            return nameOfDateField;
        }

        /// <summary>
        /// Returns true for any text with three dot-separated parts where the day is 29, the month
        /// is 2 and the year is an integer from 1 to 9999. DMS89558 is shown only when that year is
        /// not a leap year. Any other text returns false so the caller shows its general message.
        /// Leading zeros are accepted, since int.TryParse reads "02" as 2.
        /// </summary>
        private bool IsLeapYearUseCase(string fieldValue, string nameOfDateField)
        {
            bool result = false;

            if (string.IsNullOrEmpty(fieldValue))
            {
                throw new ArgumentNullException(nameof(fieldValue), "NO fieldValue given!");
            }
            if (string.IsNullOrEmpty(nameOfDateField))
            {
                throw new ArgumentNullException(nameof(nameOfDateField), "NO nameOfDateField given!");
            }


            string[] dateParts = fieldValue.Split(new[] {'.'});
            int intDate, month, intYear;
            if (dateParts.Length == 3
                && int.TryParse(dateParts[0], out intDate)
                && int.TryParse(dateParts[1], out month)
                && intDate == 29
                && month == 2
                && int.TryParse(dateParts[2], out intYear)
                && intYear >= 1 && intYear <= 9999)
            {
                result = true;

                if (!DateTime.IsLeapYear(intYear))
                {
                    MessageManager.Show("DMS89558", nameOfDateField, intYear);
                }
            }

            return result;
        }
        #endregion
    }
}
