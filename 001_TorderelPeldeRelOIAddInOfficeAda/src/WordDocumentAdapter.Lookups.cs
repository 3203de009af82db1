/*
 * The second part of WordDocumentAdapter: toggling of document events, which Word does not
 * support per document, and the look-ups of a value by name in the document variables, the form
 * fields and the bookmarks, each telling through its out flag whether the name was found.
 */
using System;
using Microsoft.Office.Interop.Word;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    public partial class WordDocumentAdapter
    {
        /// <summary>
        /// Whatever enableEvents says, nothing is switched: only the scope below records a note, so
        /// a caller cannot rely on this call to silence document events. A missing WordDocument
        /// still fails first with MemberAccessException.
        /// </summary>
        public override void ToggleEvents(bool enableEvents)
        {
            if (WordDocument == null)
            {
                throw new MemberAccessException("NO native Word-document!");
            }

            // The flag enters the record as text, for example "True" or "False".
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordToggleEvents, enableEvents.ToString(), null, this))
            {
                scope.RecordInformation("NOT supported!");
            }
        }

        /// <summary>
        /// Walks the document variables in order and stops at the first name equal to propertyName,
        /// ignoring case, so "docid" finds a variable "DOCID". With no match it returns
        /// string.Empty with propertyProcessed false, which lets a caller tell a missing variable
        /// from one whose value is empty.
        /// </summary>
        private string GetDocumentPropertyValueFromVariables(string propertyName, out bool propertyProcessed)
        {
            string propertyValue = string.Empty;
            propertyProcessed = false;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetDocumentPropertyValueFromVariables, propertyName, null, this))
            {
                // Needs WordDocument to be set. Unlike ToggleEvents, this method does not check it
                // first.
                Variables variables = WordDocument.Variables;
                try
                {
                    foreach (Variable variable in variables)
                    {
                        if (string.Equals(variable.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                        {
                            propertyValue = variable.Value;
                            propertyProcessed = true;
                            break;
                        }
                        // Each variable passed over is handed to Nar before the loop moves on to
                        // the next.
                        Nar(variable);
                    }
                }
                finally
                {
                    // This sits in finally so the collection reaches Nar even when the enumeration
                    // or reading a name throws.
                    Nar(variables);
                }
                // This is set after the collection is released. The record reads, for example,
                // "processed = True | value = 42".
                scope.SetScopeReturnValue(string.Format("processed = {0} | value = {1}", propertyProcessed, propertyValue));
            }
            return propertyValue;
        }

        /// <summary>
        /// Does the same walk as the variables look-up, but over the form fields. It returns the
        /// result text of the first field whose name matches, ignoring case.
        /// </summary>
        private string GetFieldValueFromFormFields(string fieldName, out bool fieldProcessed)
        {
            string fieldValue = string.Empty;
            fieldProcessed = false;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetFieldValueFromFormFields, fieldName, null, this))
            {
                FormFields formFields = WordDocument.FormFields;
                try
                {
                    foreach (FormField formField in formFields)
                    {
                        if (string.Equals(formField.Name, fieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            // If the matched form field has no Result, the value becomes null
                            // while fieldProcessed is still true. string.Format shows null as
                            // empty, giving "processed = True | value = ".
                            fieldValue = formField.Result?.Text;
                            fieldProcessed = true;
                            break;
                        }
                        Nar(formField);
                    }
                }
                finally
                {
                    Nar(formFields);
                }
                scope.SetScopeReturnValue(string.Format("processed = {0} | value = {1}", fieldProcessed, fieldValue));
            }
            return fieldValue;
        }

        /// <summary>
        /// Does the same walk over the bookmarks. A match yields the text of the bookmarked range,
        /// or null if it has no range, with fieldProcessed true either way.
        /// </summary>
        private string GetFieldValueFromBookmarks(string fieldName, out bool fieldProcessed)
        {
            string fieldValue = string.Empty;
            fieldProcessed = false;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.HI, OpCodes.DocumentAdaptersModule.WordGetFieldValueFromBookmarks, fieldName, null, this))
            {
                Bookmarks bookmarks = WordDocument.Bookmarks;
                try
                {
                    foreach (Bookmark bookmark in bookmarks)
                    {
                        if (string.Equals(bookmark.Name, fieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            fieldValue = bookmark.Range?.Text;
                            fieldProcessed = true;
                            break;
                        }
                        Nar(bookmark);
                    }
                }
                finally
                {
                    Nar(bookmarks);
                }
                scope.SetScopeReturnValue(string.Format("processed = {0} | value = {1}", fieldProcessed, fieldValue));
            }
            return fieldValue;
        }
    }
}
