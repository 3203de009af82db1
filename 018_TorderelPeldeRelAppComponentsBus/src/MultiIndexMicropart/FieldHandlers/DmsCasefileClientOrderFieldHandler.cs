/*
 * Feeds the client, order and case-file index fields of a multi-index dialog and fills in the
 * fields that depend on them. Each field's drop-down is a DataTable added to the editing info: it
 * lists every record when there are at most 100 and browsing is not forced, and it holds the
 * single record picked in a search dialog when browsing is forced. When a row is chosen,
 * GetValueFieldGroup builds one group from it. The group holds the dependent client, order and
 * case-file fields, filled from the selected row or read back from the data model, followed by
 * company, branch, subject group and cost centre fields. Master data, mappings and field lists are
 * loaded on first use and cached in the fields of this instance, so one handler reads each source
 * once.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers.DataRowExtension;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

#endregion

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    /// <summary>
    /// Handles input of the fields of Client and Order 
    /// => uses both to fill other dependent fields
    /// </summary>
    [Torderel.Framework.Collections.TypeCatalogEntry("MultiIndex.DmsCasefileClientOrderFieldHandler")]
    public sealed class DmsCasefileClientOrderFieldHandler : DmsBrowseBaseFieldHandler, IMultiIndexFieldHandler, IMultiIndexBrowsableFieldHandler
    {
        #region Constants and Variables

        /// <summary>
        /// Created on first use by DataAccessClient from the work item's
        /// IDmsDataModelAccessService, then reused for every client read in this handler.
        /// </summary>
        private IDmsDataModelAccess<IClient> _dataAccessClient;

        /// <summary>
        /// Created on first use by DataAccessOrder and reused for every order lookup, including the
        /// company lookups by order number.
        /// </summary>
        private IDmsDataModelAccess<IOrder> _dataAccessOrder;

        /// <summary>
        /// Created on first use by DataAccessCasefile and reused for every case-file lookup by Guid
        /// or by order and client.
        /// </summary>
        private IDmsDataModelAccess<ICaseFile> _dataAccessCasefile;

        /// <summary>
        /// Filled on first use by SysTorderel from the configuration service. Only its Scheme is
        /// read, when the scenario field list is built.
        /// </summary>
        private ISysTorderel _systTorderel;

        /// <summary>
        /// Cached result of Clients. Once set, later drop-down fills reuse this reference instead
        /// of calling Read again.
        /// </summary>
        private IEnumerable<IClient> _clients;

        /// <summary>
        /// Cached result of Orders, shared by the unfiltered order list and the in-memory filter by
        /// client identifier.
        /// </summary>
        private IEnumerable<IOrder> _orders;

        /// <summary>
        /// Cached result of Casefiles, shared by the unfiltered case-file list and the in-memory
        /// filter by client identifier.
        /// </summary>
        private IEnumerable<ICaseFile> _caseFiles;

        /// <summary>
        /// Backing store for FieldToGroupNameMapping, built on first access.
        /// </summary>
        private Dictionary<string, string> _fieldToGroupNameMapping;

        /// <summary>
        /// Backing store for PhysicalNameToColumnNameMapping, built on first access and read by
        /// nearly every method that turns a physical field name into a drop-down column.
        /// </summary>
        private Dictionary<string, string> _physicalNameToColumnNameMapping;

        /// <summary>
        /// Backing store for PhysicalNameToDisplayNameMapping, built on first access.
        /// </summary>
        private Dictionary<string, string> _physicalNameToDisplayNameMapping;

        /// <summary>
        /// Backing store for DependentFieldsAction. It maps a selected field's physical name to the
        /// method that rebuilds the result group for it.
        /// </summary>
        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
            _dependentFieldsAction;

        /// <summary>
        /// Backing store for ConfigurationService, resolved from the work item services on first
        /// use.
        /// </summary>
        private IConfigurationService _configurationService;

        /// <summary>
        /// Backing stores for the three fixed physical-name lists. The lists decide which table a
        /// field gets and which names count as client, order or case-file fields.
        /// </summary>
        private IEnumerable<string> _dependentFieldsForClient;
        private IEnumerable<string> _dependentFieldsForOrder;
        private IEnumerable<string> _dependentFieldsForCasefile;

        /// <summary>
        /// Scenario-dependent list built once by GetDependantFieldsByDmsScenario. The scheme is
        /// therefore evaluated only on the first access of DependentFields.
        /// </summary>
        private IEnumerable<string> _dependantFields;

        /// <summary>
        /// Backing store for InvisibleFields, the names that DisableInvisibleFields marks hidden.
        /// </summary>
        private IEnumerable<string> _invisibleFields;

        #endregion

        #region Public Interface

        /// <summary>
        /// Provides initial editing information for all given value fields based on actual data from the database.
        /// </summary>
        /// <param name="editingInfo"> The editing information. </param>
        /// <param name="valueFields"> The value fields to analyze for further editing information. </param>
        /// <exception cref="ArgumentNullException"> One of the parameters is <c>null</c>. </exception>
        /// <exception cref="DmsAppComponentsBusinessException">
        /// Error while getting editing information by browsing!
        /// </exception>
        public void GetInitialEditingInfoByBrowsing(MultiIndexFieldEditingInfo editingInfo,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Runs before anything reads editingInfo.Field, which the recorder scope below
            // dereferences for its PhysicalName.
            GuardEditingInfo(editingInfo);

            using (var recorder = DmsRecorder.RecordScope(Reasons.UiInteraction,
                OpCodes.MultiIndexDialog.FieldHandlersModule
                    .CasefileClientOrderFieldHandlerGetInitialEditingInfo, editingInfo.Field.PhysicalName))
            {
                // Forces browsing, so the search dialog is used whatever the record count. The
                // drop-down table then holds at most the one record picked there.
                InitializeByBrowsing(editingInfo, valueFields);

                // Set even when Initialize added no rows. That happens when the field belongs to
                // none of the three lists, or when a client key is present without MANDANT_ID.
                editingInfo.ListSet = true;
                // The indexer throws KeyNotFoundException for a physical name with no column. For
                // example, RA_SB fails here, while MANDANT_BEZ yields "Mandantenbezeichnung", so
                // the list shows client names.
                editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

                recorder.RecordInformation("lists from data-access!");
            }
        }

        /// <summary>
        /// Resets the editing information based on the Reset-Request (Reset-Button).
        /// </summary>
        /// <param name="editingInfo"> the editing information </param>
        /// <param name="valueFields"> all value-fields </param>
        /// <exception cref="ArgumentNullException"> One of the parameters is <c>null</c>. </exception>
        /// <exception cref="DmsAppComponentsBusinessException">
        /// Error while getting the initial editing informations for the field!
        /// </exception>
        public void ResetInitialEditingInfoForBrowsing(MultiIndexFieldEditingInfo editingInfo,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Same check as the other entry points, needed before the recorder scope reads
            // editingInfo.Field.
            GuardEditingInfo(editingInfo);

            using (var recorder =
                DmsRecorder.RecordScope(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule
                        .CasefileClientOrderFieldHandlerGetInitialEditingInfo,
                    editingInfo.Field.PhysicalName))
            {
                // Takes exactly the non-browsing path of GetInitialEditingInfo. Above 100 records
                // the table is therefore left with columns only, and a reset does not reopen the
                // search dialog.
                Initialize(editingInfo, valueFields, false);

                editingInfo.ListSet = true;
                editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

                recorder.RecordInformation("lists from data-access!");
            }
        }

        /// <summary>
        /// Provides initial editing information for all given value fields.
        /// </summary>
        /// <param name="editingInfo"> The editing information. </param>
        /// <param name="valueFields"> The value fields to analyze for further editing information. </param>
        /// <exception cref="ArgumentNullException"> One of the parameters is <c>null</c>. </exception>
        /// <exception cref="DmsAppComponentsBusinessException"> Error while initializing the editing info! </exception>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Needed before the recorder scope reads editingInfo.Field.PhysicalName.
            GuardEditingInfo(editingInfo);


            using (var recorder =
                DmsRecorder.RecordScope(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule
                        .CasefileClientOrderFieldHandlerGetInitialEditingInfo, editingInfo.Field.PhysicalName))
            {
                // Passes forceBrowsing false. A data set of at most 100 records is listed
                // completely, and a larger one leaves the table empty, so the browsing entry point
                // has to be used to pick a value.
                Initialize(editingInfo, valueFields, false);

                editingInfo.ListSet = true;
                editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

                recorder.RecordInformation("lists from data-access!");
            }
        }

        /// <summary>
        /// Generates a new value field group filled with dependent fields.
        /// </summary>
        /// <param name="currentField"> the current field. </param>
        /// <param name="valueFields"> All fields of the tab. </param>
        /// <returns> a new <see cref="MultiIndexValueFieldGroup" /> with the dependent fields </returns>
        /// <exception cref="ArgumentNullException"> One of the parameters is <c>null</c>. </exception>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Validates the current field before its PhysicalName is used for the recorder scope
            // and the group lookup.
            GuardCurrentField(currentField);

            MultiIndexValueFieldGroup resultGroup;

            using (var recorder =
                DmsRecorder.RecordScope(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderGetValueFieldGroup,
                    currentField.PhysicalName))
            {
                recorder.RecordInformation("Reading fieldgroup.");
                // The new group holds only the current field, whose DataObject row is the source
                // for the dependent values. Its name comes from FieldToGroupNameMapping.
                resultGroup = ResultValueFieldGroupFromCurrentField(currentField);

                if (resultGroup != null)
                {
                    recorder.RecordInformation("Fieldgroup received. Adding dependent fields.");
                    // The dependent action empties the group and refills it with dependent and
                    // company fields, so after this call the current field itself is no longer in
                    // the group unless re-added as a dependent field.
                    AddDependentFieldsToGroup(resultGroup, valueFields);

                    recorder.RecordInformation("Disabling system-only fields.");
                    // Must run before sorting, because the sort key starts with Hidden. Hiding
                    // after sorting would leave hidden fields mixed among the visible ones.
                    DisableInvisibleFields(resultGroup);

                    recorder.RecordInformation("Sorting fields in resultview.");
                    // Afterwards the visible fields come first, then the hidden ones, each block
                    // ordered by display name.
                    OrderFieldGroupValueFields(resultGroup);
                }
                else
                {
                    // The message names the field so the recorded error and the thrown exception
                    // identify which field produced no group.
                    string message = string.Format(CultureInfo.CurrentCulture,
                        "value-field-group is <null> for {0}", currentField.PhysicalName);

                    DmsRecorder.RecordError(Reasons.InvalidData,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderGetValueFieldGroup,
                        message);

                    throw new DmsAppComponentsBusinessException(message);
                }
            }

            return resultGroup;
        }

        #endregion Public Interface

        #region Private methods - general (initialization, helper methods ...)

        /// <summary>
        /// Chooses one of three drop-down tables by testing the field's physical name against the
        /// client, order and case-file lists in that order. It creates the table's columns and then
        /// fills rows through the matching Fill method. For order and case-file fields, the
        /// presence of any client key in valueFields switches to the by-client variants. A name
        /// found in none of the lists leaves ListOfValues unchanged.
        /// </summary>
        private void Initialize(MultiIndexFieldEditingInfo editingInfo,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields, bool forceBrowsing)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.UiInteraction,
                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderFieldHandlerInitialize,
                editingInfo.Field.PhysicalName))
            {
                // Every failure inside is converted or passed through by the catch below, so
                // callers see either a system exception or a DmsAppComponentsBusinessException.
                try
                {
                    recorder.RecordInformation("Entering Initialization.");

                    #region Client initialization

                    // Uses membership in the fixed client list, so MANDANT_ID, MANDANT_NR,
                    // MANDANT_BEZ and MANDANT_GRUPPE all get the same four-column client table.
                    if (DependentFieldsClient.Contains(editingInfo.Field.PhysicalName))
                    {
                        recorder.RecordInformation("Client selected - initializing client table");
                        // The table and its columns must exist before FillClientData, because that
                        // method indexes the table by name and writes rows into those columns.
                        InitializeClientTable(editingInfo);

                        recorder.RecordInformation("Initializing client data.");
                        FillClientData(editingInfo, forceBrowsing);
                    }

                    #endregion Client initialization

                    #region Order initialization

                    else if (DependentFieldsOrder.Contains(editingInfo.Field.PhysicalName))
                    {
                        recorder.RecordInformation("Order selected - initializing order table.");
                        // Creates the two-column order table before either order fill method
                        // writes rows into it.
                        InitializeOrderTable(editingInfo);

                        recorder.RecordInformation("Checking if a client is already selected.");
                        // True when valueFields contains any of the four client physical names as
                        // a key, for example MANDANT_NR alone.
                        if (valueFields.Keys.Any(x => DependentFieldsClient.Any(x.Equals)))
                        {
                            recorder.RecordInformation("Client already selected - filtering order-data by client id.");
                            MultiIndexValueField clientField;

                            // Only the MANDANT_ID entry carries the identifier. If the client
                            // check passed through another client key alone, neither fill method
                            // runs and the order table stays empty.
                            if (valueFields.TryGetValue("MANDANT_ID", out clientField))
                            {
                                recorder.RecordInformation($"Client-Id = '{clientField.Value}'");
                                // The identifier is the field's Value string. It is compared
                                // against IClient.Identifier both when reading the client and when
                                // filtering the cached orders.
                                FillOrderDataByClientId(editingInfo, clientField.Value, forceBrowsing);
                            }
                        }
                        else
                        {
                            recorder.RecordInformation("No Client pre-selected - reading full order table.");
                            // With no client key in valueFields, the list covers all cached
                            // orders, or the browsing dialog runs without a client filter.
                            FillOrderData(editingInfo, forceBrowsing);
                        }
                    }

                    #endregion Order initialization

                    #region Casefile initialization

                    else if (DependentFieldsCaseFile.Contains(editingInfo.Field.PhysicalName))
                    {
                        recorder.RecordInformation("Casefile selected - initializing casefile table.");
                        // Creates the four-column case-file table, including the Akten-Id column
                        // that later lookups read the Guid from.
                        InitializeCasefileTable(editingInfo);

                        recorder.RecordInformation("Checking if a client is already selected.");
                        // Same client-key test as for orders. Any client physical name present as
                        // a key selects the filtered path.
                        if (valueFields.Keys.Any(x => DependentFieldsClient.Any(x.Equals)))
                        {
                            recorder.RecordInformation(
                                "Client already selected - filtering casefile-data by client id.");
                            MultiIndexValueField clientField;

                            // As with orders, a client key other than MANDANT_ID leaves the
                            // case-file table with columns only.
                            if (valueFields.TryGetValue("MANDANT_ID", out clientField))
                            {
                                recorder.RecordInformation($"Client-Id = '{clientField.Value}'");
                                // Restricts the case-file list, or the browse filter, to records
                                // of the client whose identifier is this field's Value.
                                FillCaseFileDataByClientId(editingInfo, clientField.Value, forceBrowsing);
                            }
                        }
                        else
                        {
                            recorder.RecordInformation("No Client pre-selected - reading full casefile table.");
                            // Without a client in the dialog, every cached case file is listed
                            // when there are at most 100, or the unfiltered search dialog is used
                            // when browsing.
                            FillCaseFileData(editingInfo, forceBrowsing);
                        }
                    }

                    #endregion Casefile initialization
                }
                catch (Exception ex)
                {
                    // System exceptions are rethrown unchanged and unrecorded, before any logging
                    // or wrapping.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    // Every other exception is recorded once here with the initialize opcode,
                    // whether it is passed on or wrapped afterwards.
                    DmsRecorder.RecordError(Reasons.UiInteraction,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderFieldHandlerInitialize, ex);

                    // A business exception raised deeper down keeps its own message and type
                    // instead of being wrapped a second time.
                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    // Any other exception is wrapped so callers only need to handle
                    // DmsAppComponentsBusinessException, with the cause kept as the inner
                    // exception.
                    throw new DmsAppComponentsBusinessException(
                        "Error initializing tables for the field-handler!", ex);
                }
            }
        }

        /// <summary>
        /// Exists so the browsing entry point reads as its own step. It is Initialize with
        /// forceBrowsing set to true.
        /// </summary>
        private void InitializeByBrowsing(MultiIndexFieldEditingInfo editingInfo,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            Initialize(editingInfo, valueFields, true);
        }

        /// <summary>
        /// Adds a table named "Client" with number, name, id and group columns to the editing
        /// info's DataSet. DataSet.Tables.Add throws DuplicateNameException when a table of that
        /// name already exists, so a given ListOfValues can take this table only once. Columns
        /// added by name alone are string columns, so every value written into them is stored as
        /// text.
        /// </summary>
        private void InitializeClientTable(MultiIndexFieldEditingInfo editingInfo)
        {
            editingInfo.ListOfValues.Tables.Add(Constants.Client.TableInformation.TableName);

            editingInfo.ListOfValues
                .Tables[Constants.Client.TableInformation.TableName]
                .Columns.Add(Constants.Client.TableInformation.NumberColumn);

            editingInfo.ListOfValues
                .Tables[Constants.Client.TableInformation.TableName]
                .Columns.Add(Constants.Client.TableInformation.NameColumn);

            editingInfo.ListOfValues
                .Tables[Constants.Client.TableInformation.TableName]
                .Columns.Add(Constants.Client.TableInformation.IdColumn);

            editingInfo.ListOfValues
                .Tables[Constants.Client.TableInformation.TableName]
                .Columns.Add(Constants.Client.TableInformation.GroupColumn);
        }

        /// <summary>
        /// The order table has only number and name columns. The Auftragsnummer value of a selected
        /// row is what AddDependentClientFields and AddDependentCasefileFields later use to find
        /// the order again.
        /// </summary>
        private void InitializeOrderTable(MultiIndexFieldEditingInfo editingInfo)
        {
            editingInfo.ListOfValues.Tables.Add(Constants.Order.TableInformation.TableName);

            editingInfo.ListOfValues
                .Tables[Constants.Order.TableInformation.TableName]
                .Columns.Add(Constants.Order.TableInformation.NumberColumn);

            editingInfo.ListOfValues
                .Tables[Constants.Order.TableInformation.TableName]
                .Columns.Add(Constants.Order.TableInformation.NameColumn);
        }

        /// <summary>
        /// Besides the visible case-file columns, Akten-Id stores the case file's Guid.
        /// SetCasefileFieldValueByDataBase and the client and order lookups for a case file read it
        /// back from the selected row.
        /// </summary>
        private void InitializeCasefileTable(MultiIndexFieldEditingInfo editingInfo)
        {
            editingInfo.ListOfValues.Tables.Add(Constants.Casefile.TableInformation.TableName);

            editingInfo.ListOfValues
                .Tables[Constants.Casefile.TableInformation.TableName]
                .Columns.Add(Constants.Casefile.TableInformation.NumberColumn);

            editingInfo.ListOfValues
                .Tables[Constants.Casefile.TableInformation.TableName]
                .Columns.Add(Constants.Casefile.TableInformation.DescriptionColumn);

            editingInfo.ListOfValues
                .Tables[Constants.Casefile.TableInformation.TableName]
                .Columns.Add(Constants.Casefile.TableInformation.ReferenceNumberColumn);

            editingInfo.ListOfValues
                .Tables[Constants.Casefile.TableInformation.TableName]
                .Columns.Add(Constants.Casefile.TableInformation.GuidColumn);
        }

        #endregion Private methods - general (initialization, helper methods ...)

        #region Private methods - Fill FieldEditingInfo DataTable

        /// <summary>
        /// Fills the client table in one of three ways. With at most 100 clients and no forced
        /// browsing, all cached clients are added in sorted order. With forced browsing, one row
        /// comes from the search dialog. In any other case nothing is added. Worked cases: count 80
        /// with browsing off lists 80 clients; count 80 with browsing on still opens the dialog;
        /// count 250 with browsing off leaves the table empty.
        /// </summary>
        private void FillClientData(MultiIndexFieldEditingInfo editingInfo, bool forceBrowsing = false)
        {
            // The count comes from GetCountForDto, while the rows come from Clients, which reads
            // only records with SysIndexState below 65000.
            if (GetCountForDto<IClient>() <= 100 && !forceBrowsing)
            {
                // Reading the property triggers, at most once per handler, the data access read
                // that is then cached in _clients.
                var clients = Clients;

                // Sorted by name when the field is MANDANT_BEZ and by number otherwise, so the
                // drop-down order follows the column the user sees.
                foreach (var client in GetSortedClient(editingInfo, clients))
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].NewRow();

                    datarow[Constants.Client.TableInformation.NumberColumn] = client.Number;
                    datarow[Constants.Client.TableInformation.NameColumn] = client.Name;
                    datarow[Constants.Client.TableInformation.IdColumn] = client.Identifier;
                    datarow[Constants.Client.TableInformation.GroupColumn] = client.Group;

                    editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].Rows.Add(datarow);
                }
            }
            else if (forceBrowsing)
            {
                // The search dialog is asked for an IClient with 100 as its argument. The as-cast
                // gives null when nothing of that type comes back.
                var browsedDto = GetDtoByBrowsing(typeof(IClient), 100) as IClient;
                // The row is created before the null check and added only when a client was
                // returned, so a dialog that returns nothing adds no row, as in the order and
                // case-file variants.
                var datarow =
                    editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].NewRow();

                if (browsedDto != null)
                {
                    datarow[Constants.Client.TableInformation.NumberColumn] = browsedDto.Number;
                    datarow[Constants.Client.TableInformation.NameColumn] = browsedDto.Name;
                    datarow[Constants.Client.TableInformation.IdColumn] = browsedDto.Identifier;
                    datarow[Constants.Client.TableInformation.GroupColumn] = browsedDto.Group;

                    editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].Rows.Add(datarow);
                }
            }
        }

        /// <summary>
        /// Same three-way choice as FillClientData, applied to orders. Each row stores the order's
        /// YearNumber as the number and its Name as the description.
        /// </summary>
        private void FillOrderData(MultiIndexFieldEditingInfo editingInfo, bool forceBrowsing = false)
        {
            if (GetCountForDto<IOrder>() <= 100 && !forceBrowsing)
            {
                // Uses the cached order list, the same one FillOrderDataByClientId filters by
                // client identifier.
                var orders = Orders;

                // GetSortedOrder ignores the field, so number and name drop-downs both list orders
                // by YearNumber descending.
                foreach (var order in GetSortedOrder(editingInfo, orders))
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].NewRow();

                    datarow[Constants.Order.TableInformation.NumberColumn] = order.YearNumber;
                    datarow[Constants.Order.TableInformation.NameColumn] = order.Name;

                    editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].Rows.Add(datarow);
                }
            }
            else if (forceBrowsing)
            {
                // Opens the order search dialog without a client filter. Only a non-null IOrder
                // result adds a row, so the table may stay empty.
                var browsedDto = GetDtoByBrowsing(typeof(IOrder), 100) as IOrder;

                if (browsedDto != null)
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].NewRow();

                    datarow[Constants.Order.TableInformation.NumberColumn] = browsedDto.YearNumber;
                    datarow[Constants.Order.TableInformation.NameColumn] = browsedDto.Name;

                    editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].Rows.Add(datarow);
                }
            }
        }

        /// <summary>
        /// Same as FillOrderData, but restricted to one client. The count and the browse dialog
        /// receive the client read from data access, while the list filters the cached orders in
        /// memory by identifier.
        /// </summary>
        private void FillOrderDataByClientId(MultiIndexFieldEditingInfo editingInfo, string clientId,
            bool forceBrowsing = false)
        {
            // Reads the client whose Identifier equals the given string among records with
            // SysIndexState below 65000. The resulting IClient is only used as the filter for
            // counting and browsing.
            var client = DataAccessClient.ReadSingle(c=>c.Identifier == clientId && c.SysIndexState < 65000);

            // The per-client count decides the path. A client with 30 orders is listed completely
            // even when the whole order table is larger than 100.
            if (GetCountForDtoWithFilter<IOrder>(client) <= 100 && !forceBrowsing)
            {
                // Filters the cached orders in memory by comparing each order's client identifier
                // with the given string.
                var orders = Orders.Where(x => x.Client.Identifier == clientId);

                foreach (var order in GetSortedOrder(editingInfo, orders))
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].NewRow();

                    datarow[Constants.Order.TableInformation.NumberColumn] = order.YearNumber;
                    datarow[Constants.Order.TableInformation.NameColumn] = order.Name;

                    editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].Rows.Add(datarow);
                }
            }
            else if (forceBrowsing)
            {
                // Opens the search dialog limited to the client's orders and adds a row only when
                // an IOrder was picked.
                var browsedDto = GetDtoByBrowsingWithFilter(typeof(IOrder), client, 100) as IOrder;

                if (browsedDto != null)
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].NewRow();

                    datarow[Constants.Order.TableInformation.NumberColumn] = browsedDto.YearNumber;
                    datarow[Constants.Order.TableInformation.NameColumn] = browsedDto.Name;

                    editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].Rows.Add(datarow);
                }
            }
        }

        /// <summary>
        /// Fills the case-file table, choosing between full list, search dialog and nothing by the
        /// same rules as FillClientData. Number, description and reference come from
        /// CaseFileReference, and the Guid goes into Akten-Id so later steps can find the record
        /// again.
        /// </summary>
        private void FillCaseFileData(MultiIndexFieldEditingInfo editingInfo, bool forceBrowsing = false)
        {
            if (GetCountForDto<ICaseFile>() <= 100 && !forceBrowsing)
            {
                // Reads the cached case files, filled once with records whose SysIndexState is
                // below 65000.
                var casefiles = Casefiles;

                // Sorted by Rubrum when the field is RA_RUBRUM, otherwise by case-file number.
                foreach (var casefile in GetSortedCaseFile(editingInfo,casefiles))
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].NewRow();

                    datarow[Constants.Casefile.TableInformation.NumberColumn] = casefile.CaseFileReference.Number;
                    datarow[Constants.Casefile.TableInformation.DescriptionColumn] = casefile.CaseFileReference.Rubrum;
                    datarow[Constants.Casefile.TableInformation.ReferenceNumberColumn] =
                        casefile.CaseFileReference.Reference;
                    // Storing the Guid in the row lets a later selection be resolved to the full
                    // case file by SetCasefileFieldValueByDataBase.
                    datarow[Constants.Casefile.TableInformation.GuidColumn] = casefile.Guid;

                    editingInfo.ListOfValues
                        .Tables[Constants.Casefile.TableInformation.TableName]
                        .Rows.Add(datarow);
                }
            }
            else if (forceBrowsing)
            {
                // Opens the case-file search dialog without a client filter. A null or
                // non-ICaseFile result adds no row.
                var browsedDto = GetDtoByBrowsing(typeof(ICaseFile), 100) as ICaseFile;

                if (browsedDto != null)
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].NewRow();

                    // The same four columns are written for the browsed record as for the listed
                    // ones, so the selected row looks identical either way.
                    datarow[Constants.Casefile.TableInformation.NumberColumn] =
                        browsedDto.CaseFileReference.Number;
                    datarow[Constants.Casefile.TableInformation.DescriptionColumn] =
                        browsedDto.CaseFileReference.Rubrum;
                    datarow[Constants.Casefile.TableInformation.ReferenceNumberColumn] =
                        browsedDto.CaseFileReference.Reference;
                    datarow[Constants.Casefile.TableInformation.GuidColumn] = browsedDto.Guid;

                    editingInfo.ListOfValues
                        .Tables[Constants.Casefile.TableInformation.TableName]
                        .Rows.Add(datarow);
                }
            }
        }

        /// <summary>
        /// Case-file counterpart of FillOrderDataByClientId: the client read from data access
        /// filters the count and the search dialog, and the list filters cached case files by
        /// client identifier.
        /// </summary>
        private void FillCaseFileDataByClientId(MultiIndexFieldEditingInfo editingInfo, string value,
            bool forceBrowsing = false)
        {
            // Only records with SysIndexState below 65000 can match, and the resulting IClient is
            // passed on as the count and browse filter.
            var client = DataAccessClient.ReadSingle(c=>c.Identifier == value && c.SysIndexState < 65000);

            // With forced browsing the list branch is skipped even if the client has few case
            // files.
            if (GetCountForDtoWithFilter<ICaseFile>(client) <= 100 && !forceBrowsing)
            {
                // In-memory filter over the cached case files by the identifier of each case
                // file's client.
                var casefiles = Casefiles.Where(x => x.Client.Identifier == value);

                foreach (var casefile in GetSortedCaseFile(editingInfo, casefiles))
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].NewRow();

                    datarow[Constants.Casefile.TableInformation.NumberColumn] = casefile.CaseFileReference.Number;
                    datarow[Constants.Casefile.TableInformation.DescriptionColumn] = casefile.CaseFileReference.Rubrum;
                    datarow[Constants.Casefile.TableInformation.ReferenceNumberColumn] =
                        casefile.CaseFileReference.Reference;
                    datarow[Constants.Casefile.TableInformation.GuidColumn] = casefile.Guid;

                    editingInfo.ListOfValues
                        .Tables[Constants.Casefile.TableInformation.TableName]
                        .Rows.Add(datarow);
                }
            }
            else if (forceBrowsing)
            {
                // Opens the search dialog restricted to the given client's case files and adds a
                // row only for a non-null result.
                var browsedDto = GetDtoByBrowsingWithFilter(typeof(ICaseFile), client, 100) as ICaseFile;

                if (browsedDto != null)
                {
                    var datarow =
                        editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].NewRow();

                    datarow[Constants.Casefile.TableInformation.NumberColumn] =
                        browsedDto.CaseFileReference.Number;
                    datarow[Constants.Casefile.TableInformation.DescriptionColumn] =
                        browsedDto.CaseFileReference.Rubrum;
                    datarow[Constants.Casefile.TableInformation.ReferenceNumberColumn] =
                        browsedDto.CaseFileReference.Reference;
                    datarow[Constants.Casefile.TableInformation.GuidColumn] = browsedDto.Guid;

                    editingInfo.ListOfValues
                        .Tables[Constants.Casefile.TableInformation.TableName]
                        .Rows.Add(datarow);
                }
            }
        }

        #endregion Private methods - Fill FieldEditingInfo DataTable

        #region Properties

        /// <summary>
        /// Scenario list of every dependent physical name. It is built once from the system scheme
        /// and configuration and then reused for all groups of this handler.
        /// </summary>
        private IEnumerable<string> DependentFields
        {
            get
            {
                if (_dependantFields == null)
                {
                    _dependantFields = GetDependantFieldsByDmsScenario();
                }

                return _dependantFields;
            }
        }

        /// <summary>
        /// The four client names. They choose the client table in Initialize, detect a client
        /// already present in valueFields and form the first block of DependentFields.
        /// </summary>
        private IEnumerable<string> DependentFieldsClient =>
            _dependentFieldsForClient ?? (_dependentFieldsForClient = new List<string>
            {
                Constants.Client.BackendInformation.Id,
                Constants.Client.BackendInformation.Name,
                Constants.Client.BackendInformation.Number,
                Constants.Client.BackendInformation.Group
            });

        /// <summary>
        /// The two order names. They choose the order table in Initialize and are the fields
        /// AddDependentFieldsForOrder walks through.
        /// </summary>
        private IEnumerable<string> DependentFieldsOrder =>
            _dependentFieldsForOrder ?? (_dependentFieldsForOrder = new List<string>
            {
                Constants.Order.BackendInformation.Name,
                Constants.Order.BackendInformation.Number
            });

        /// <summary>
        /// The ten case-file names. Only number, description, reference and Guid have drop-down
        /// columns. The others are filled from the case file read back from data access.
        /// </summary>
        private IEnumerable<string> DependentFieldsCaseFile =>
            _dependentFieldsForCasefile ?? (_dependentFieldsForCasefile = new List<string>
            {
                Constants.Casefile.BackendInformation.Number,
                Constants.Casefile.BackendInformation.Description,
                Constants.Casefile.BackendInformation.Guid,
                Constants.Casefile.BackendInformation.ReferenceNumber,
                Constants.Casefile.BackendInformation.MainClerk,
                Constants.Casefile.BackendInformation.MainClerkNumber,
                Constants.Casefile.BackendInformation.Partner,
                Constants.Casefile.BackendInformation.RegisterNumber,
                Constants.Casefile.BackendInformation.UnitName,
                Constants.Casefile.BackendInformation.ProjectNumber,
            });

        /// <summary>
        /// Names hidden in the result group: the client id and group, the case-file fields without
        /// drop-down columns, the case-file Guid and all twelve company fields. Client number and
        /// name, order number and name, and case-file number, description and reference stay
        /// visible.
        /// </summary>
        private IEnumerable<string> InvisibleFields =>
            _invisibleFields ?? (_invisibleFields = new List<string>
            {
                Constants.Client.BackendInformation.Id,
                Constants.Client.BackendInformation.Group,
                Constants.Casefile.BackendInformation.MainClerk,
                Constants.Casefile.BackendInformation.MainClerkNumber,
                Constants.Casefile.BackendInformation.Partner,
                Constants.Casefile.BackendInformation.Guid,
                Constants.Casefile.BackendInformation.UnitName,
                Constants.Casefile.BackendInformation.RegisterNumber,
                Constants.Casefile.BackendInformation.ProjectNumber,
                Constants.Company.CompanyId,
                Constants.Company.CompanyName,
                Constants.Company.CompanyNumber,
                Constants.Company.BranchId,
                Constants.Company.BranchName,
                Constants.Company.BranchNumber,
                Constants.Company.SubjectGroupId,
                Constants.Company.SubjectGroupName,
                Constants.Company.SubjectGroupNumber,
                Constants.Company.CostCentreId,
                Constants.Company.CostCentreName,
                Constants.Company.CostCentreNumber
            });

        /// <summary>
        /// Resolved from the work item services on first access and then kept in _dataAccessClient.
        /// </summary>
        private IDmsDataModelAccess<IClient> DataAccessClient
        {
            get
            {
                if (_dataAccessClient == null)
                {
                    var service = WorkItem.Services.Get<IDmsDataModelAccessService>();
                    _dataAccessClient = service.AsDataModelAccess<IClient>();
                }

                return _dataAccessClient;
            }
        }

        /// <summary>
        /// Resolved on first access and then kept in _dataAccessOrder.
        /// </summary>
        private IDmsDataModelAccess<IOrder> DataAccessOrder
        {
            get
            {
                if (_dataAccessOrder == null)
                {
                    var service = WorkItem.Services.Get<IDmsDataModelAccessService>();
                    _dataAccessOrder = service.AsDataModelAccess<IOrder>();
                }

                return _dataAccessOrder;
            }
        }

        /// <summary>
        /// Resolved on first access and then kept in _dataAccessCasefile.
        /// </summary>
        private IDmsDataModelAccess<ICaseFile> DataAccessCasefile
        {
            get
            {
                if (_dataAccessCasefile == null)
                {
                    var service = WorkItem.Services.Get<IDmsDataModelAccessService>();
                    _dataAccessCasefile = service.AsDataModelAccess<ICaseFile>();
                }

                return _dataAccessCasefile;
            }
        }

        /// <summary>
        /// Read through ConfigurationService once and then cached. Its Scheme decides which fields
        /// are dependent.
        /// </summary>
        private ISysTorderel SysTorderel => _systTorderel ?? (_systTorderel = ConfigurationService.GetSysTorderel());

        /// <summary>
        /// Only clients with SysIndexState below 65000 are read. The reference is kept, so later
        /// fills in this handler work from the same result.
        /// </summary>
        private IEnumerable<IClient> Clients => _clients ??
                                                (_clients = DataAccessClient.Read(c=>c.SysIndexState < 65000));

        /// <summary>
        /// Same filter and caching as Clients, applied to orders.
        /// </summary>
        private IEnumerable<IOrder> Orders => _orders ??
                                              (_orders = DataAccessOrder.Read(o=>o.SysIndexState < 65000));

        /// <summary>
        /// Same filter and caching as Clients, applied to case files.
        /// </summary>
        private IEnumerable<ICaseFile> Casefiles => _caseFiles ??
                                                    (_caseFiles =
                                                        DataAccessCasefile.Read(cf=>cf.SysIndexState < 65000));

        /// <summary>
        /// Resolved on first use and then reused, including for SysTorderel.
        /// </summary>
        private IConfigurationService ConfigurationService => _configurationService ??
                                                              (_configurationService =
                                                                  WorkItem.Services
                                                                      .Get<IConfigurationService>());

        /// <summary>
        /// All nine listed fields share one group name. Any other physical name, for example
        /// MANDANT_GRUPPE or RA_AKTEN_GUID, gets "&lt;keine Angabe&gt;" from
        /// SetGroupNameFromCurrentField.
        /// </summary>
        private IReadOnlyDictionary<string, string> FieldToGroupNameMapping =>
            _fieldToGroupNameMapping ?? (_fieldToGroupNameMapping = new Dictionary<string, string>
            {
                { Constants.Client.BackendInformation.Id, "Abhängige Indexinformationen"},
                { Constants.Client.BackendInformation.Number, "Abhängige Indexinformationen"},
                { Constants.Client.BackendInformation.Name, "Abhängige Indexinformationen"},
                { Constants.Order.BackendInformation.Number, "Abhängige Indexinformationen"},
                { Constants.Order.BackendInformation.Name, "Abhängige Indexinformationen"},
                { Constants.Casefile.BackendInformation.Number, "Abhängige Indexinformationen"},
                { Constants.Casefile.BackendInformation.Description, "Abhängige Indexinformationen"},
                { Constants.Casefile.BackendInformation.ReferenceNumber, "Abhängige Indexinformationen"},
                { Constants.Casefile.BackendInformation.RegisterNumber, "Abhängige Indexinformationen"}
            });

        /// <summary>
        /// Maps a physical name to its drop-down column. It serves four purposes: the DisplayMember
        /// of the list, the column a value is read from in the selected DataRow, the display name
        /// of created fields, and the test for whether a case-file field is filled from the
        /// database.
        /// </summary>
        private IReadOnlyDictionary<string, string> PhysicalNameToColumnNameMapping =>
            _physicalNameToColumnNameMapping ?? (_physicalNameToColumnNameMapping = new Dictionary<string, string>
            {
                { Constants.Client.BackendInformation.Id, Constants.Client.TableInformation.IdColumn},
                { Constants.Client.BackendInformation.Number, Constants.Client.TableInformation.NumberColumn},
                { Constants.Client.BackendInformation.Name, Constants.Client.TableInformation.NameColumn},
                { Constants.Client.BackendInformation.Group, Constants.Client.TableInformation.GroupColumn},
                { Constants.Order.BackendInformation.Number, Constants.Order.TableInformation.NumberColumn},
                { Constants.Order.BackendInformation.Name, Constants.Order.TableInformation.NameColumn},
                { Constants.Casefile.BackendInformation.Guid,Constants.Casefile.TableInformation.GuidColumn},
                { Constants.Casefile.BackendInformation.Number, Constants.Casefile.TableInformation.NumberColumn},
                { Constants.Casefile.BackendInformation.ReferenceNumber, Constants.Casefile.TableInformation.ReferenceNumberColumn},
                { Constants.Casefile.BackendInformation.Description, Constants.Casefile.TableInformation.DescriptionColumn}
            });

        /// <summary>
        /// Display names for fields with no drop-down column. The Guid entry reuses the column name
        /// "Akten-Id". A name missing here falls back to the physical name in CreateNewValueField.
        /// </summary>
        private IReadOnlyDictionary<string, string> PhysicalNameToDisplayNameMapping =>
          _physicalNameToDisplayNameMapping ?? (_physicalNameToDisplayNameMapping = new Dictionary<string, string>
          {
              { Constants.Casefile.BackendInformation.MainClerk, Constants.Casefile.DisplayNames.MainClerk},
              { Constants.Casefile.BackendInformation.MainClerkNumber, Constants.Casefile.DisplayNames.MainClerkNumber},
              { Constants.Casefile.BackendInformation.Partner, Constants.Casefile.DisplayNames.Partner},
              { Constants.Casefile.BackendInformation.UnitName, Constants.Casefile.DisplayNames.UnitName},
              { Constants.Casefile.BackendInformation.RegisterNumber, Constants.Casefile.DisplayNames.RegisterNumber},
              { Constants.Casefile.BackendInformation.ProjectNumber, Constants.Casefile.DisplayNames.ProjectNumber },
              { Constants.Casefile.BackendInformation.Guid, Constants.Casefile.TableInformation.GuidColumn}
          });

        /// <summary>
        /// Creates the starting group for GetValueFieldGroup. It holds just the current field, and
        /// the group name is looked up from the field's physical name.
        /// </summary>
        private MultiIndexValueFieldGroup ResultValueFieldGroupFromCurrentField(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);

            using (DmsRecorder.RecordScope(Reasons.UiInteraction,
                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderFieldHandlerMakeResultValueFieldGroupFromCurrentField,
                currentField.PhysicalName))
            {
                // The list is a List, so the later casts to ICollection succeed and the dependent
                // actions can clear and refill it.
                return new MultiIndexValueFieldGroup
                {
                    GroupName = SetGroupNameFromCurrentField(currentField),
                    ValueFields = new List<MultiIndexValueField> {currentField}
                };
            }
        }

        /// <summary>
        /// Returns the mapped group name, or "&lt;keine Angabe&gt;" when the physical name has no
        /// entry.
        /// </summary>
        private string SetGroupNameFromCurrentField(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);

            string result;

            if (FieldToGroupNameMapping.ContainsKey(currentField.PhysicalName))
            {
                result = FieldToGroupNameMapping[currentField.PhysicalName];
            }
            else
            {
                result = "<keine Angabe>";
            }

            return result;
        }

        /// <summary>
        /// Takes the group's first field as the selected one and runs the action registered for its
        /// physical name. That action replaces the group's contents with the dependent fields.
        /// Without a registered action the group keeps only the selected field and the call is just
        /// recorded.
        /// </summary>
        private void AddDependentFieldsToGroup(MultiIndexValueFieldGroup resultGroup,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            if (resultGroup == null)
            {
                throw new ArgumentNullException(nameof(resultGroup), "NO result-group given!");
            }

            using (var recorder = DmsRecorder.RecordScope(Reasons.UiInteraction,
                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileCientOrderAddDependentFieldsToGroup))
            {
                // First throws InvalidOperationException on an empty list. The group built by
                // ResultValueFieldGroupFromCurrentField always holds exactly one field.
                var currentField = resultGroup.ValueFields.First();

                if (currentField == null)
                {
                    DmsRecorder.RecordError(Reasons.InvalidData,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileCientOrderAddDependentFieldsToGroup,
                        "current field is <null>!");

                    throw new DmsAppComponentsBusinessException("current field is <null>!");
                }

                // Only number, name and reference fields have actions. Selecting MANDANT_ID,
                // MANDANT_GRUPPE or RA_AKTEN_GUID leaves the group with just that field.
                if (DependentFieldsAction.ContainsKey(currentField.PhysicalName))
                {
                    DependentFieldsAction[currentField.PhysicalName].Invoke(currentField, resultGroup, valueFields);
                }
                else
                {
                    recorder.RecordInformation("dependent-action NOT found for {0}", currentField.PhysicalName);
                }
            }
        }

        /// <summary>
        /// Only sets Hidden to true for names in InvisibleFields. A field that is already hidden
        /// stays hidden, and no field is made visible here.
        /// </summary>
        private void DisableInvisibleFields(MultiIndexValueFieldGroup fieldGroup)
        {
            foreach (var field in fieldGroup.ValueFields)
            {
                if (InvisibleFields.Contains(field.PhysicalName))
                {
                    field.Hidden = true;
                }
            }

        }

        /// <summary>
        /// Client number and name both rebuild the group with AddDependentFieldsForClient. Order
        /// number and name use the order method, and case-file number, description and reference
        /// use the case-file method. The delegates are bound to this instance, so they share its
        /// caches.
        /// </summary>
        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
            DependentFieldsAction =>
            _dependentFieldsAction ??
            (_dependentFieldsAction = new Dictionary<string, Action<MultiIndexValueField,
                MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
            {
                {
                    Constants.Client.BackendInformation.Number,
                    AddDependentFieldsForClient
                },
                {
                    Constants.Client.BackendInformation.Name,
                    AddDependentFieldsForClient
                },
                {
                    Constants.Order.BackendInformation.Number,
                    AddDependentFieldsForOrder
                },
                {
                    Constants.Order.BackendInformation.Name,
                    AddDependentFieldsForOrder
                },
                {
                    Constants.Casefile.BackendInformation.Number,
                    AddDependentFieldsForCasefile
                },
                {
                    Constants.Casefile.BackendInformation.Description,
                    AddDependentFieldsForCasefile
                },
                {
                    Constants.Casefile.BackendInformation.ReferenceNumber,
                    AddDependentFieldsForCasefile
                }
            });

        /// <summary>
        /// Reorders the group in place so that visible fields come before hidden ones, each block
        /// sorted by display name.
        /// </summary>
        private void OrderFieldGroupValueFields(MultiIndexValueFieldGroup resultGroup)
        {
            if (resultGroup == null)
            {
                throw new ArgumentNullException(nameof(resultGroup), "NO result-group given!");
            }

            // The group's ValueFields must be a modifiable collection, because it is cleared and
            // refilled rather than replaced.
            var modifiableCollection = resultGroup.ValueFields as ICollection<MultiIndexValueField>;

            if (modifiableCollection == null)
            {
                throw new ArgumentException("value-fields-collection NOT modifiable");
            }

            // False sorts before true, so visible fields lead. ToList takes a snapshot first,
            // because the deferred OrderBy query would otherwise read the collection after Clear
            // and produce nothing.
            var fieldsToOrder = modifiableCollection.OrderBy(field => field.Hidden)
                .ThenBy(field => field.DisplayName).ToList();

            modifiableCollection.Clear();

            foreach (var field in fieldsToOrder)
            {
                modifiableCollection.Add(field);
            }
        }

        #region insert dependent client fields

        /// <summary>
        /// Rebuilds the group for a selected client row. Every name of the scenario list is filled
        /// from the selected row or created empty, and the company fields are appended.
        /// </summary>
        private void AddDependentFieldsForClient(MultiIndexValueField currentField,
            MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            if (resultGroup == null)
            {
                throw new ArgumentNullException(nameof(resultGroup), "NO result-group given!");
            }

            // The group's field list is refilled in place, so it must implement ICollection.
            var modifiableCollection = resultGroup.ValueFields as ICollection<MultiIndexValueField>;

            if (modifiableCollection == null)
            {
                throw new ArgumentException("value-fields-collection NOT modifiable");
            }

            using (var recorder = DmsRecorder.RecordScope(Reasons.UiInteraction,
                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForClient,
                currentField.PhysicalName))
            {
                recorder.RecordInformation("Clearing valuefields of the resultgroup.");
                // The selected field leaves the collection here. Its row is still reachable
                // through currentField.DataObject for reading dependent values.
                modifiableCollection.Clear();

                try
                {
                    // Walks the whole scenario list, not only the client names. In the case-file
                    // schemes a client selection therefore also yields the ten case-file and two
                    // order fields, mostly empty because the client row has no such columns.
                    foreach (var fieldName in DependentFields)
                    {
                        recorder.RecordInformation(
                            $"Looking for depentent field for '{fieldName}'");

                        // Returns an existing field with its value replaced, a new field read from
                        // the selected row, or null when neither applies.
                        var dependentField = FillDependentField(fieldName, currentField, valueFields);

                        if (dependentField != null)
                        {
                            recorder.RecordInformation("Dependent field found - adding to collection.");
                            modifiableCollection.Add(dependentField);
                        }
                        else
                        {
                            recorder.RecordInformation("No dependent field found - creating an empty one.");

                            string displayName;
                            // TryGetValue leaves displayName null when the name has no entry.
                            // CreateEmptyIndexValueField then uses the column name if mapped,
                            // otherwise this value, otherwise the physical name.
                            PhysicalNameToDisplayNameMapping.TryGetValue(fieldName, out displayName);

                            var valueField = CreateEmptyIndexValueField(fieldName, displayName);

                            recorder.RecordInformation("Adding empty field to collection");
                            modifiableCollection.Add(valueField);
                        }
                    }

                    recorder.RecordInformation("Adding dependent company fields.");
                    // Must run after the loop, because it looks up the AUFTRAG_AJ_NR and
                    // MANDANT_ID values that were just added to the collection.
                    AddDependentCompanyFields(modifiableCollection);
                }
                catch (Exception ex)
                {
                    // Same handling as Initialize: system exceptions pass unrecorded, business
                    // exceptions are recorded and rethrown, and anything else is recorded and
                    // wrapped.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.UiInteraction,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForClient,
                        ex);

                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("Error adding dependent fields for the Client", ex);
                }
            }
        }

        #endregion

        #region insert dependent order fields

        /// <summary>
        /// Rebuilds the group for a selected order row. The two order fields come from the row.
        /// Client fields are added from the order's client, case-file fields from the matching case
        /// file when the scenario has them, and company fields last.
        /// </summary>
        private void AddDependentFieldsForOrder(MultiIndexValueField currentField,
            MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            if (resultGroup == null)
            {
                throw new ArgumentNullException(nameof(resultGroup), "NO result-group given!");
            }

            var modifiableCollection = resultGroup.ValueFields as ICollection<MultiIndexValueField>;

            if (modifiableCollection == null)
            {
                throw new ArgumentException("value-fields-collection NOT modifiable");
            }

            using (var recorder = DmsRecorder.RecordScope(Reasons.UiInteraction,
                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForOrder,
                currentField.PhysicalName))
            {
                recorder.RecordInformation("Clearing valuefields of the resultgroup.");
                modifiableCollection.Clear();

                try
                {
                    // Only the two order names, both of which have columns in the order table, so
                    // their values come from the selected row.
                    foreach (var fieldName in DependentFieldsOrder)
                    {
                        recorder.RecordInformation(
                            $"Looking for depentent field for '{fieldName}'");

                        var dependentField = FillDependentField(fieldName, currentField, valueFields);

                        if (dependentField != null)
                        {
                            recorder.RecordInformation("Dependent field found - adding to collection.");
                            modifiableCollection.Add(dependentField);
                        }
                        else
                        {
                            recorder.RecordInformation("No dependent field found - creating an empty one.");
                            // No display name is passed. Both order names are in the column map,
                            // which supplies "Auftragsnummer" or "Auftragsbezeichnung".
                            var valueField = CreateEmptyIndexValueField(fieldName);

                            recorder.RecordInformation("Adding empty field to collection");
                            modifiableCollection.Add(valueField);
                        }
                    }

                    // The scenario list always begins with the four client names, so this
                    // condition always holds and the client fields are always appended.
                    if (DependentFields.Any(x => DependentFieldsClient.Any(x.Equals)))
                    {
                        recorder.RecordInformation("Adding dependent client fields.");
                        AddDependentClientFields(currentField, modifiableCollection);
                    }

                    // True only in the schemes that add the case-file names, so other scenarios
                    // get no case-file block.
                    if (DependentFields.Any(x => DependentFieldsCaseFile.Any(x.Equals)))
                    {
                        recorder.RecordInformation("Adding dependent casefile fields.");
                        AddDependentCasefileFields(currentField, modifiableCollection);
                    }

                    recorder.RecordInformation("Adding dependent company fields.");
                    // AUFTRAG_AJ_NR now carries the selected order number, so the company fields
                    // are taken from the order, or from its client as a fallback.
                    AddDependentCompanyFields(modifiableCollection);
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.UiInteraction,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForOrder,
                        ex);

                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("Error adding dependent fields for the Order", ex);
                }
            }
        }

        #endregion

        #region insert dependent casefile fields

        /// <summary>
        /// Rebuilds the group for a selected case-file row. Fields with drop-down columns keep the
        /// row's values, the rest are read from the case file found by its Guid. Client fields,
        /// order fields and company fields follow.
        /// </summary>
        private void AddDependentFieldsForCasefile(MultiIndexValueField currentField,
            MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            if (resultGroup == null)
            {
                throw new ArgumentNullException(nameof(resultGroup), "NO result-group given!");
            }

            var modifiableCollection = resultGroup.ValueFields as ICollection<MultiIndexValueField>;

            if (modifiableCollection == null)
            {
                throw new ArgumentException("value-fields-collection NOT modifiable");
            }

            using (var recorder =
                DmsRecorder.RecordScope(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForCasefile,
                    currentField.PhysicalName))
            {
                recorder.RecordInformation("Clearing valuefields of the resultgroup.");
                modifiableCollection.Clear();

                try
                {
                    recorder.RecordInformation("Iterating over the DependentFieldsCaseFile-Collection");

                    // All ten case-file names are processed whatever the scenario, because a
                    // missing field is created empty and then filled from the database.
                    foreach (var fieldName in DependentFieldsCaseFile)
                    {
                        recorder.RecordInformation(
                            $"Looking for depentent field for '{fieldName}'");

                        var dependentField = FillDependentField(fieldName, currentField, valueFields);

                        if (dependentField != null)
                        {
                            recorder.RecordInformation($"Searching for column of the field '{fieldName}'");
                            string caseFileColumnName;
                            // Leaves caseFileColumnName null for names without a drop-down column,
                            // such as RA_SB, RA_PARTNER or RA_REFERAT.
                            PhysicalNameToColumnNameMapping.TryGetValue(fieldName, out caseFileColumnName);

                            // Mapped fields keep the value taken from the selected row. Unmapped
                            // ones get theirs from the case file read by Guid.
                            if (string.IsNullOrEmpty(caseFileColumnName))
                            {
                                recorder.RecordInformation(
                                    "No column in the dropdown-table - filling through data-acces.");
                                dependentField = SetCasefileFieldValueByDataBase(currentField, dependentField);
                            }

                            recorder.RecordInformation("Adding field to collection.");
                            modifiableCollection.Add(dependentField);
                        }
                        else
                        {
                            recorder.RecordInformation("No field found - creating an empty one.");
                            // No display name is passed, so unmapped names start with their
                            // physical name until the database step sets a display name.
                            var valueField = CreateEmptyIndexValueField(fieldName);

                            recorder.RecordInformation("Trying to fill value by Database");
                            // Sets the value and display name for the five names the database step
                            // knows. Other names, such as RA_PROJEKT_NR, stay empty under their
                            // physical name.
                            valueField = SetCasefileFieldValueByDataBase(currentField, valueField);

                            recorder.RecordInformation("Adding field to collection.");
                            modifiableCollection.Add(valueField);
                        }
                    }

                    // Holds in every scenario, because the scenario list always contains the
                    // client names, so client fields are always added from the case file's client.
                    if (DependentFields.Any(x => DependentFieldsClient.Any(x.Equals)))
                    {
                        recorder.RecordInformation("Adding dependent client fields.");
                        AddDependentClientFieldsForCasefile(currentField, modifiableCollection);
                    }

                    // The test is on the case-file names, so the order block is added in exactly
                    // the schemes whose list includes case-file fields.
                    if (DependentFields.Any(x => DependentFieldsCaseFile.Any(x.Equals)))
                    {
                        recorder.RecordInformation("Adding dependent order fields.");
                        AddDependentOrderFieldsForCasefile(currentField, modifiableCollection);
                    }

                    recorder.RecordInformation("Adding dependent company fields.");
                    // Runs last, because it needs the AUFTRAG_AJ_NR and MANDANT_ID values added by
                    // the two blocks above.
                    AddDependentCompanyFields(modifiableCollection);
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    // Records a warning with fixed text instead of the exception. The exception is
                    // then rethrown or wrapped by the same rules as the other actions.
                    DmsRecorder.RecordWarning(Reasons.UiInteraction,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForCasefile,
                        "NO field!");

                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("Error adding dependent fields for the Casefile", ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates a field with an empty value. The display name is the drop-down column when the
        /// physical name is mapped, otherwise the passed name, otherwise the physical name. For
        /// example, MANDANT_NR always shows "Mandantennummer", while KZL_UNT_ID shows the passed
        /// "Unternehmen-Id".
        /// </summary>
        private MultiIndexValueField CreateEmptyIndexValueField(string fieldName, string setColumnName = null)
        {
            string displayName;

            if (!PhysicalNameToColumnNameMapping.TryGetValue(fieldName, out displayName))
            {
                displayName = setColumnName ?? fieldName;
            }

            return new MultiIndexValueField
            {
                PhysicalName = fieldName,
                DisplayName = displayName,
                Value = string.Empty
            };
        }

        /// <summary>
        /// Prefers the existing field returned by GetDependentField from valueFields and refreshes
        /// its value. Otherwise it builds a new field from the selected row for names in the
        /// scenario list, and returns null for everything else so the caller creates an empty
        /// field.
        /// </summary>
        private MultiIndexValueField FillDependentField(string fieldName, MultiIndexValueField currentField,
            IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // When found, the existing instance is reused, so its display name and other settings
            // carry over into the result group.
            var dependentValueField = GetDependentField(fieldName, valueFields);

            if (dependentValueField != null)
            {
                return GetMultiIndexValueField(fieldName, currentField, dependentValueField);
            }

            // Names outside the scenario list, such as case-file names in a scheme without case
            // files, return null here.
            if (DependentFields.Contains(fieldName))
            {
                return CreateNewValueField(fieldName, currentField);
            }

            return null;
        }

        /// <summary>
        /// Builds a field from the selected row. The value is read only when the name maps to a
        /// column that exists in the row's table. Without a DataObject or table, it returns null
        /// and the caller falls back to an empty field.
        /// </summary>
        private MultiIndexValueField CreateNewValueField(string fieldName, MultiIndexValueField currentField)
        {
            string columnName;

            var hasConversion = PhysicalNameToColumnNameMapping.TryGetValue(fieldName, out columnName);
            var currentValue = string.Empty;

            // The selected row and its table are required because column existence is checked on
            // the table.
            if (currentField != null && currentField.DataObject != null && currentField.DataObject.Table != null)
            {
                string displayName;
                PhysicalNameToDisplayNameMapping.TryGetValue(fieldName, out displayName);
                // Example: RA_SB resolves to "Sachbearbeiter Name" and keeps that name below,
                // because it has no column. A name in neither map keeps its physical name.
                displayName = !string.IsNullOrEmpty(displayName) ? displayName : fieldName;
                
                // Example: MANDANT_BEZ on a client row maps to "Mandantenbezeichnung". The column
                // exists, so the display name becomes the column name and the value is that cell
                // as text. The same name on an order row keeps an empty value.
                if (hasConversion && currentField.DataObject.Table.Columns.Contains(columnName))
                {
                    displayName = columnName;
                    currentValue = currentField.DataObject[columnName].ToString();
                }

                return new MultiIndexValueField
                {
                    PhysicalName = fieldName,
                    DisplayName = displayName,
                    Value = currentValue
                };
            }

            return null;
        }

        /// <summary>
        /// Overwrites the existing field's value with the cell for its mapped column in the
        /// selected row. When no column applies, the value becomes empty, so an earlier value never
        /// survives. The display name is left as it was.
        /// </summary>
        private MultiIndexValueField GetMultiIndexValueField(string fieldName, MultiIndexValueField currentField,
            MultiIndexValueField dependentValueField)
        {
            string columnName;

            var hasConversion =
                PhysicalNameToColumnNameMapping.TryGetValue(fieldName, out columnName);
            var currentValue = string.Empty;

            if (hasConversion && currentField != null && currentField.DataObject != null &&
                currentField.DataObject.Table != null && currentField.DataObject.Table.Columns.Contains(columnName))
            {
                currentValue = currentField.DataObject[columnName].ToString();
            }

            dependentValueField.Value = currentValue;

            return dependentValueField;
        }

        /// <summary>
        /// Picks the source of the company data from the collection just built. A non-empty order
        /// number takes precedence, then a non-empty client identifier. With neither, twelve empty
        /// company fields are added.
        /// </summary>
        private void AddDependentCompanyFields(ICollection<MultiIndexValueField> modifiableCollection)
        {
            // These literals are the physical names of the order number and client id fields
            // defined in Constants.
            var orderIdField =
                modifiableCollection.FirstOrDefault(f => f.PhysicalName == "AUFTRAG_AJ_NR");
            var clientIdField = modifiableCollection.FirstOrDefault(f => f.PhysicalName == "MANDANT_ID");

            // Order-Tab
            if (orderIdField != null && !string.IsNullOrEmpty(orderIdField.Value))
            {
                // Looks up the order by YearNumber alone, without the SysIndexState filter used
                // for the lists.
                var order = DataAccessOrder.ReadSingle(o=>o.YearNumber == orderIdField.Value);

                AddCompanyInformationByOrder(order, modifiableCollection);
            }
            // Client-Tab
            else if (clientIdField != null && !string.IsNullOrEmpty(clientIdField.Value))
            {
                // Looks up the client by Identifier alone, without the SysIndexState filter used
                // for the lists.
                var client = DataAccessClient.ReadSingle(c=>c.Identifier == clientIdField.Value);

                AddCompanyInformationByClient(client, modifiableCollection);
            }
            else
            {
                // Reached when both values are empty or missing, for example a client selection
                // whose row yielded no MANDANT_ID value.
                AddEmptyCompanyFields(modifiableCollection);
            }
        }

        /// <summary>
        /// Adds the twelve company, branch, subject group and cost centre fields with empty values.
        /// The column map has none of these names, so each field shows the display name passed
        /// here. Unlike SetCompanyValues, the company id is empty here and not "0".
        /// </summary>
        private void AddEmptyCompanyFields(ICollection<MultiIndexValueField> modifiableCollection)
        {
            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.CompanyId,
                Constants.Company.CompanyDisplayNames.CompanyId));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.CompanyNumber,
                Constants.Company.CompanyDisplayNames.CompanyNumber));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.CompanyName,
                Constants.Company.CompanyDisplayNames.CompanyName));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.BranchId,
                Constants.Company.CompanyDisplayNames.BranchId));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.BranchNumber,
                Constants.Company.CompanyDisplayNames.BranchNumber));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.BranchName,
                Constants.Company.CompanyDisplayNames.BranchName));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.SubjectGroupId,
                Constants.Company.CompanyDisplayNames.SubjectGroupId));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.SubjectGroupNumber,
                Constants.Company.CompanyDisplayNames.SubjectGroupNumber));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.SubjectGroupName,
                Constants.Company.CompanyDisplayNames.SubjectGroupName));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.CostCentreId,
                Constants.Company.CompanyDisplayNames.CostCentreId));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.CostCentreNumber,
                Constants.Company.CompanyDisplayNames.CostCentreNumber));

            modifiableCollection.Add(CreateEmptyIndexValueField(Constants.Company.CostCentreName,
                Constants.Company.CompanyDisplayNames.CostCentreName));
        }

        /// <summary>
        /// Fills one case-file field from the database. It reads the Guid from the Akten-Id cell of
        /// the selected row, looks up the case file, and sets value and display name for the clerk
        /// name, clerk number, partner, unit and register number fields. Any other field, or a
        /// failed lookup, returns the field as it was passed in.
        /// </summary>
        private MultiIndexValueField SetCasefileFieldValueByDataBase(MultiIndexValueField currentField,
            MultiIndexValueField dependentField)
        {
            string columnName;

            // The Guid name is always in the column map, so this yields "Akten-Id". The early
            // return only guards the lookup.
            if (!PhysicalNameToColumnNameMapping.TryGetValue(Constants.Casefile.BackendInformation.Guid, out columnName))
            {
                return dependentField;
            }

            ICaseFile casefile = null;
            // Convert.ToString turns a null result into an empty string, which then skips the
            // database read.
            var filter = Convert.ToString(currentField.DataObject.GetValue(columnName));

            if (!string.IsNullOrEmpty(filter))
            {
                // Reads the single case file whose Guid matches the text from the selected row.
                casefile = DataAccessCasefile.ReadSingle(c=>c.Guid == filter);

            }

            // A case file without CaseFileReference is treated like no match, even for fields that
            // do not read from the reference.
            if (casefile != null && casefile.CaseFileReference != null)
            {
                // Physical names are unique, so at most one of the following branches applies to a
                // field.
                if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.MainClerk)
                {
                    dependentField.DisplayName = Constants.Casefile.DisplayNames.MainClerk;
                    dependentField.Value = casefile.AccountingClerkName;
                }

                if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.Partner)
                {
                    dependentField.DisplayName = Constants.Casefile.DisplayNames.Partner;
                    dependentField.Value = casefile.Partner;
                }

                if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.UnitName)
                {
                    dependentField.DisplayName = Constants.Casefile.DisplayNames.UnitName;
                    dependentField.Value = casefile.UnitName;
                }

                if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.RegisterNumber)
                {
                    dependentField.DisplayName = Constants.Casefile.DisplayNames.RegisterNumber;
                    dependentField.Value = casefile.CaseFileReference.RegisterNumber;
                }

                if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.MainClerkNumber)
                {
                    dependentField.DisplayName = Constants.Casefile.DisplayNames.MainClerkNumber;
                    // The clerk number is converted to text because field values are strings.
                    dependentField.Value = Convert.ToString(casefile.AccountingClerkNumber);
                }
            }

            return dependentField;
        }

        /// <summary>
        /// Adds the order number and name for the selected case file. The case file is found by the
        /// Guid in the selected row, its order is re-read by YearNumber, and both fields are always
        /// added, empty when any lookup fails.
        /// </summary>
        private void AddDependentOrderFieldsForCasefile(
            MultiIndexValueField currentField, ICollection<MultiIndexValueField> modifiableCollection)
        {
            ICaseFile casefile = null;
            string columnName;

            if (!PhysicalNameToColumnNameMapping.TryGetValue(Constants.Casefile.BackendInformation.Guid, out columnName))
            {
                return;
            }

            // With a null current field the null-conditional gives null, Convert.ToString gives an
            // empty string, and both order fields are added empty.
            var filter = Convert.ToString(currentField?.DataObject.GetValue(columnName));

            if (!string.IsNullOrEmpty(filter))
            {
                casefile = DataAccessCasefile.ReadSingle(c=>c.Guid == filter);
            }

            var orderNumber = string.Empty;
            var orderDescription = string.Empty;

            if (casefile != null && casefile.Order != null)
            {
                // Re-reads the order by the case file's order number instead of using
                // casefile.Order directly, so the values come from the order's own record.
                var order = DataAccessOrder.ReadSingle(o=>o.YearNumber == casefile.Order.YearNumber);

                if (order != null)
                {
                    orderNumber = order.YearNumber;
                    orderDescription = order.Name;
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.UiInteraction,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                        "NO order found in the database!");
                }
            }
            else
            {
                DmsRecorder.RecordWarning(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation, "NO casefile/order found!");
            }

            // The display names are the order table's column names, matching the fields created
            // from an order row.
            var orderNumberField = new MultiIndexValueField
            {
                PhysicalName = Constants.Order.BackendInformation.Number,
                DisplayName = Constants.Order.TableInformation.NumberColumn,
                Value = orderNumber
            };

            var orderDescriptionField = new MultiIndexValueField
            {
                PhysicalName = Constants.Order.BackendInformation.Name,
                DisplayName = Constants.Order.TableInformation.NameColumn,
                Value = orderDescription
            };

            modifiableCollection.Add(orderNumberField);
            modifiableCollection.Add(orderDescriptionField);
        }

        /// <summary>
        /// Adds the client id, number, name and group for the selected case file. The case file is
        /// found by Guid, its client is re-read by Identifier, and all four fields are always
        /// added, empty when a lookup fails.
        /// </summary>
        private void AddDependentClientFieldsForCasefile(
            MultiIndexValueField currentField, ICollection<MultiIndexValueField> modifiableCollection)
        {
            ICaseFile casefile = null;
            string columnName;

            if (!PhysicalNameToColumnNameMapping.TryGetValue(Constants.Casefile.BackendInformation.Guid, out columnName))
            {
                return;
            }

            // A missing current field or an empty Akten-Id cell gives an empty filter, so no case
            // file is read.
            var filter = Convert.ToString(currentField?.DataObject.GetValue(columnName));

            if (!string.IsNullOrEmpty(filter))
            {
                casefile = DataAccessCasefile.ReadSingle(c => c.Guid == filter);
            }

            var clientId = string.Empty;
            var clientNumber = string.Empty;
            var clientDescription = string.Empty;
            var clientGruppeDescr = string.Empty;

            if (casefile != null && casefile.Client != null)
            {
                // Reads the client's own record by the identifier found on the case file.
                var client = DataAccessClient.ReadSingle(c=>c.Identifier == casefile.Client.Identifier);

                if (client != null)
                {
                    clientId = client.Identifier;
                    clientNumber = client.Number;
                    clientDescription = client.Name;
                    clientGruppeDescr = client.Group;
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.UiInteraction,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                        "NO client found in the database!");
                }
            }
            else
            {
                DmsRecorder.RecordWarning(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                    "NO client/casefile found!");
            }

            // The display names reuse the client table's column names, so these fields read the
            // same as ones built from a client row.
            var clientIdField = new MultiIndexValueField
            {
                PhysicalName = Constants.Client.BackendInformation.Id,
                DisplayName = Constants.Client.TableInformation.IdColumn,
                Value = clientId
            };

            var clientNumberField = new MultiIndexValueField
            {
                PhysicalName = Constants.Client.BackendInformation.Number,
                DisplayName = Constants.Client.TableInformation.NumberColumn,
                Value = clientNumber
            };

            var clientDescriptionField = new MultiIndexValueField
            {
                PhysicalName = Constants.Client.BackendInformation.Name,
                DisplayName = Constants.Client.TableInformation.NameColumn,
                Value = clientDescription
            };

            var clientGruppeDescrField = new MultiIndexValueField
            {
                PhysicalName = Constants.Client.BackendInformation.Group,
                DisplayName = Constants.Client.TableInformation.GroupColumn,
                Value = clientGruppeDescr
            };

            modifiableCollection.Add(clientIdField);
            modifiableCollection.Add(clientNumberField);
            modifiableCollection.Add(clientDescriptionField);
            modifiableCollection.Add(clientGruppeDescrField);
        }

        /// <summary>
        /// Adds the ten case-file fields for a selected order. It reads the order by the
        /// Auftragsnummer cell of the selected row, then the order's client, then the case file
        /// with that order number and client. All ten fields are always added, empty when any step
        /// finds nothing.
        /// </summary>
        private void AddDependentCasefileFields(MultiIndexValueField currentField,
            ICollection<MultiIndexValueField> modifiableCollection)
        {
            IOrder order = null;
            string columnName;

            // The order number always maps to "Auftragsnummer", so the return never skips the
            // lookup for the shown mapping.
            if (!PhysicalNameToColumnNameMapping.TryGetValue(Constants.Order.BackendInformation.Number, out columnName))
            {
                return;
            }
            var filter = Convert.ToString(currentField?.DataObject.GetValue(columnName));

            if (!string.IsNullOrEmpty(filter))
            {
                // Reads the order whose YearNumber equals the number from the selected row.
                order = DataAccessOrder.ReadSingle(o=>o.YearNumber == filter);
            }

            var caseFileId = string.Empty;
            var caseFileNumber = string.Empty;
            var caseFileDescription = string.Empty;
            var caseFileRefrence = string.Empty;
            var clerkName = string.Empty;
            var unitName = string.Empty;
            var registerNumber = string.Empty;
            var partner = string.Empty;
            var projectNumber = string.Empty;
            var clerkNumber = string.Empty;

            if (order != null)
            {
                // The client is re-read through the identifier of the order's own client.
                var client = DataAccessClient.ReadSingle(c=>c.Identifier == order.Client.Identifier);

                if (client != null)
                {
                    // Matches the case file on both the order number and the client identifier.
                    var casefile =
                        DataAccessCasefile.ReadSingle(c=>c.Order.YearNumber == order.YearNumber && c.Client.Identifier == client.Identifier);

                    // Without a CaseFileReference no value is taken, not even the Guid, and all
                    // ten fields stay empty.
                    if (casefile != null && casefile.CaseFileReference !=null)
                    {
                        caseFileId = casefile.Guid;
                        caseFileNumber = casefile.CaseFileReference.Number;
                        caseFileDescription = casefile.CaseFileReference.Rubrum;
                        caseFileRefrence = casefile.CaseFileReference.Reference;
                        clerkName = casefile.AccountingClerkName;
                        unitName = casefile.UnitName;
                        registerNumber = casefile.CaseFileReference.RegisterNumber;
                        partner = casefile.Partner;
                        projectNumber = casefile.ProjectNumber;
                        clerkNumber = Convert.ToString(casefile.AccountingClerkNumber);

                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.UiInteraction,
                            OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                            "NO casefile/casefile-reference found!");
                    }
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.UiInteraction,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                        "NO client found in the database!");
                }
            }
            else
            {
                DmsRecorder.RecordWarning(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation, "NO order found in the database!");
            }

            // The fields are added in a fixed order: Guid, number, description, reference, unit,
            // clerk name, clerk number, register number, partner, project number.
            // OrderFieldGroupValueFields re-sorts them later.
            var caseFileIdField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.Guid,
                DisplayName = Constants.Casefile.TableInformation.GuidColumn,
                Value = caseFileId
            };

            var caseFileNumberField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.Number,
                DisplayName = Constants.Casefile.TableInformation.NumberColumn,
                Value = caseFileNumber
            };

            var caseFileDescriptionField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.Description,
                DisplayName = Constants.Casefile.TableInformation.DescriptionColumn,
                Value = caseFileDescription
            };

            var caseFileRefrenceField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.ReferenceNumber,
                DisplayName = Constants.Casefile.TableInformation.ReferenceNumberColumn,
                Value = caseFileRefrence
            };

            var caseFileClerkNameField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.MainClerk,
                DisplayName = Constants.Casefile.DisplayNames.MainClerk,
                Value = clerkName
            };

            var caseFileClerkNumberField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.MainClerkNumber,
                DisplayName = Constants.Casefile.DisplayNames.MainClerkNumber,
                Value = Convert.ToString(clerkNumber)
            };

            var caseFileUnitNameField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.UnitName,
                DisplayName = Constants.Casefile.DisplayNames.UnitName,
                Value = unitName
            };

            var caseFileSubjectField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.RegisterNumber,
                DisplayName = Constants.Casefile.DisplayNames.RegisterNumber,
                Value = registerNumber
            };

            var caseFilePartnerField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.Partner,
                DisplayName = Constants.Casefile.DisplayNames.Partner,
                Value = partner
            };

            var caseFileProjectNumberField = new MultiIndexValueField
            {
                PhysicalName = Constants.Casefile.BackendInformation.ProjectNumber,
                DisplayName = Constants.Casefile.DisplayNames.ProjectNumber,
                Value = projectNumber
            };

            modifiableCollection.Add(caseFileIdField);
            modifiableCollection.Add(caseFileNumberField);
            modifiableCollection.Add(caseFileDescriptionField);
            modifiableCollection.Add(caseFileRefrenceField);
            modifiableCollection.Add(caseFileUnitNameField);
            modifiableCollection.Add(caseFileClerkNameField);
            modifiableCollection.Add(caseFileClerkNumberField);
            modifiableCollection.Add(caseFileSubjectField);
            modifiableCollection.Add(caseFilePartnerField);
            modifiableCollection.Add(caseFileProjectNumberField);
        }

        /// <summary>
        /// Adds the four client fields for a selected order. The order is found by the
        /// Auftragsnummer cell of the row, and its client is read by identifier. The fields are
        /// added empty with a warning when no client is found.
        /// </summary>
        private void AddDependentClientFields(MultiIndexValueField currentField,
            ICollection<MultiIndexValueField> modifiableCollection)
        {
            IClient client = null;
            string columnName;

            if (!PhysicalNameToColumnNameMapping.TryGetValue(Constants.Order.BackendInformation.Number, out columnName))
            {
                return;
            }

            var filter = Convert.ToString(currentField?.DataObject.GetValue(columnName));

            if (!string.IsNullOrEmpty(filter))
            {
                // The client is read through the identifier of the order's client.
                var order = DataAccessOrder.ReadSingle(o=>o.YearNumber == filter);
                client = DataAccessClient.ReadSingle(c=>c.Identifier == order.Client.Identifier);
            }

            var clientId = string.Empty;
            var clientNumber = string.Empty;
            var clientDescription = string.Empty;
            var clientGruppeDescr = string.Empty;

            if (client != null)
            {
                clientId = client.Identifier;
                clientNumber = client.Number;
                clientDescription = client.Name;
                clientGruppeDescr = client.Group;
            }
            else
            {
                DmsRecorder.RecordWarning(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                    "NO client found for the order!");
            }

            // Display names are the client table's column names.
            var clientIdField = new MultiIndexValueField
            {
                PhysicalName = Constants.Client.BackendInformation.Id,
                DisplayName = Constants.Client.TableInformation.IdColumn,
                Value = clientId
            };

            var clientNumberField = new MultiIndexValueField
            {
                PhysicalName = Constants.Client.BackendInformation.Number,
                DisplayName = Constants.Client.TableInformation.NumberColumn,
                Value = clientNumber
            };

            var clientDescriptionField = new MultiIndexValueField
            {
                PhysicalName = Constants.Client.BackendInformation.Name,
                DisplayName = Constants.Client.TableInformation.NameColumn,
                Value = clientDescription
            };

            var clientGruppeDescrField = new MultiIndexValueField
            {
                PhysicalName = Constants.Client.BackendInformation.Group,
                DisplayName = Constants.Client.TableInformation.GroupColumn,
                Value = clientGruppeDescr
            };

            modifiableCollection.Add(clientIdField);
            modifiableCollection.Add(clientNumberField);
            modifiableCollection.Add(clientDescriptionField);
            modifiableCollection.Add(clientGruppeDescrField);
        }

        /// <summary>
        /// Copies company data from the order when it has a company with an identifier above zero,
        /// including its branch, subject group and cost centre. Otherwise it falls back to the
        /// order's client. Example: an order whose company identifier is 0 but whose client has
        /// company 12 gets the client's company and an empty cost centre.
        /// </summary>
        private void AddCompanyInformationByOrder(IOrder order, ICollection<MultiIndexValueField> modifiableCollection)
        {
            if (order != null && order.Client != null)
            {
                // An identifier of 0 or below counts as no company, the same rule the client
                // fallback applies.
                if (order.Company != null && order.Company.Identifier > 0)
                {
                    var company = order.Company;
                    var branch = order.Branch;
                    var subjectGroup = order.SubjectGroup;
                    var costCentre = order.CostCentre;

                    SetCompanyValues(modifiableCollection, company);
                    SetBranchValues(modifiableCollection, branch);
                    SetSubjectGroupValues(modifiableCollection, subjectGroup);
                    SetCostCentreValues(modifiableCollection, costCentre);
                }
                else
                {
                    var client = order.Client;

                    if (client.Company != null && client.Company.Identifier > 0)
                    {
                        // Taking the company data from the client means the cost centre fields are
                        // added empty.
                        AddCompanyInformationByClient(client, modifiableCollection);
                    }
                    else
                    {
                        // Adds empty company fields so the group still contains all twelve names.
                        AddEmptyCompanyFields(modifiableCollection);

                        DmsRecorder.RecordWarning(Reasons.UiInteraction,
                            OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                            "NO client/company found!");
                    }
                }
            }
            else
            {
                // When the order or its client is missing, no company fields are added at all, so
                // the group then lacks all twelve names.
                DmsRecorder.RecordWarning(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                    "NO order/client found!");
            }
        }

        /// <summary>
        /// Adds the company, branch and subject group of the client, plus empty cost centre fields.
        /// A client without a company identifier above zero gets company id "0" and otherwise empty
        /// values. A null client adds nothing.
        /// </summary>
        private void AddCompanyInformationByClient(IClient client, ICollection<MultiIndexValueField> modifiableCollection)
        {
            if (client != null)
            {
                ICompany company = null;
                IBranch branch = null;
                ISubjectGroup subjectGroup = null;


                if (client.Company != null && client.Company.Identifier > 0)
                {
                    company = client.Company;
                    branch = client.Branch;
                    subjectGroup = client.SubjectGroup;
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.UiInteraction,
                        OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                        "NO client/company found - using empty company information!");
                }

                SetCompanyValues(modifiableCollection, company);
                SetBranchValues(modifiableCollection, branch);
                SetSubjectGroupValues(modifiableCollection, subjectGroup);
                // Clients carry no cost centre here, so the three cost centre fields are always
                // empty on this path.
                SetCostCentreValues(modifiableCollection, null);
            }

            else
            {
                // No fields are added, so the group lacks the twelve company names in this case.
                DmsRecorder.RecordWarning(Reasons.UiInteraction,
                    OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
                    "NO client found - no change to company information!");
            }
        }

        /// <summary>
        /// Appends the company id, number and name fields. Without a company the id is "0" and the
        /// other two are empty, so a missing company still produces all three fields.
        /// </summary>
        private static void SetCompanyValues(ICollection<MultiIndexValueField> modifiableCollection,
            ICompany company)
        {
            var companyId = "0";
            var companyNr = string.Empty;
            var companyBez = string.Empty;

            if (company != null)
            {
                companyId = Convert.ToString(company.Identifier);
                companyNr = Convert.ToString(company.Number);
                companyBez = Convert.ToString(company.Name);
            }

            var unternehmensIdField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.CompanyId,
                PhysicalName = Constants.Company.CompanyId,
                Value = companyId
            };

            var unternehmensNrField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.CompanyNumber,
                PhysicalName = Constants.Company.CompanyNumber,
                Value = companyNr
            };

            var unternehmensBezField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.CompanyName,
                PhysicalName = Constants.Company.CompanyName,
                Value = Convert.ToString(companyBez)
            };

            modifiableCollection.Add(unternehmensIdField);
            modifiableCollection.Add(unternehmensNrField);
            modifiableCollection.Add(unternehmensBezField);
        }

        /// <summary>
        /// Appends the branch id, number and name. Without a branch all three are empty strings.
        /// </summary>
        private static void SetBranchValues(ICollection<MultiIndexValueField> modifiableCollection, IBranch branch)
        {
            var branchId = string.Empty;
            var branchNr = string.Empty;
            var branchBez = string.Empty;

            if (branch != null)
            {
                branchId = Convert.ToString(branch.Identifier);
                branchNr = Convert.ToString(branch.Number);
                branchBez = Convert.ToString(branch.Name);
            }

            var branchIdField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.BranchId,
                PhysicalName = Constants.Company.BranchId,
                Value = Convert.ToString(branchId)
            };

            var branchNrField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.BranchNumber,
                PhysicalName = Constants.Company.BranchNumber,
                Value = Convert.ToString(branchNr)
            };

            var branchBezField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.BranchName,
                PhysicalName = Constants.Company.BranchName,
                Value = Convert.ToString(branchBez)
            };

            modifiableCollection.Add(branchIdField);
            modifiableCollection.Add(branchNrField);
            modifiableCollection.Add(branchBezField);
        }

        /// <summary>
        /// Appends the subject group id, number and name. Without a subject group all three are
        /// empty strings.
        /// </summary>
        private static void SetSubjectGroupValues(ICollection<MultiIndexValueField> modifiableCollection, ISubjectGroup subjectGroup)
        {
            var subjectGroupId = string.Empty;
            var subjectGroupNr = string.Empty;
            var subjectGroupBez = string.Empty;

            if (subjectGroup != null)
            {
                subjectGroupId = Convert.ToString(subjectGroup.Identifier);
                subjectGroupNr = Convert.ToString(subjectGroup.Number);
                subjectGroupBez = Convert.ToString(subjectGroup.Name);
            }

            var subjectGroupIdField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.SubjectGroupId,
                PhysicalName = Constants.Company.SubjectGroupId,
                Value = Convert.ToString(subjectGroupId)
            };

            var subjectGroupNrField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.SubjectGroupNumber,
                PhysicalName = Constants.Company.SubjectGroupNumber,
                Value = Convert.ToString(subjectGroupNr)
            };

            var subjectGroupBezField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.SubjectGroupName,
                PhysicalName = Constants.Company.SubjectGroupName,
                Value = Convert.ToString(subjectGroupBez)
            };

            modifiableCollection.Add(subjectGroupIdField);
            modifiableCollection.Add(subjectGroupNrField);
            modifiableCollection.Add(subjectGroupBezField);
        }

        /// <summary>
        /// Appends the cost centre id, number and name. Without a cost centre, as on every client
        /// path, all three are empty strings.
        /// </summary>
        private static void SetCostCentreValues(ICollection<MultiIndexValueField> modifiableCollection, ICostCentre costCentre)
        {
            var costCentreId = string.Empty;
            var costCentreNr = string.Empty;
            var costCentreBez = string.Empty;

            if (costCentre != null)
            {
                costCentreId = Convert.ToString(costCentre.Identifier);
                costCentreNr = Convert.ToString(costCentre.Number);
                costCentreBez = Convert.ToString(costCentre.Name);
            }

            var costCentreIdField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.CostCentreId,
                PhysicalName = Constants.Company.CostCentreId,
                Value = Convert.ToString(costCentreId)
            };

            var costCentreNrField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.CostCentreNumber,
                PhysicalName = Constants.Company.CostCentreNumber,
                Value = Convert.ToString(costCentreNr)
            };

            var costCentreBezField = new MultiIndexValueField
            {
                DisplayName = Constants.Company.CompanyDisplayNames.CostCentreName,
                PhysicalName = Constants.Company.CostCentreName,
                Value = Convert.ToString(costCentreBez)
            };

            modifiableCollection.Add(costCentreIdField);
            modifiableCollection.Add(costCentreNrField);
            modifiableCollection.Add(costCentreBezField);
        }

        /// <summary>
        /// Builds the scenario list. The four client names always come first. The three listed
        /// schemes add the ten case-file names and then the two order names, giving 16 entries.
        /// Otherwise an EO comfort master data system adds only the two order names (6 entries),
        /// and any other setup keeps the four client names.
        /// </summary>
        private IEnumerable<string> GetDependantFieldsByDmsScenario()
        {
            var dependantFields = new List<string>();

            var configurationService = WorkItem.Services.Get<IConfigurationService>();
            // The client names come first and in every scenario. The client checks in the order
            // and case-file actions rely on this.
            dependantFields.AddRange(DependentFieldsClient);

            // Casefile- and order-fields only for the scenarios with casefiles,
            // order-fields alone for the EO comfort master data system
            if (SysTorderel.Scheme == "02_RA" || SysTorderel.Scheme == "03_STB_RA_MIT_PROGVERB" || SysTorderel.Scheme == "04_STB_RA_OHNE_PROGVERB")
            {
                // Case-file names are added before the order names, and that order is the loop
                // order in AddDependentFieldsForClient.
                dependantFields.AddRange(DependentFieldsCaseFile);
                dependantFields.AddRange(DependentFieldsOrder);
            }
            else if (configurationService.IsMasterDataSystemEoComfort())
            {
                // Reached only when the scheme matches none of the three values above.
                dependantFields.AddRange(DependentFieldsOrder);
            }

            return dependantFields;
        }

        /// <summary>
        /// Returns clients by name when the edited field is MANDANT_BEZ, otherwise ordered by the
        /// key SortOrder.OrderByNumbering computes from each client's number.
        /// </summary>
        private IEnumerable<IClient> GetSortedClient(MultiIndexFieldEditingInfo editingInfo,
            IEnumerable<IClient> clients)
        {
            var physicalName = editingInfo.Field.PhysicalName;
            switch (physicalName)
            {
                case Constants.Client.BackendInformation.Name:
                    return clients.OrderBy(c => c.Name);
            }

            // Used for MANDANT_NR, MANDANT_ID and MANDANT_GRUPPE alike.
            return clients.OrderBy(c => SortOrder.OrderByNumbering(c.Number));
        }

        /// <summary>
        /// Always sorts by YearNumber descending with the default string comparison, whatever the
        /// field. For example, "9" comes before "10", because the comparison is character by
        /// character.
        /// </summary>
        private IEnumerable<IOrder> GetSortedOrder(MultiIndexFieldEditingInfo editingInfo,
            IEnumerable<IOrder> orders)
        {
            var physicalName = editingInfo.Field.PhysicalName;
            return orders.OrderByDescending(o => o.YearNumber);
        }
        /// <summary>
        /// Orders by CaseFileReference.Rubrum for RA_RUBRUM and by CaseFileReference.Number for
        /// every other case-file field.
        /// </summary>
        private IEnumerable<ICaseFile> GetSortedCaseFile(MultiIndexFieldEditingInfo editingInfo,
            IEnumerable<ICaseFile> casefiles)
        {
            var physicalName = editingInfo.Field.PhysicalName;
            switch (physicalName)
            {
                case Constants.Casefile.BackendInformation.Description:
                    return casefiles.OrderBy(c => c.CaseFileReference.Rubrum);
            }
            return casefiles.OrderBy(c => c.CaseFileReference.Number);
        }

        #endregion Private methods - general (initialization, helper methods ...)

        /// <summary>
        /// Holds the names this handler works with. BackendInformation holds the physical field
        /// names, TableInformation the drop-down table and column names (which also serve as
        /// display names), and DisplayNames the labels for fields without a column.
        /// </summary>
        private static class Constants
        {
            internal static class Client
            {
                #region Client Backend Informations

                /// <summary>
                /// Physical names of the client index fields. Id is the one Initialize and
                /// AddDependentCompanyFields read a value from.
                /// </summary>
                internal static class BackendInformation
                {
                    internal const string Id = "MANDANT_ID";

                    internal const string Number = "MANDANT_NR";

                    internal const string Name = "MANDANT_BEZ";

                    internal const string Group = "MANDANT_GRUPPE";
                }

                #endregion Client Backend Informations

                #region Client Table informations for DropDownMenu

                /// <summary>
                /// Name and columns of the client drop-down table. The column names also become
                /// display names through the column map.
                /// </summary>
                internal static class TableInformation
                {
                    internal const string TableName = "Client";

                    internal const string NumberColumn = "Mandantennummer";

                    internal const string NameColumn = "Mandantenbezeichnung";

                    internal const string GroupColumn = "Mandantengruppe";

                    internal const string IdColumn = "Mandanten-Id";
                }

                #endregion Client Table informations for DropDownMenu
            }

            internal static class Order
            {
                #region Order Backend Informations

                /// <summary>
                /// Physical names of the order fields. Number is the key used to find orders by
                /// YearNumber.
                /// </summary>
                internal static class BackendInformation
                {
                    internal const string Number = "AUFTRAG_AJ_NR";

                    internal const string Name = "AUFTRAG_BEZ";
                }

                #endregion Order Backend Informations

                #region Order Table informations for DropDownMenu

                /// <summary>
                /// Name and columns of the order drop-down table. NumberColumn is the cell the
                /// client and case-file lookups for an order read.
                /// </summary>
                internal static class TableInformation
                {
                    internal const string TableName = "Order";

                    internal const string NumberColumn = "Auftragsnummer";

                    internal const string NameColumn = "Auftragsbezeichnung";
                }

                #endregion Order Table informations for DropDownMenu
            }

            internal static class Casefile
            {
                #region Casefile Backend Informations

                /// <summary>
                /// Physical names of the ten case-file fields. Only Guid, Number, ReferenceNumber
                /// and Description have drop-down columns.
                /// </summary>
                internal static class BackendInformation
                {
                    internal const string Guid = "RA_AKTEN_GUID";

                    internal const string Number = "RA_AKTEN_NR";

                    internal const string ReferenceNumber = "RA_AZ";

                    internal const string Description = "RA_RUBRUM";

                    internal const string MainClerk = "RA_SB";
                    internal const string MainClerkNumber = "RA_SB_NR";
                    internal const string Partner = "RA_PARTNER";
                    internal const string UnitName = "RA_REFERAT";
                    internal const string RegisterNumber = "RA_REGISTER_NR";
                    internal const string ProjectNumber = "RA_PROJEKT_NR";
                }

                #endregion Casefile Backend Informations

                #region Casefile Table informations for DropDownMenu

                /// <summary>
                /// Name and columns of the case-file drop-down table. GuidColumn holds the Guid
                /// used to find the case file again.
                /// </summary>
                internal static class TableInformation
                {
                    internal const string TableName = "Casefile";

                    internal const string GuidColumn = "Akten-Id";

                    internal const string NumberColumn = "Aktennummer";

                    internal const string ReferenceNumberColumn = "Aktenzeichen";

                    internal const string DescriptionColumn = "Rubrum";
                }

                /// <summary>
                /// Labels for the case-file fields without a drop-down column, set when they are
                /// created or filled from the database.
                /// </summary>
                internal static class DisplayNames
                {
                    internal const string MainClerk = "Sachbearbeiter Name";
                    internal const string MainClerkNumber = "Sachbearbeiter Nummer";
                    internal const string Partner = "Partner";
                    internal const string UnitName = "Referat";
                    internal const string RegisterNumber = "Registernummer";
                    internal const string ProjectNumber = "Projektnummer";
                }

                #endregion Casefile Table informations for DropDownMenu
            }

            /// <summary>
            /// Physical names of the twelve company, branch, subject group and cost centre fields.
            /// All are hidden in the result group.
            /// </summary>
            internal static class Company
            {
                internal const string CompanyId = "KZL_UNT_ID";
                internal const string CompanyName = "KZL_UNTERNEHMEN_BEZ";
                internal const string CompanyNumber = "KZL_UNT_NR";
                internal const string BranchId = "KZL_NL_ID";
                internal const string BranchName = "KZL_NL_BEZ";
                internal const string BranchNumber = "KZL_NL_NR";
                internal const string SubjectGroupId = "KZL_SG_ID";
                internal const string SubjectGroupName = "KZL_SACHGEBIET_BEZ";
                internal const string SubjectGroupNumber = "KZL_SG_NR";
                internal const string CostCentreId = "KZL_KST_ID";
                internal const string CostCentreName = "KZL_KST_BEZ";
                internal const string CostCentreNumber = "KZL_KST_NR";

                #region Display Names

                /// <summary>
                /// Labels for the company fields. They are passed explicitly, because the column
                /// map holds none of these names.
                /// </summary>
                internal static class CompanyDisplayNames
                {
                    internal const string CostCentreId = "Kostenstellen-Id";
                    internal const string CostCentreName = "Kostenstelle";
                    internal const string CostCentreNumber = "Kostenstellennummer";
                    internal const string BranchId = "Niederlassung-Id";
                    internal const string BranchName = "Niederlassung";
                    internal const string BranchNumber = "Niederlassungsnummer";
                    internal const string SubjectGroupId = "Sachgebiet-Id";
                    internal const string SubjectGroupName = "Sachgebiet";
                    internal const string SubjectGroupNumber = "Sachgebietnummer";
                    internal const string CompanyId = "Unternehmen-Id";
                    internal const string CompanyNumber = "Unternehmensnummer";
                    internal const string CompanyName = "Unternehmen";
                }

                #endregion 
            }
        }
    }
}
