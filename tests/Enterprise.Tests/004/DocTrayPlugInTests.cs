/*
 * Joins the document-tray plug-in to a tray host and checks what it offers: import folders read
 * from the archive client's settings table, and a live-OCR target. The constructor writes fixed
 * import-folder rows to the sap_ini table through Npgsql, keeps the previous values and logs in to
 * the archive client; Dispose writes the previous values back. Each test registers the
 * client-basis component in the config database as installed or not before building the host. The
 * second test also records framework messages from the trace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Npgsql;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow;
using Torderel.PeldeRel.Shared.Interfaces;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// The document-tray plug-in as its host joins it: loaded from the host's folder, connected,
    /// asked for its import folders and live-OCR targets.
    /// </summary>
    [Collection("Archive session")]
    public class DocTrayPlugInTests : IDisposable
    {
        // The archive client's import-folder settings (shared, as the README's import-folders.sql
        // writes them): each test sets its own and puts back what stood there.
        private static readonly string[] Rows =
        {
            "TORDEREL A_DocuImport", "Dir", "/tmp/p004/docs",
            "TORDEREL A_DocuImport", "Loeschen", "false",
            "TORDEREL A_DocuImport", "FileMaskImage", "*.PDF;*.Docx",
            "TORDEREL A_DocuImport", "Backup", "false",
            "TORDEREL A_ImageImport", "Dir", "/tmp/p004/images",
            "TORDEREL A_ImageImport", "Loeschen", "TRUE",
            "TORDEREL A_ImageImport", "FileMaskImage", "*.TIF",
            "TORDEREL A_ImageImport", "Backup", "True",
            "TORDEREL A_ImageImport", "BackupPath", "/tmp/p004/backup",
        };

        /// <summary>
        /// The rows as they stood before the constructor, in the same (section, key, value) layout,
        /// with null for rows that did not exist.
        /// </summary>
        private readonly string[] previous;

        public DocTrayPlugInTests()
        {
            // Execute both writes Rows and returns the old state, so Dispose can hand that state
            // back to Execute; a null value then deletes the row again.
            previous = Execute(Rows);
            // the plug-in reads its import folders in the archive client's session
            new Saperion.Application().Login("ADMIN", string.Empty);
        }

        public void Dispose()
        {
            Execute(previous);
        }

        [Fact]
        public void Connect_PublishesTheWorkItemAndOffersImportFoldersAndLiveOcr()
        {
            RegisterClientBasis(true);
            using (var host = new TrayHost())
            {
                Assert.Same(host.RootWorkItem, EnvironmentSupport.WorkItem);

                var folders = host.GetExtensions<IDocTrayImportExtension>().Single().GetPlugInImportFolders();
                // Folders come in row order, and the masks are split at semicolons and
                // lower-cased, so "*.PDF;*.Docx" becomes "*.pdf" and "*.docx".
                Assert.Equal(new[] { "/tmp/p004/docs", "/tmp/p004/images" }, folders.Select(f => f.Path));
                Assert.Equal(new[] { "*.pdf", "*.docx" }, folders[0].FileMasks);
                // With Loeschen false the originals are left alone, and with Backup false there is
                // no backup path. For the image folder, Loeschen TRUE moves the originals and
                // Backup True keeps the backup path, whatever the letter case of the value.
                Assert.Equal(ImportBehavior.LeaveOriginalDocumentsUntouched, folders[0].ImportBehavior);
                Assert.Null(folders[0].BackupPath);
                Assert.Equal(ImportBehavior.MoveOriginalDocuments, folders[1].ImportBehavior);
                Assert.Equal("/tmp/p004/backup", folders[1].BackupPath);

                // The listener is added to the root work item, where it receives the note from a
                // live-OCR result.
                var listener = host.RootWorkItem.Items.AddNew<OcrNoteListener>();
                var viewer = host.GetExtensions<IDocTrayViewerExtension>().Single();
                var target = viewer.GetLiveOcrTargets().Single().Key;
                // A result for an unknown target is dropped; only the offered target's result
                // reaches the listener, and the target stays offered afterwards.
                viewer.ProcessLiveOcrResult("another target", "ignored");
                Assert.Null(listener.LastNote);
                viewer.ProcessLiveOcrResult(target, "Rechnung 4711");
                Assert.Equal("Rechnung 4711", listener.LastNote);
                Assert.Single(viewer.GetLiveOcrTargets());
            }
        }

        [Fact]
        public void Connect_WithoutTheClientBasis_ShowsBothMessagesAndOffersNoImportFolders()
        {
            RegisterClientBasis(false);
            var messages = new MessageRecorder();
            System.Diagnostics.Trace.Listeners.Add(messages);
            try
            {
                using (var host = new TrayHost())
                {
                    // Connecting without the component shows these two messages in this order. It
                    // still publishes the work item, but offers no import folders.
                    Assert.Equal(new[] { "DKO10003", "DKO10002" }, messages.Shown);
                    Assert.Same(host.RootWorkItem, EnvironmentSupport.WorkItem);
                    Assert.Empty(host.GetExtensions<IDocTrayImportExtension>().Single().GetPlugInImportFolders());
                    // A later connection check fails and shows the second message once more.
                    Assert.False(host.RootWorkItem.Services.Get<CheckSaperionConnection>(true).CheckSaperionAccessSuccess(true));
                    Assert.Equal(new[] { "DKO10003", "DKO10002", "DKO10002" }, messages.Shown);
                }
            }
            finally
            {
                // Removed in finally so the recorder does not outlive this test.
                System.Diagnostics.Trace.Listeners.Remove(messages);
            }
        }

        private static void RegisterClientBasis(bool installed)
        {
            string store = Environment.GetEnvironmentVariable("PELDEREL_CONFIGDB");
            // An unset variable or a missing file leads to a fresh, empty config database in the
            // temp folder.
            if (string.IsNullOrEmpty(store) || !File.Exists(store))
            {
                store = Path.Combine(Path.GetTempPath(), "p004-configdb.xml");
                new XDocument(new XElement("ConfigDB")).Save(store);
                Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            }

            var configDb = XDocument.Load(store);
            // Any existing entry with this id is removed first, so the file holds exactly one
            // after the Add.
            configDb.Root.Elements("Component").Where(c => (string)c.Attribute("id") == "K0005201").Remove();
            configDb.Root.Add(new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", installed ? "true" : "false"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())));
            configDb.Save(store);
        }

        /// <summary>
        /// Sets each (section, key, value) row of the archive client's settings (a null value removes
        /// the row) and returns the rows as they stood before.
        /// </summary>
        private static string[] Execute(string[] rows)
        {
            // The clone keeps sections and keys; only each value slot is replaced by the value
            // read from the table.
            var before = (string[])rows.Clone();
            using (var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms"))
            {
                connection.Open();
                // Steps through triples: for the 27 strings of Rows, i runs 0, 3, … 24, covering
                // nine rows.
                for (int i = 0; i < rows.Length; i += 3)
                {
                    // ExecuteScalar gives null when no row matches, so a missing row is recorded
                    // as null.
                    before[i + 2] = Execute(connection, "select value from sap_ini where section = @p0 and key = @p1", rows, i) as string;
                    Execute(connection, "delete from sap_ini where section = @p0 and key = @p1", rows, i);
                    // Delete, then a conditional insert: a null value leaves the row deleted, and
                    // any other value is stored fresh.
                    Execute(connection, "insert into sap_ini (section, key, value) select @p0, @p1, @p2 where @p2 is not null", rows, i);
                }
            }

            return before;
        }

        private static object Execute(NpgsqlConnection connection, string sql, string[] rows, int i)
        {
            using (var command = new NpgsqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("p0", rows[i]);
                command.Parameters.AddWithValue("p1", rows[i + 1]);
                // p2 gets an explicit text type so the statements still have a type for it when
                // its value is DBNull.
                command.Parameters.Add(new NpgsqlParameter("p2", NpgsqlTypes.NpgsqlDbType.Text) { Value = (object)rows[i + 2] ?? DBNull.Value });
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The messages the framework's message manager puts out (to the trace, with no user at the screen).
        /// </summary>
        private sealed class MessageRecorder : System.Diagnostics.TraceListener
        {
            public List<string> Shown { get; } = new List<string>();

            /// <summary>
            /// Only whole lines are examined; partial writes are dropped.
            /// </summary>
            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                // Keeps only the leading message id: "DKO10002: text" adds "DKO10002", and lines
                // without that prefix add nothing.
                var match = System.Text.RegularExpressions.Regex.Match(message ?? string.Empty, "^(DKO[0-9]+): ");
                if (match.Success)
                    Shown.Add(match.Groups[1].Value);
            }
        }
    }
}
