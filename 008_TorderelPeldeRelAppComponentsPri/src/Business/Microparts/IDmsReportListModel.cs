/*
 * The table of a report dialog: column headers and rows of cell values, filled column by column.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using System;
    using System.Collections.Generic;

    public interface IDmsReportListModel
    {
        IEnumerable<ReportListColumnHeader> ColumnHeaders { get; }

        IEnumerable<ReportListColumnValue[]> ColumnValues { get; }

        void InitializeDataColumns(int numberOfColumns);

        void AddColumnHeader(int position, string caption, Type typeOfData = null, object tag = null);

        void SetColumnHeader(int columnIndex, string columnTitle, Type typeOfData = null, object tag = null);

        void AddColumnValue<TData>(int columnIndex, TData data);
    }
}
