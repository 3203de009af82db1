/*
 * Builds the pick list behind a person field of the index dialog and, once a user is picked,
 * decides which fields change together. GetInitialEditingInfo reads users whose SysIndexState is
 * below 65000. It rebuilds the field's ListOfValues as one table of Pnr and Name columns sorted by
 * display name, then sets which column is shown. GetValueFieldGroup resolves the field's partner
 * names and dispatches through a lazily built table of strategies keyed by physical name: creator
 * and completer fields copy the chosen row into their partner field, while other person fields
 * form a group of their own. Both entry points log through a recorder scope and pass non-system
 * failures on as DmsAppComponentsBusinessException.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;

    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

    /// <summary>
    /// DmsUserRelatedFieldHandler
    /// </summary>
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsUserRelatedFieldHandler")]
    public sealed class DmsUserRelatedFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        #region Methods

        /// <summary>
        /// Gets the initial editing info.
        /// </summary>
        /// <param name="editingInfo">The editing information.</param>
        /// <param name="valueFields">The value fields.</param>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // The guard runs before the recorder scope is opened, because the scope reads
            // editingInfo.Field.PhysicalName as its detail.
            this.GuardEditingInfo(editingInfo);

            // The scope spans the whole call and is disposed by the using block even when the
            // catch rethrows.
            using (
                IRecorderScope recorderScope = DmsRecorder.RecordScope(
                    Reasons.TechnicalDiagnostics, 
                    OpCodes.MultiIndexDialog.FieldHandlersModule.UserRelatedGetInitialEditingInfo, 
                    editingInfo.Field.PhysicalName, 
                    TraceCategory.Microparts, 
                    this))
            {
                // Order matters here: the table and its columns must exist and be filled before
                // the display member names one of those columns. The log lines show how far the
                // steps got if a later one fails.
                try
                {
                    // get list of all users
                    var users = this.GetDmsUsers();

                    // with their name or PNR and name in a list-of-values
                    // for the current field
                    this.MakeDataSetForCurrentField(editingInfo, users);
                    recorderScope.RecordInformation("users added");

                    // select the display member for the drop-down
                    this.SetDisplayNameForCurrentField(editingInfo);
                    recorderScope.RecordInformation("display-name set");
                }
                catch (Exception ex)
                {
                    // Exceptions flagged by IsSystemException leave unchanged and unrecorded.
                    // Every other exception is recorded once here; business exceptions then pass
                    // on as they are, and any other type is wrapped, so callers see only
                    // DmsAppComponentsBusinessException for non-system failures.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.MultiIndexDialog.FieldHandlersModule.UserRelatedGetInitialEditingInfo, TraceCategory.Microparts, ex);

                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("ERROR in GetInitialEditingInfo (User-related)", ex);
                }
            }
        }

        /// <summary>
        /// Gets a MultiIndexValueFieldGroup.
        /// This can be the current field only, or the current field and some other field(s).
        /// </summary>
        /// <param name="currentField">The current field.</param>
        /// <param name="valueFields">The value fields.</param>
        /// <returns>
        /// a group of values, or NULL if the current field does not match the handler.
        /// </returns>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Guarded before the scope opens, because the scope reads currentField.PhysicalName.
            this.GuardCurrentField(currentField);
            MultiIndexValueFieldGroup toReturn;

            using (
                IRecorderScope recorderScope = DmsRecorder.RecordScope(
                    Reasons.TechnicalDiagnostics,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.UserRelatedGetValueFieldGroup,
                    currentField.PhysicalName,
                    TraceCategory.Microparts,
                    this))
            {
                try
                {
                    // split-up the concatenated fields-string into names
                    string groupName;
                    string pnrFieldName;
                    string nameFieldName;
                    // The three names are filled only for the four ERLEDIGUNG and ERSTELLER
                    // fields. For every other field they stay null, which the single-field
                    // strategies ignore.
                    this.GetGroupAndDependentFieldNamesFromField(currentField, out groupName, out pnrFieldName, out nameFieldName);

                    // return a group for the current field or current and other field(s)
                    if (FieldStrategies.ContainsKey(currentField.PhysicalName))
                    {
                        // The physical name must match a key exactly, because the dictionary uses
                        // the default ordinal, case-sensitive comparer. For example, ERSTELLER_BEZ
                        // picks CreateFieldGroupForErledigerErsteller and P3_BEZ picks
                        // CreateFieldGroupForCurrentField.
                        Func<MultiIndexValueField, string, string, string, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup> strategy = FieldStrategies[currentField.PhysicalName];
                        if (strategy != null)
                        {
                            toReturn = strategy(currentField, groupName, pnrFieldName, nameFieldName, valueFields);
                        }
                        else
                        {
                            string details = string.Format(CultureInfo.CurrentCulture, "strategy is <null> for field {0}", currentField.PhysicalName);
                            recorderScope.RecordInformation("ERROR: {0}", details);
                            // The catch below catches this exception, records it as an error there
                            // too, and rethrows it unchanged because it is already a business
                            // exception.
                            throw new DmsAppComponentsBusinessException(details);
                        }
                    }
                    else
                    {
                        string details = string.Format(CultureInfo.CurrentCulture, "NO strategy found for field {0}", currentField.PhysicalName);
                        recorderScope.RecordInformation("ERROR: {0}", details);
                        // Like the null-strategy case, this is logged here as information and then
                        // recorded again as an error by the catch before it is rethrown unchanged.
                        throw new DmsAppComponentsBusinessException(details);
                    }
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.MultiIndexDialog.FieldHandlersModule.UserRelatedGetValueFieldGroup, TraceCategory.Microparts, ex);

                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("ERROR in GetValueFieldGroup (User related)", ex);
                }

                // Reached only when a strategy returned without throwing. The strategies in this
                // class always return a new group, so the null text appears only if a strategy
                // returns null.
                recorderScope.SetScopeReturnValue(toReturn != null ? "result-group OK" : "result-group <null>");
            }

            return toReturn;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Built on first read and kept for the life of the handler, with each delegate bound to
        /// this instance. Keys are physical field names, and each field here also needs a case in
        /// MakeDataSetForField so that its list gets columns.
        /// </summary>
        private IDictionary<string, Func<MultiIndexValueField, string, string, string, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>> FieldStrategies
        {
            get
            {
                if (this._fieldStrategies == null)
                {
                    this._fieldStrategies = new Dictionary<string, Func<MultiIndexValueField, string, string, string, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>>
                    {
                        // ERLEDIGUNG 
                        { "ERLEDIGUNG_PNR", this.CreateFieldGroupForErledigerErsteller },     // PNR first, than BEZ
                        { "ERLEDIGUNG_BEZ", this.CreateFieldGroupForErledigerErsteller },     // PNR first, than BEZ
                        // ERSTELLER 
                        { "ERSTELLER_PNR", this.CreateFieldGroupForErledigerErsteller },     // PNR first, than BEZ
                        { "ERSTELLER_BEZ", this.CreateFieldGroupForErledigerErsteller },     // PNR first, than BEZ
                        { "KENNTNIS_BEZ", this.CreateFieldGroupForKenntnisnehmer },           // contains PNR and BEZ
                        { "P1_BEZ", this.CreateFieldGroupForCurrentField },               // contains PNR and BEZ
                        { "P2_BEZ", this.CreateFieldGroupForCurrentField },               // contains PNR and BEZ
                        { "P3_BEZ", this.CreateFieldGroupForCurrentField },               // contains PNR and BEZ
                        { "P4_BEZ", this.CreateFieldGroupForCurrentField },               // contains PNR and BEZ
                        { "P5_BEZ", this.CreateFieldGroupForCurrentField },               // contains PNR and BEZ
                        { "VERTRAGS_WV_BEZ", this.CreateFieldGroupForCurrentField },      // contains PNR and BEZ
                    };
                }

                return this._fieldStrategies;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Names the only table that MakeDataSetForField puts into ListOfValues. AddUsersData
        /// always works on Tables[0], which is this table.
        /// </summary>
        private const string UserTableName = "UsersTable";
        /// <summary>
        /// These column names are shared by the list table, the display member map and the DataRow
        /// lookups that copy a chosen user into the partner field.
        /// </summary>
        private const string ColumnPnr = "Pnr";
        private const string ColumnName = "Name";

        private IDictionary<string, Func<MultiIndexValueField, string, string, string, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>> _fieldStrategies;
        #endregion

        #region Other Methods

        /// <summary>
        /// Gets the DMS users.
        /// </summary>
        private IEnumerable<IUserSchema> GetDmsUsers()
        {
            // read all users that are active
            IEnumerable<IUserSchema> users = null;
            // If access is null, users stays null, and AddUsersData treats that as an empty list
            // rather than an error.
            IDmsDataModelAccess<IUserSchema> access = this.DataAccessService.AsDataModelAccess<IUserSchema>(null);
            if (access != null)
            {
                // A single predicate is passed in the expression array, keeping users whose
                // SysIndexState is below 65000. No sorting happens here.
                users = access.Read(new Expression<Func<IUserSchema, bool>>[] { user => user.SysIndexState < 65000 });
            }

            return users;
        }

        /// <summary>
        /// Makes the data set for current field.
        /// </summary>
        /// <param name="editingInfo">The editing information.</param>
        /// <param name="users">The users.</param>
        private void MakeDataSetForCurrentField(MultiIndexFieldEditingInfo editingInfo, IEnumerable<IUserSchema> users)
        {
            this.GuardEditingInfo(editingInfo);

            // Columns must exist before rows are added, so the table is built first.
            this.MakeDataSetForField(editingInfo);

            this.AddUsersData(editingInfo, users);
        }

        private void MakeDataSetForField(MultiIndexFieldEditingInfo editingInfo)
        {
            this.GuardEditingInfo(editingInfo);

            // prepare the list-of-values for the field
            if (editingInfo.ListOfValues.Tables.Count > 0)
            {
                // Clearing first makes a repeated call replace the list instead of failing: adding
                // a second table named UsersTable to the same DataSet raises
                // DuplicateNameException, and Tables[0] must be the new table.
                editingInfo.ListOfValues.Tables.Clear();
            }

            editingInfo.ListOfValues.Tables.Add(UserTableName);

            // set the data for the field
            switch (editingInfo.Field.PhysicalName)
            {
                // These fields get a Pnr column followed by a Name column. A physical name not
                // listed in this switch leaves the new table with no columns.
                case "P1_BEZ":
                case "P2_BEZ":
                case "P3_BEZ":
                case "P4_BEZ":
                case "P5_BEZ":
                case "ERSTELLER_PNR":
                case "ERSTELLER_BEZ":
                case "ERLEDIGUNG_PNR":
                case "ERLEDIGUNG_BEZ":
                case "VERTRAGS_WV_BEZ":
                    editingInfo.ListOfValues.Tables[0].Columns.Add(ColumnPnr, typeof(string));
                    editingInfo.ListOfValues.Tables[0].Columns.Add(ColumnName, typeof(string));
                    break;

                // KENNTNIS_BEZ gets the same two columns in reverse order, Name first. Rows are
                // filled by column name, so both values still land in the right cells.
                case "KENNTNIS_BEZ":
                    editingInfo.ListOfValues.Tables[0].Columns.Add(ColumnName, typeof(string));
                    editingInfo.ListOfValues.Tables[0].Columns.Add(ColumnPnr, typeof(string));
                    break;
            }
        }
        private void AddUsersData(MultiIndexFieldEditingInfo editingInfo, IEnumerable<IUserSchema> users)
        {
            this.GuardEditingInfo(editingInfo);

            if (users != null)
            {
                // Rows are sorted by the same display name that fills the Name column, using the
                // current culture's string order. A user whose display name resolves to null sorts
                // first.
                foreach (IUserSchema user in users.OrderBy(this.GetUserDisplayName))
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();

                    if (editingInfo.ListOfValues.Tables[0].Columns.Count == 1)
                    {
                        // single column -> display only the Name
                        dataRow[ColumnName] = this.GetUserDisplayName(user);
                    }
                    else
                    {
                        // other fields -> show PNR and Name
                        dataRow[ColumnPnr] = user.EmployeeNumber;
                        // EmployeeNumber becomes the Pnr cell, which the partner PNR field later
                        // receives when an entry is chosen in a name field.
                        dataRow[ColumnName] = this.GetUserDisplayName(user);
                    }

                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
            }

            // ListSet is set even when users was null and no rows were added, so an empty list
            // still counts as built.
            editingInfo.ListSet = true;
        }
        /// <summary>
        /// Falls back from LongName to FullName to LoginName, skipping null or empty values. For
        /// example, an empty LongName with a set FullName returns FullName; if all three are empty,
        /// the result is null.
        /// </summary>
        private string GetUserDisplayName(IUserSchema user)
        {
            string toReturn = null;

            /* display name, in this order:
             * LongName (falls vorhanden)
             * FullName
             * LoginName
             */

            if (user == null)
            {
                // A null user throws here, which also stops the OrderBy in AddUsersData if the
                // sequence holds a null entry.
                throw new ArgumentNullException("user", "NO user given!");
            }

            if (!string.IsNullOrEmpty(user.LongName))
            {
                toReturn = user.LongName;
            }
            else if (!string.IsNullOrEmpty(user.FullName))
            {
                toReturn = user.FullName;
            }
            else if (!string.IsNullOrEmpty(user.LoginName))
            {
                toReturn = user.LoginName;
            }

            return toReturn;
        }
        private void SetDisplayNameForCurrentField(MultiIndexFieldEditingInfo editingInfo)
        {
            // PNR fields show the Pnr column, so their box displays the number, while all name
            // fields show Name. A physical name missing from this map also falls back to Name. The
            // map is rebuilt on every call.
            IDictionary<string, string> fieldAndDisplayMember = new Dictionary<string, string>
            {
                { "P1_BEZ", ColumnName },
                { "P2_BEZ", ColumnName },
                { "P3_BEZ", ColumnName },
                { "P4_BEZ", ColumnName },
                { "P5_BEZ", ColumnName },
                { "ERSTELLER_PNR", ColumnPnr },
                { "ERSTELLER_BEZ", ColumnName },
                { "ERLEDIGUNG_PNR", ColumnPnr },
                { "ERLEDIGUNG_BEZ", ColumnName },
                { "KENNTNIS_BEZ", ColumnName },          // only "Name"
                { "VERTRAGS_WV_BEZ", ColumnName },
            };

            this.GuardEditingInfo(editingInfo);

            if (fieldAndDisplayMember.ContainsKey(editingInfo.Field.PhysicalName))
            {
                editingInfo.DisplayMember = fieldAndDisplayMember[editingInfo.Field.PhysicalName];
            }
            else
            {
                editingInfo.DisplayMember = ColumnName;
            }
        }

        /// <summary>
        /// Resets all three value slots so the partner field keeps no part of an earlier selection,
        /// such as an old DataRow next to new text.
        /// </summary>
        private void ClearField(MultiIndexValueField field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            field.Value = null;
            field.ValueObject = null;
            field.DataObject = null;
        }

        /// <summary>
        /// Determines the group name and the physical names of the PNR and name fields for the current field.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="pnrFieldName">Name of the PNR field.</param>
        /// <param name="nameFieldName">Name of the name field.</param>
        /// <param name="currentField">The current field.</param>
        private void GetGroupAndDependentFieldNamesFromField(MultiIndexValueField currentField, out string groupName, out string pnrFieldName, out string nameFieldName)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }

            groupName = null;
            pnrFieldName = null;
            nameFieldName = null;

            // Comparisons are ordinal and case-sensitive, matching the strategy keys. ERLEDIGUNG
            // fields map to the group Erlediger and ERSTELLER fields to Ersteller; the current
            // field fills its own slot and the partner name fills the other.
            if (string.Equals(currentField.PhysicalName, "ERLEDIGUNG_PNR", StringComparison.Ordinal))
            {
                groupName = "Erlediger";
                pnrFieldName = currentField.PhysicalName;
                nameFieldName = "ERLEDIGUNG_BEZ";
            }
            else if (string.Equals(currentField.PhysicalName, "ERLEDIGUNG_BEZ", StringComparison.Ordinal))
            {
                groupName = "Erlediger";
                pnrFieldName = "ERLEDIGUNG_PNR";
                nameFieldName = currentField.PhysicalName;
            }
            else if (string.Equals(currentField.PhysicalName, "ERSTELLER_PNR", StringComparison.Ordinal))
            {
                groupName = "Ersteller";
                pnrFieldName = currentField.PhysicalName;
                nameFieldName = "ERSTELLER_BEZ";
            }
            else if (string.Equals(currentField.PhysicalName, "ERSTELLER_BEZ", StringComparison.Ordinal))
            {
                groupName = "Ersteller";
                pnrFieldName = "ERSTELLER_PNR";
                nameFieldName = currentField.PhysicalName;
            }
        }

        /// <summary>
        /// Returns a group that always lists the PNR field first and the BEZ field second,
        /// whichever one was edited, and copies the chosen row's other column into the partner
        /// field. For example, choosing a row in ERSTELLER_BEZ gives the group Ersteller with
        /// ERSTELLER_PNR, set to that row's Pnr, followed by ERSTELLER_BEZ.
        /// </summary>
        private MultiIndexValueFieldGroup CreateFieldGroupForErledigerErsteller(MultiIndexValueField field, string groupName, string pnrFieldName, string nameFieldName, IReadOnlyDictionary<string, MultiIndexValueField> valueList)
        {
            this.GuardCurrentField(field);

            // Both names are required, so this strategy works only for the four fields that
            // GetGroupAndDependentFieldNamesFromField resolves.
            if (string.IsNullOrEmpty(pnrFieldName))
            {
                throw new ArgumentNullException("pnrFieldName", "NO field-name for PNR");
            }

            if (string.IsNullOrEmpty(nameFieldName))
            {
                throw new ArgumentNullException("nameFieldName", "NO field-name for BEZ");
            }

            MultiIndexValueFieldGroup toReturn = new MultiIndexValueFieldGroup
            {
                GroupName = groupName,
                ValueFields = new List<MultiIndexValueField>(),
            };

            // ValueFields is read back as an ICollection so fields can be added to it. The check
            // throws if the stored collection does not expose that interface.
            ICollection<MultiIndexValueField> fields = toReturn.ValueFields as ICollection<MultiIndexValueField>;
            if (fields == null)
            {
                throw new ArgumentException("field-collection NOT modifiable!");
            }

            // PNR first, than BEZ
            if (string.Equals(field.PhysicalName, pnrFieldName, StringComparison.Ordinal))
            {
                // PNR / current
                // - current field first, add to collection
                fields.Add(field);

                // BEZ second, add to collection
                MultiIndexValueField secondField = this.GetDependentField(nameFieldName, valueList);

                // pass the data to the second field
                DataRow dataObject = field.DataObject as DataRow;
                // DataObject holds the DataRow of the chosen list entry. If there is no row, or
                // its Name cell is DBNull, the partner field is cleared rather than left showing
                // an earlier user.
                if (dataObject != null)
                {
                    if (dataObject[ColumnName] != DBNull.Value)
                    {
                        // Value and ValueObject both take the name text, and the partner shares
                        // the same DataRow. Reading ColumnName throws if the row's table lacks
                        // that column.
                        secondField.Value = dataObject[ColumnName] as string;
                        secondField.ValueObject = dataObject[ColumnName] as string;
                        secondField.DataObject = dataObject;
                    }
                    else
                    {
                        this.ClearField(secondField);
                    }
                }
                else
                {
                    this.ClearField(secondField);
                }

                fields.Add(secondField);
            }
            else
            {
                // BEZ / current
                // - other field first, add to collection
                MultiIndexValueField secondField = this.GetDependentField(pnrFieldName, valueList);

                // pass the data to the second field
                DataRow dataObject = field.DataObject as DataRow;
                // This mirrors the PNR branch: the partner PNR field takes the row's Pnr cell, or
                // is cleared when there is no row or the cell is DBNull.
                if (dataObject != null)
                {
                    if (dataObject[ColumnPnr] != DBNull.Value)
                    {
                        secondField.Value = dataObject[ColumnPnr] as string;
                        secondField.ValueObject = dataObject[ColumnPnr] as string;
                        secondField.DataObject = dataObject;
                    }
                    else
                    {
                        this.ClearField(secondField);
                    }
                }
                else
                {
                    this.ClearField(secondField);
                }

                // The PNR partner is added before the current BEZ field to keep the PNR-then-BEZ
                // order.
                fields.Add(secondField);

                // - BEZ as current field second, add to collection
                fields.Add(field);
            }

            return toReturn;
        }
        /// <summary>
        /// Builds a one-field group with no GroupName. The PNR and name arguments are ignored, so
        /// choosing an entry changes no other field.
        /// </summary>
        private MultiIndexValueFieldGroup CreateFieldGroupForKenntnisnehmer(MultiIndexValueField field, string groupName, string pnrField, string nameField, IReadOnlyDictionary<string, MultiIndexValueField> valueList)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            MultiIndexValueFieldGroup toReturn = new MultiIndexValueFieldGroup
            {
                ValueFields = new List<MultiIndexValueField>
                {
                    // list-of-values for Kenntnisnehmer has only BEZ -> would be NULL if initial editing-info is not set
                    // and PNR is not displayed anyway, so both information are not usable
                    field,
                },
            };

            return toReturn;
        }
        /// <summary>
        /// Used for P1_BEZ to P5_BEZ and VERTRAGS_WV_BEZ. It returns a group holding only the
        /// current field with no GroupName, and its other arguments are unused.
        /// </summary>
        private MultiIndexValueFieldGroup CreateFieldGroupForCurrentField(MultiIndexValueField field, string groupName, string pnrField, string nameField, IReadOnlyDictionary<string, MultiIndexValueField> valueList)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            MultiIndexValueFieldGroup toReturn = new MultiIndexValueFieldGroup
            {
                ValueFields = new List<MultiIndexValueField>
                {
                    field,
                }
            };

            return toReturn;
        }

        #endregion
    }
}
