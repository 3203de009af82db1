/*
 * Reads rows of the DMS user table XSUSR_Schema on a connection the caller hands in.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.DmsDbTableAdapters
{
    public class XSUSR_SchemaTableAdapter : IDisposable
    {
        public DbConnection Connection { get; set; }

        /// <summary>
        /// Adds the users with the personnel number pnr to the table and returns how many were added.
        /// </summary>
        public int FillBy(DataTable dataTable, string pnr)
        {
            using (DbCommand command = this.Connection.CreateCommand())
            {
                command.CommandText = "SELECT * FROM xsusr_schema WHERE pnr = @pnr";
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "pnr";
                parameter.Value = (object)pnr ?? DBNull.Value;
                command.Parameters.Add(parameter);
                int before = dataTable.Rows.Count;
                using (DbDataReader reader = command.ExecuteReader())
                {
                    dataTable.Load(reader);
                }

                return dataTable.Rows.Count - before;
            }
        }

        public void Dispose()
        {
        }
    }
}
