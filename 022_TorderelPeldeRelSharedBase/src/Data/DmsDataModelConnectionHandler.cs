/*
 * One open connection to the DMS database with a transaction begun on it. Dispose commits the
 * transaction and closes the connection; Rollback undoes what was done so far.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System.Data.Common;
    using Npgsql;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

    /// <summary>
    /// Owns one Npgsql connection and its transaction; everything run through CreateCommand shares
    /// that transaction.
    /// </summary>
    public sealed class DmsDataModelConnectionHandler : IDmsDataModelConnectionHandler
    {
        private readonly NpgsqlConnection _connection;
        private NpgsqlTransaction _transaction;

        public DmsDataModelConnectionHandler(string connectionString)
        {
            _connection = new NpgsqlConnection(connectionString);
            _connection.Open();
            // The transaction is begun at once, so no command created here runs outside it.
            _transaction = _connection.BeginTransaction();
        }

        public DbConnection SqlConnection
        {
            get { return _connection; }
        }

        public DbTransaction SqlTransaction
        {
            get { return _transaction; }
        }

        public DbCommand CreateCommand(string sql, params object[] parameterValues)
        {
            DbCommand command = _connection.CreateCommand();
            // Npgsql requires a command's transaction to belong to its connection; this binds the
            // command to the handler's own.
            command.Transaction = _transaction;
            command.CommandText = sql;
            for (int i = 0; i < parameterValues.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                // Parameters are named p0, p1 and so on, matching the @p0 markers in the SQL.
                // Nulls become DBNull and enums become int.
                parameter.ParameterName = "p" + i;
                parameter.Value = DmsDataModelMapping.ToDatabaseValue(parameterValues[i]);
                command.Parameters.Add(parameter);
            }

            return command;
        }

        public void Rollback()
        {
            if (_transaction != null)
            {
                _transaction.Rollback();
                // Clearing the field makes a later Dispose skip the commit and a second Rollback
                // do nothing.
                _transaction = null;
            }
        }

        public void Dispose()
        {
            if (_transaction != null)
            {
                // Whatever was not rolled back is committed here, even when the using block is
                // left by an exception.
                _transaction.Commit();
                _transaction = null;
            }

            _connection.Dispose();
        }
    }
}
