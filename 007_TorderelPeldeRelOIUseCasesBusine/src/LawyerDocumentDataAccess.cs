/*
 * Writes the document data the lawyer program handed over into the DMS database (table
 * u_ra_dokument, one row per case file and document).
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    using System;
    using System.Data.Common;
    using System.Linq;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

    internal static class LawyerDocumentDataAccess
    {
        /// <summary>
        /// The row is keyed by aktennummer: the code first tries an update and inserts only when no
        /// row matched. A null document, or one with a null or empty CaseFileNumber, throws
        /// ArgumentNullException before the database is touched.
        /// </summary>
        public static void UpdateLawyerDocument(LawyerDocument document)
        {
            if (string.IsNullOrEmpty(document?.CaseFileNumber))
            {
                throw new ArgumentNullException(nameof(document), "NO lawyer document with case-file-number given!");
            }
            // Attributes are flattened to "name=value" pairs joined by ";", using each attribute's
            // LocalName. For example, a="1" and b="x" become "a=1;b=x", and no attributes give an
            // empty string.
            string attributes = string.Join(";", document.Attributes.Select(a => a.LocalName + "=" + a.Value));
            using (var connectionHandler = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>().GetConnectionHandler())
            using (DbCommand command = connectionHandler.SqlConnection.CreateCommand())
            {
                // The command joins the handler's transaction, so the update or insert commits or
                // rolls back with the rest of that transaction.
                command.Transaction = connectionHandler.SqlTransaction;
                command.CommandText = "update u_ra_dokument set attribute = @attribute, geaendert = current_timestamp where aktennummer = @aktennummer";
                AddParameter(command, "@aktennummer", document.CaseFileNumber);
                AddParameter(command, "@attribute", attributes);
                // A count of zero means no row exists yet for this case file. The same command and
                // its two parameters are then reused for the insert, and the database clock sets
                // geaendert in both cases.
                if (command.ExecuteNonQuery() == 0)
                {
                    command.CommandText = "insert into u_ra_dokument (aktennummer, attribute, geaendert) values (@aktennummer, @attribute, current_timestamp)";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The command creates the parameter itself, so it matches the connection's provider. Names
        /// keep their "@" prefix to match the SQL text.
        /// </summary>
        private static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
