/*
 * Reads a column of a list row by name; null when the row's table has no such column or the cell
 * is empty.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers.DataRowExtension
{
    using System;
    using System.Data;

    public static class DataRowExtensions
    {
        public static object GetValue(this DataRow row, string columnName)
        {
            if (row == null || !row.Table.Columns.Contains(columnName) || row[columnName] == DBNull.Value)
            {
                return null;
            }

            return row[columnName];
        }
    }
}
