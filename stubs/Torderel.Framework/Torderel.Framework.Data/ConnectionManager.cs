// Stand-in for Torderel.Framework (data): every configured connection goes to the DMS database of
// this machine, a PostgreSQL database named by the environment variable PELDEREL_DMS_DB (default
// Host=127.0.0.1;Username=dms;Password=dms;Database=dms), opened through Npgsql.
using System;
using System.Collections.Generic;
using System.Data.Common;
using Npgsql;

namespace Torderel.Framework.Data
{
    public class ConnectionManager : IConnectionManager
    {
        private sealed class TorderelSqlConnection : ITorderelSqlConnection
        {
            public TorderelSqlConnection(string key, DbConnection connection)
            {
                Key = key;
                Connection = connection;
            }

            public string Key { get; private set; }

            public DbConnection Connection { get; private set; }
        }

        private readonly Dictionary<string, ITorderelSqlConnection> _connections = new Dictionary<string, ITorderelSqlConnection>(StringComparer.OrdinalIgnoreCase);

        public static string ConnectionString
        {
            get { return System.Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms"; }
        }

        public bool ContainsKey(string key)
        {
            lock (_connections)
                return _connections.ContainsKey(key);
        }

        public void AddNew(ConnectionConfiguration configuration)
        {
            lock (_connections)
                _connections.Add(configuration.Key, new TorderelSqlConnection(configuration.Key, new NpgsqlConnection(ConnectionString)));
        }

        public ITorderelSqlConnection Get(string key)
        {
            lock (_connections)
            {
                ITorderelSqlConnection connection;
                if (!_connections.TryGetValue(key, out connection))
                    throw new KeyNotFoundException("No connection is configured under " + key + ".");
                return connection;
            }
        }
    }
}
