/*
 * Checks a list of four-character years separated by semicolons and reports the first problem
 * through a message code. ValidateFieldValue accepts empty input, then splits and trims the text
 * with GetYearNumberParts. CheckYearNumberParts then stops at the first bad part and picks the
 * message by the kind of fault and by whether one or several years were entered.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators
{
    internal sealed class DmsYearValidator : DmsBaseValidator
    {
        #region ctors + dtor +-----------------------------------------------
        internal DmsYearValidator(WorkItem workItem)
            : base(workItem)
        {
        }
        #endregion

        #region public methods

        /// <summary>
        /// Returns true for empty input. Text holding only separators and blanks, such as " ; ;",
        /// leaves no parts, so DMS89550 is shown with the raw text and false is returned.
        /// </summary>
        internal bool ValidateFieldValue(MultiIndexField field, string fieldValue)
        {
            bool result = false;

            if (field == null)
            {
                throw new ArgumentNullException(nameof(field), "NO field given");
            }

            if (!string.IsNullOrEmpty(fieldValue))
            {
                string[] yearNumbers = GetYearNumberParts(fieldValue);
                if (yearNumbers != null && yearNumbers.Length > 0)
                {
                    result = CheckYearNumberParts(yearNumbers);
                }
                else
                {
                    ShowInvalidFormatMessage(fieldValue);
                }
            }
            else
            {
                result = true;
            }

            return result;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Splits on ';', trims each part and drops blank ones, so "1980; ;2001 " gives "1980" and
        /// "2001". Returns null only for null or empty text.
        /// </summary>
        private string[] GetYearNumberParts(string fieldValue)
        {
            string[] yearNumbers = null;

            if (!string.IsNullOrEmpty(fieldValue))
            {
                yearNumbers = fieldValue.Split(new[] {
                    ';'
                });

                var selectedYearNumbers = from part in yearNumbers
                                          select new
                                          {
                                              part,
                                              yearPart = part.Trim()
                                          } into a
                                          where !string.IsNullOrEmpty(a.yearPart)
                                          select a.yearPart;

                yearNumbers = selectedYearNumbers.ToArray();
            }

            return yearNumbers;
        }

        private void ShowInvalidFormatMessage(string fieldValue)
        {
            MessageManager.Show("DMS89550", fieldValue);
        }

        private void ShowInvalidYearNumberMessage(string validationMessage)
        {
            if (!string.IsNullOrEmpty(validationMessage))
            {
                MessageManager.Show(validationMessage);
            }
        }

        /// <summary>
        /// Each part must be exactly as long as "JJJJ" (four characters), parse as an int, and lie
        /// between 1966 and 2065 inclusive. The first failing check picks the message: a wrong
        /// length gives DMS89552 for a single year or DMS89551 for several; out of range gives
        /// DMS89553 or DMS89554; not a number gives DMS89555. Example: in "1980;2070" the first
        /// part passes, then 2070 exceeds 2065 with two parts, so DMS89554 is shown and false is
        /// returned.
        /// </summary>
        private bool CheckYearNumberParts(string[] yearNumbers)
        {
            bool result = false;

            string validationMessage = null;

            if (yearNumbers != null && yearNumbers.Length > 0)
            {
                foreach (string yearNumber in yearNumbers)
                {
                    if (yearNumber.Length != "JJJJ".Length)
                    {
                        if (yearNumbers.Length == 1)
                        {
                            validationMessage = "DMS89552";
                            break;
                        }

                        validationMessage = "DMS89551";
                        break;
                    }

                    int numberValue;
                    if (int.TryParse(yearNumber, out numberValue))
                    {
                        if (numberValue >= 1966 && numberValue <= 2065)
                        {
                            continue;
                        }

                        if (yearNumbers.Length == 1)
                        {
                            validationMessage = "DMS89553";
                            break;
                        }

                        validationMessage = "DMS89554";
                        break;
                    }
                    // Reached only when a four-character part fails int.TryParse, such as "19a0".
                    validationMessage = "DMS89555";
                    break;
                }

                if (!string.IsNullOrEmpty(validationMessage))
                {
                    ShowInvalidYearNumberMessage(validationMessage);
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                // An empty array counts as valid.
                result = true;
            }


            return result;
        }
        #endregion
    }
}
