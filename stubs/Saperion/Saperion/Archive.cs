// Stand-in for the archive server (Saperion): the archive's storage, i.e. the PostgreSQL DMS database
// (connection string from PELDEREL_DMS_DB) and the folder of element files (PELDEREL_ARCHIVE_DIR),
// and the session of this work station (the logged-in user, kept in the database like a running client).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Npgsql;

namespace Saperion
{
    internal static class Archive
    {
        private const string DefaultConnectionString = "Host=127.0.0.1;Username=dms;Password=dms;Database=dms";

        internal static string ConnectionString => Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? DefaultConnectionString;

        internal static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("PELDEREL_ARCHIVE_DIR");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Path.GetTempPath(), "PelderelArchive");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>This work station: one archive client session per machine and OS user.</summary>
        internal static string Station => Environment.MachineName + "\\" + Environment.UserName;

        /// <summary>Runs a statement whose values are @p0, @p1 ... and returns its rows, columns by name (any case).</summary>
        internal static List<Dictionary<string, object>> Query(string sql, params object[] args)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
            }
            return rows;
        }

        internal static int Execute(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
                return command.ExecuteNonQuery();
        }

        internal static object Scalar(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
            {
                object value = command.ExecuteScalar();
                return value is DBNull ? null : value;
            }
        }

        internal static string Text(object value)
        {
            return value == null ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static string Hash(string password)
        {
            using (var sha = SHA256.Create())
            {
                var hex = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        internal static string NewHexUid()
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        /// <summary>Name of the user logged in at this station, empty when none.</summary>
        internal static string CurrentUserName => Text(Scalar("select user_name from sap_session where station = @p0", Station));

        internal static string CurrentUserFullName => Text(Scalar("select coalesce(full_name, name) from sap_user where upper(name) = upper(@p0)", CurrentUserName));

        internal static int CurrentClient => Convert.ToInt32(Scalar("select client from sap_session where station = @p0", Station) ?? 0);

        internal static void RequireLogin()
        {
            if (CurrentUserName.Length == 0)
                throw new InvalidOperationException("Not logged in to the archive.");
        }

        private static NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] args)
        {
            var command = new NpgsqlCommand(sql, connection);
            for (int i = 0; args != null && i < args.Length; i++)
                command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return command;
        }
    }
}
