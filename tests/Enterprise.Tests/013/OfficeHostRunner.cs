/*
 * Starts the host executable under Mono as a child process and returns what it printed, after
 * pointing it at a copy of the repository's configuration database file rewritten for this
 * machine. It also writes setup values into the sap_ini table of the PostgreSQL database, and
 * tests change the add-in's settings between runs through these values. Each Run logs in to the
 * archive client first, builds a fresh ConfigDB.xml and waits up to two minutes for the host.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Npgsql;

namespace Enterprise.Tests.P013
{
    /// <summary>
    /// Starts the Office host stand-in as a person does (README): its own process, the configuration
    /// database of the repository with the Office integration's settings folder.
    /// </summary>
    public static class OfficeHostRunner
    {
        /// <summary>The Office integration's user settings folder (K0000180): a settings file there wins over the central one.</summary>
        public static readonly string UserConfigFolder = Path.Combine(Path.GetTempPath(), "oi-tests-user");

        public static string WorkFolder(string name)
        {
            // Any earlier content is deleted, so each call returns an empty folder; calling twice
            // with one name wipes the files of the first call.
            string folder = Path.Combine(Path.GetTempPath(), "oi-tests", name);
            if (Directory.Exists(folder)) { Directory.Delete(folder, true); }
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Run(out int exitCode, params string[] arguments)
        {
            // log in to the archive client first, as the README's first step does: the add-in works in its session
            new Saperion.Application().Login("ADMIN", string.Empty);
            // Each argument is wrapped in double quotes so paths and texts with spaces stay a
            // single argument.
            var start = new ProcessStartInfo("mono", "OfficeHost.exe " + string.Join(" ", Array.ConvertAll(arguments, a => "\"" + a + "\"")))
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // MONO_IOMAP=all lets Mono resolve Windows-style paths, with backslashes and any
            // letter case.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["PELDEREL_CONFIGDB"] = ConfigDb();
            using (Process process = Process.Start(start))
            {
                // Standard error is read asynchronously while standard output is read to its end,
                // so neither pipe can fill up and block the child.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                // A host still running after 120 seconds is killed instead of hanging the test.
                if (!process.WaitForExit(120000)) { process.Kill(); }
                exitCode = process.ExitCode;
                // Output and error text are joined, error last, so tests can search both at once.
                return output + error.Result;
            }
        }

        public static void SetSetup(string application, string key, string value)
        {
            // A null value deletes the key; any other value is inserted, or replaces the stored
            // one through ON CONFLICT on (section, key). For example, SetSetup("Excel",
            // "Language", "English") writes key Language in section MsOffice.Excel.Setup.
            Execute(value == null
                ? "delete from sap_ini where section = @p0 and key = @p1"
                : "insert into sap_ini (section, key, value) values (@p0, @p1, @p2) on conflict (section, key) do update set value = excluded.value",
                "MsOffice." + application + ".Setup", key, value);
        }

        private static void Execute(string sql, string section, string key, string value)
        {
            using (var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms"))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("p0", section);
                command.Parameters.AddWithValue("p1", key);
                // ADO.NET expects DBNull.Value rather than null for a missing value; the delete
                // statement does not use p2.
                command.Parameters.AddWithValue("p2", (object)value ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        private static string ConfigDb([CallerFilePath] string thisFile = null)
        {
            // CallerFilePath supplies this source file's path at compile time, and three folders
            // up from its folder is taken as the repository root holding config/ConfigDB.xml.
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", ".."));
            string folder = WorkFolder("configdb");
            string file = Path.Combine(folder, "ConfigDB.xml");
            // progPath is replaced first because progPath="bin" also contains Path="bin", which
            // the next, broader replacement would otherwise rewrite; the rest send other "bin"
            // paths to the fresh work folder, put paths starting with 0 under the root, and add
            // userConfigPath to component K0000180.
            File.WriteAllText(file, File.ReadAllText(Path.Combine(root, "config", "ConfigDB.xml"))
                .Replace("progPath=\"bin\"", "progPath=\"" + AppDomain.CurrentDomain.BaseDirectory + "\"")
                .Replace("Path=\"bin\"", "Path=\"" + folder + "\"")
                .Replace("Path=\"0", "Path=\"" + root + "/0")
                .Replace("<Component id=\"K0000180\"", "<Component id=\"K0000180\" userConfigPath=\"" + UserConfigFolder + "\""));
            return file;
        }
    }
}
