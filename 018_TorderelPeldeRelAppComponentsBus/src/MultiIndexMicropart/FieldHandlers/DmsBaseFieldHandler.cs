/*
 * Base for multi-index field handlers, with shared helpers. It guards editing info and fields,
 * reads a field's value as text, and finds or creates the value field that a field depends on. It
 * also turns '|'-delimited text into a one-column DataSet for value lists. The data-model access
 * service and the multi-index state handler are resolved lazily from WorkItem.Services and cached,
 * so GetDependentField reads the same field metadata the state handler holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    public abstract class DmsBaseFieldHandler : DmsBaseMicropartService
    {
        #region constants..

        /// <summary>
        /// Separates the values in the text passed to MakeListOfValuesFromValueList.
        /// </summary>
        private const char ValueDelimiter = '|';
        /// <summary>
        /// Name of the single table, and of its string column, that MakeListOfValuesFromValueList
        /// leaves in the DataSet.
        /// </summary>
        private const string ValuesTable = "Werteliste";
        private const string ValueColumn = "Wert";

        #endregion

        #region fields..

        private IDmsMultiIndexStateHandler _stateHandler;
        private IDmsDataModelAccessService _dataAccessService;

        #endregion

        #region properties..

        /// <summary>
        /// Resolved once on first use and cached for derived handlers.
        /// </summary>
        protected IDmsDataModelAccessService DataAccessService
        {
            get
            {
                if (_dataAccessService == null)
                {
                    _dataAccessService = WorkItem.Services.Get<IDmsDataModelAccessService>();
                }
                return _dataAccessService;
            }
        }

        #endregion

        #region protected-methods(-guard: sorted by name)..

        /// <summary>
        /// Requires editing info with a field that has a physical name; otherwise throws
        /// ArgumentNullException or ArgumentException.
        /// </summary>
        protected void GuardEditingInfo(MultiIndexFieldEditingInfo editingInfo)
        {
            if (editingInfo == null)
            {
                throw new ArgumentNullException(nameof(editingInfo), "NO editing-info given!");
            }
            if (editingInfo.Field == null)
            {
                throw new ArgumentException("Field is missing <null>");
            }
            if (string.IsNullOrEmpty(editingInfo.Field.PhysicalName))
            {
                throw new ArgumentException("NO physical-name!");
            }
        }

        protected void GuardCurrentField(MultiIndexField currentField)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException(nameof(currentField), "NO current-field given!");
            }
            if (string.IsNullOrEmpty(currentField.PhysicalName))
            {
                throw new ArgumentException("NO physical-name for field!");
            }
        }
        #endregion

        #region protected-methods(sorted by name)..

        /// <summary>
        /// Replaces all tables of the DataSet with one "Werteliste" table whose "Wert" column gets
        /// one row per value, so "A| B ||C" yields rows "A", "B", "C". Text made only of
        /// delimiters, such as "||", gives no values. The tables are already replaced by then, so
        /// the DataSet is left with an empty table when AddPureValuesToDataTable throws.
        /// </summary>
        protected void MakeListOfValuesFromValueList(DataSet dataSource, string valueList)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource), "NO dataSource given!");
            }
            if (string.IsNullOrEmpty(valueList))
            {
                throw new ArgumentNullException(nameof(valueList), "NO value-list given!");
            }

            string[] pureValues = GetPureValues(valueList);
            InitializeDataTable(dataSource);
            AddPureValuesToDataTable(dataSource, pureValues);
        }

        /// <summary>
        /// Prefers the value field already entered under this physical name. Otherwise it builds a
        /// new value field from the matching metadata in the state handler's FieldsCollection,
        /// without adding it to any group. Returns null when neither exists, and SingleOrDefault
        /// throws if the metadata holds the name twice.
        /// </summary>
        protected MultiIndexValueField GetDependentField(string physicalName, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            MultiIndexValueField valueField = null;

            if (string.IsNullOrEmpty(physicalName))
            {
                throw new ArgumentNullException(nameof(physicalName), "NO physical-name given!");
            }

            if (valueFields != null && valueFields.ContainsKey(physicalName))
            {
                valueField = valueFields[physicalName];
            }
            if (valueField == null)
            {
                MultiIndexField metaField = StateHandler.FieldsCollection.SingleOrDefault(
                    field => string.Equals(field.PhysicalName, physicalName, StringComparison.Ordinal));
                if (metaField != null)
                {
                    valueField = new MultiIndexValueField(metaField);
                }
            }

            return valueField;
        }

        /// <summary>
        /// A non-empty Value wins; otherwise ValueObject.ToString() is used, so Value "" with
        /// ValueObject 42 gives "42". Returns null when both are missing.
        /// </summary>
        protected string GetValueFromValueObject(MultiIndexValueField currentField)
        {
            string value = null;

            GuardCurrentField(currentField);
            if (!string.IsNullOrEmpty(currentField.Value))
            {
                value = currentField.Value;
            }
            else if (currentField.ValueObject != null)
            {
                value = currentField.ValueObject.ToString();
            }

            return value;
        }
        #endregion

        #region private methods..

        /// <summary>
        /// Same lazy, cached lookup as DataAccessService, here for the IDmsMultiIndexStateHandler
        /// service.
        /// </summary>
        private IDmsMultiIndexStateHandler StateHandler
        {
            get
            {
                if (_stateHandler == null)
                {
                    _stateHandler = WorkItem.Services.Get<IDmsMultiIndexStateHandler>();
                }
                return _stateHandler;
            }
        }

        /// <summary>
        /// Empty segments are dropped before trimming, so a segment of only spaces survives as an
        /// empty string: "A|  |B" gives "A", "", "B".
        /// </summary>
        private static string[] GetPureValues(string valueList)
        {
            if (string.IsNullOrEmpty(valueList))
            {
                throw new ArgumentNullException(nameof(valueList), "NO value-list given!");
            }

            return valueList.Split(new[] { ValueDelimiter })
                .Where(basicValue => !string.IsNullOrEmpty(basicValue))
                .Select(basicValue => basicValue.Trim()).ToArray();
        }

        /// <summary>
        /// Clearing first puts the new table at index 0, which AddPureValuesToDataTable relies on.
        /// </summary>
        private void InitializeDataTable(DataSet dataSource)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource), "NO dataSource (DataSet) given!");
            }
            if (dataSource.Tables.Count > 0)
            {
                dataSource.Tables.Clear();
            }
            dataSource.Tables.Add(ValuesTable);
            dataSource.Tables[0].Columns.Add(ValueColumn, typeof(string));
        }

        private void AddPureValuesToDataTable(DataSet dataSource, string[] pureValues)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource), "NO dataSource (DataSet) given!");
            }
            if (pureValues == null || pureValues.Length == 0)
            {
                throw new ArgumentNullException(nameof(pureValues), "NO pure values (<null> or empty)");
            }

            foreach (string basicValue in pureValues)
            {
                DataRow pureValue = dataSource.Tables[0].NewRow();
                pureValue[ValueColumn] = basicValue;
                dataSource.Tables[0].Rows.Add(pureValue);
            }
        }
        #endregion
    }
}
