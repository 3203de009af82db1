/*
 * Collects column headers and row values for a report list cell by cell and exposes them as
 * ColumnHeaders and ColumnValues for consumers such as the export service. A client sets the
 * column count with InitializeDataColumns, defines headers with AddColumnHeader or
 * SetColumnHeader, then fills rows with AddColumnValue, where column index 0 starts a new row and
 * any other index writes into the last row. Headers are kept sorted by Position, and each row is
 * an array sized to the column count at the time the row is created. Column indices are checked
 * against that count, which falls back to the header count when it was never set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
    /// <summary>
    /// Internal implementation of <c>IDmsReportListModel</c> via RTTI ...
    /// <remarks>
    /// <para>HINT: function visibility is set to <c>public</c> because of RTTI.</para>
    /// <para>It registers <c>DmsDocData</c>-s via: <c>InitializeDataColumns</c>, <c>AddColumnHeaders</c> and <c>AddColumnValues</c>. This
    /// model provides a SSOT to any client, which want to use a DMS-list and some row-element attributes (value types) per column.</para>
    /// </remarks>
    /// </summary>
    [MicropartItem(typeof(IDmsReportListModel))]
    public sealed class DmsReportListModel :
        IDmsReportListModel
    {
        #region Fields ------------------------------------------------------

        /// <summary>
        /// Upper limit for InitializeDataColumns; valid counts are 1 to 100.
        /// </summary>
        private const int MaxNumberOfDataColumns = 100;

        /// <summary>
        /// Zero means "not set"; DataColumnCount then derives the count from the headers.
        /// </summary>
        private int _dataColumnCount;
        private IList<ReportListColumnHeader> _dataColumnHeaders;
        /// <summary>
        /// Each element is one row, an array indexed by column position whose cells stay null until
        /// a value is added.
        /// </summary>
        private IList<ReportListColumnValue[]> _dataRows;
        #endregion

        #region IDmsReportListModel Members

        public IEnumerable<ReportListColumnHeader> ColumnHeaders
        {
            // Returns the current list without copying; because AddColumnHeader replaces the list
            // with a newly sorted one, a sequence obtained earlier keeps showing the old list.
            get { return DataColumnHeaders.AsEnumerable(); }
        }
        public IEnumerable<ReportListColumnValue[]> ColumnValues
        {
            // The live row list; rows added later appear in a sequence already handed out.
            get { return DataRows.AsEnumerable(); }
        }

        // ----------------------------------------

        /// <summary>
        /// Initialize the number of column headers via reflection ...
        /// <remarks>
        /// You should call this function ones at the beginning of the 1st row!
        /// </remarks>
        /// </summary>
        public void InitializeDataColumns(int numberOfColumns)
        {
            // Zero, negative or above 100 is rejected before anything changes.
            if (numberOfColumns <= 0 || numberOfColumns > MaxNumberOfDataColumns)
                throw new DmsAppComponentsBusinessException("Invalid number of columns");

            DataColumnCount = numberOfColumns;

            // Only sets an initial capacity when no header list exists yet; headers already added
            // are kept.
            InstantiateDataHeadersList(numberOfColumns);
        }

        // ----------------------------------------

        /// <summary>
        /// Append a column header to the total model's collection at given <c>columPosition</c> ...
        /// <remarks>
        /// <para>You should call this function col-index times/once per column at the beginning of the 1st row!</para>
        /// <para>Remark: <c>tag</c> and <c>typeOfData</c> are optional!</para>
        /// <para>HINT: if you add a column-header more than once this method will add all column-headers. NO test is performemd for 
        /// removing the previous one (at the moment)!</para>
        /// </remarks>
        /// </summary>
        public void AddColumnHeader(int position, string caption, Type typeOfData = null, object tag = null)
        {
            // new column header at <columPosition> ...
            var headerItem = new ReportListColumnHeader
            {
                Position = position,
                Title = caption,
                DataType = typeOfData,
                Tag = tag
            };
            // Neither the position nor duplicates are checked: adding position 1 twice keeps both
            // headers, and GetColumnHeaderForIndex then fails for that index because Single finds
            // two matches.
            DataColumnHeaders.Add(headerItem);

            // sort after execution of AddColumnHeader
            DataColumnHeaders = 
                (DataColumnHeaders.OrderBy(
                    columndHdr => columndHdr.Position)).ToList();
        }

        // ----------------------------------------

        /// <summary>
        /// Set a column header to the total model's collection at given <c>columPosition</c> ...
        /// <remarks>
        /// <para>If there are column headers at <c>columnPosition</c> then you should call this function col-index times at the beginning of the 1st row!</para>
        /// <para>If there are NO header at <c>columnPosition</c> th you should call this function just ones per column at the beginning of the 1st row!</para>
        /// <para>Remark: <c>tag</c> and <c>typeOfData</c> are optional!</para>
        /// </remarks>
        /// </summary>
        public void SetColumnHeader(int columnIndex, string columnTitle, Type typeOfData = null, object tag = null)
        {
            // Unlike AddColumnHeader, the index must lie within DataColumnCount.
            GuardColumnIndex(columnIndex);

            // Null means no header has this position yet.
            var columnHeader = GetColumnHeaderForIndex(columnIndex);

            // is there no header defined 
            if (columnHeader == null)
            {
                // add the header item ...
                AddColumnHeader(columnIndex, columnTitle, typeOfData, tag);

                //.... and assign it here!
                columnHeader = GetColumnHeaderForIndex(columnIndex);
            }

            // Title and DataType are overwritten for an existing header while its Tag is kept; a
            // newly added header already got all four values.
            if (columnHeader != null)
            {
                // update <typeOfData> with given value
                columnHeader.Title = columnTitle;
                columnHeader.DataType = typeOfData;
            }
            else
            {
                throw new DmsAppComponentsBusinessException(@"NO column-header element");
            }
        }

        // ----------------------------------------

        public void AddColumnValue<TData>(int columnIndex, TData data)
        {
            // guard given column-index ...
            GuardColumnIndex(columnIndex);

            // get current data-row
            var currentDataRow = GetCurrentDataRow(columnIndex);

            if (currentDataRow != null)
            {
                FillDataColumnInDataRow(currentDataRow, columnIndex, data);
            }
            else
            {
                // Reached only if GetCurrentDataRow returns null.
                throw new DmsAppComponentsBusinessException(
                    String.Format(CultureInfo.CurrentCulture, "NO current data-row! ({0})", columnIndex));
            }
        }
        #endregion

        #region Properties --------------------------------------------------

        /// <summary>
        /// When unset (zero), the count becomes the current header count and is cached; with three
        /// headers it stays 3 even if more headers are added later, while with no headers it stays
        /// 0 and GuardColumnIndex rejects every index.
        /// </summary>
        private int DataColumnCount
        {
            get
            {
                // data artifact is required?
                if (_dataColumnCount == 0)
                {
                    // other ways to calculate data-column-count?
                    if (DataColumnHeaders != null)
                    {
                        _dataColumnCount = DataColumnHeaders.Count;
                    }
                    else
                    {
                        throw new DmsAppComponentsBusinessException("cannot access DataColumnCount -> NO headers!");
                    }
                }
                return _dataColumnCount;
            }
            set
            {
                _dataColumnCount = value;
            }
        }
        /// <summary>
        /// Created on first access, so callers never see a null header list.
        /// </summary>
        private IList<ReportListColumnHeader> DataColumnHeaders
        {
            get
            {
                if (_dataColumnHeaders == null)
                {
                    _dataColumnHeaders = new List<ReportListColumnHeader>();
                }
                return _dataColumnHeaders;
            }
            set
            {
                _dataColumnHeaders = value;
            }
        }
        private IList<ReportListColumnValue[]> DataRows
        {
            get
            {
                if (_dataRows == null)
                {
                    _dataRows = new List<ReportListColumnValue[]>();
                }
                return _dataRows;
            }
        }
        #endregion Properties-----------------------------------------------

        #region Private Methods ---------------------------------------------

        /// <summary>
        /// Valid indices are 0 to DataColumnCount - 1; for a count of 3, index 3 is rejected.
        /// </summary>
        private void GuardColumnIndex(int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= DataColumnCount)
                throw new DmsAppComponentsBusinessException(@"invalid column-index!");
        }

        // ----------------------------------------

        private void InstantiateDataHeadersList(int numberOfColumns)
        {
            if (_dataColumnHeaders == null)
            {
                _dataColumnHeaders = new List<ReportListColumnHeader>(numberOfColumns);
            }
        }

        // ----------------------------------------

        private ReportListColumnHeader GetColumnHeaderForIndex(int columnIndex)
        {
            ReportListColumnHeader headerItem = null;
            // The index is matched by Position, so gaps between positions are allowed: with headers
            // at positions 0 and 2, index 1 yields null.
            headerItem = DataColumnHeaders.SingleOrDefault(
                           columnHdr => columnHdr.Position == columnIndex);
            return headerItem;
        }

        // ----------------------------------------

        private ReportListColumnValue[] GetCurrentDataRow(int columnIndex)
        {
            ReportListColumnValue[] singleDataRow;

            // Index 0 always appends a fresh row of DataColumnCount empty cells, even if the last
            // row is incomplete, so values must be added row by row starting at column 0.
            if (columnIndex == 0)
            {
                singleDataRow = new ReportListColumnValue[DataColumnCount];
                DataRows.Add(singleDataRow);
            }
            else
            {
                // Any other index writes into the most recent row; before the first row exists,
                // Last throws InvalidOperationException.
                singleDataRow = DataRows.Last();
            }
            return singleDataRow;
        }

        // ----------------------------------------

        private void FillDataColumnInDataRow<TData>(ReportListColumnValue[] currentDataRow, int columnIndex, TData data)
        {
            if (currentDataRow == null)
                throw new ArgumentNullException("currentDataRow", "currentDataRow is <null>");

            // create a new column value element?
            if (currentDataRow[columnIndex] == null)
            {
                // An empty cell gets a new value object recording TData as ValueType:
                // AddColumnValue(1, 42) stores 42 with ValueType Int32.
                currentDataRow[columnIndex] = new ReportListColumnValue
                {
                    Position = columnIndex,
                    Value = data,
                    ValueType = typeof(TData)
                };
            }
            else
            {
                // replace values ...
                currentDataRow[columnIndex].Position = columnIndex;
                // An existing cell is updated in place, so adding to the same column twice keeps
                // only the second value and its type.
                currentDataRow[columnIndex].Value = data;
                currentDataRow[columnIndex].ValueType = typeof(TData);
            }
        }
        #endregion
    }
}
