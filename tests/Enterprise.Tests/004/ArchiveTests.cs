/*
 * Runs the tray host's index mask end to end against a PostgreSQL DMS database, named by
 * PELDEREL_DMS_DB or a local default, and checks the rows that filing leaves behind. Each test
 * first rebuilds its setting through NewTray: configuration store, example data folder, DMS users
 * script and a restarted tray process. The constructor saves the sys_torderel row and switches it
 * to master-data system 1 with the GUID assignment done, and Dispose writes the saved values back.
 * The shared xUnit collection keeps these tests from running in parallel with the association mask
 * tests, which use the same database and process-wide variables. One case files for client 10001
 * and checks the archive row and task; the other leaves out the employee and expects DKO10012 with
 * nothing filed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Npgsql;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Business;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// Filing a tray document with the tax-consultancy mask on the example master data and
    /// DMS users that the README hands the host, with its follow-up task.
    /// </summary>
    [Collection("Archive session")]
    public class ArchiveTests : IDisposable
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms";
        /// <summary>
        /// Holds stammdaten and guid_id_abgleich in select order; both stay null when the table has
        /// no row.
        /// </summary>
        private readonly object[] systemRow = new object[2];

        /// <summary>
        /// Filing brings a client that the DMS does not hold yet over from the master data, which the
        /// DMS system row allows once it names the master-data system (classic) with the GUID
        /// assignment done; a freshly loaded database has neither. Each test puts the row back.
        /// </summary>
        public ArchiveTests()
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var command = new NpgsqlCommand("select stammdaten, guid_id_abgleich from sys_torderel", connection))
            {
                connection.Open();
                // Only the first row is read; with an empty table systemRow keeps its nulls.
                using (var reader = command.ExecuteReader())
                    if (reader.Read())
                        reader.GetValues(systemRow);
            }

            SetSystemRow(1, true);
        }

        public void Dispose()
        {
            // Writes back exactly what was read, nulls included, so the row is as it was before
            // the test.
            SetSystemRow(systemRow[0], systemRow[1]);
        }

        [Fact]
        public void Archive_FilesTheDocumentIntoTheArchiveWithItsIndexValues()
        {
            var example = NewTray();
            // The client is not in the DMS yet: filing brings it over from the master data on demand,
            // into its company, which the master-data transfer has brought into the DMS.
            Execute("delete from n_mandant where mandant_guid = @guid", "6f1c2a10-0000-4000-8000-000000010001");
            var companies = new DataTransferOptions { CompaniesAndStructures = true };
            // Only the company with this GUID is transferred, which gives the client a company to
            // be filed into.
            companies.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(new Guid("11111111-0000-0000-0000-000000000001"));
            // The transfer runs through a WorkItem of its own, separate from the tray host created
            // below.
            AppComponentsServices.AddTo(new WorkItem()).Services.Get<IMasterDataTransferManager>(true).ExecuteMasterDataTransfer(null, companies, new DataTransferResult());
            var file = Path.Combine(Path.GetTempPath(), "p004-archive.pdf");
            // A minimal PDF header is enough content; a leftover .index.xml is deleted so the mask
            // starts without saved index values.
            File.WriteAllText(file, "%PDF-1.4");
            File.Delete(file + ".index.xml");
            // An eight-character random suffix makes the topic unique, so the lookup by betreff
            // below finds only this run's row.
            var topic = "Bescheid " + Guid.NewGuid().ToString("N").Substring(0, 8);

            var messages = new StringWriter();
            // Trace output is captured so a failed Archive can report the host's messages in the
            // assertion text.
            var recorder = new System.Diagnostics.TextWriterTraceListener(messages);
            System.Diagnostics.Trace.Listeners.Add(recorder);
            using (var host = new TrayHost())
            using (var form = new System.Windows.Forms.Form())
            {
                var workspace = new DeckWorkspace();
                form.Controls.Add(workspace);
                var provider = host.ShowIndexMask("IndexMaskProvider", workspace, new MessageListener());
                form.Show();
                var document = host.OpenDocument(file);
                provider.ShowIndex(document);
                // The presentation is reached through the provider's WorkItem state under this
                // key; the cast requires the provider to be a WorkItem.
                var presentation = (IIndexMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"];
                // Client 10001 is what the archive row must carry afterwards; employee 4711 is the
                // responsible person that the second case leaves out.
                presentation.SelectedClientNumber = 10001;
                presentation.SelectedBereich = "1";
                presentation.SelectedDocumentStatus = "1";
                presentation.SelectedEmployee = 4711;
                presentation.Topic = topic;
                ((Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask.IndexMaskPresentation)presentation).CreateTaskLinks = true;

                // Archive returns the documents it filed, so a count of 1 means this document was
                // filed.
                var archived = provider.Archive(new List<ITrayDocument> { document });

                // The listener comes off before the assertion, so its message text is complete and
                // later tests do not write into it.
                System.Diagnostics.Trace.Listeners.Remove(recorder);
                form.Close();
                Assert.True(archived.Count == 1, "not archived: " + messages);
            }

            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var command = new NpgsqlCommand("select mandant_nr from i_archiv where betreff = @betreff", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("betreff", topic);
                // The archive row for this topic must carry the client number as text.
                Assert.Equal("10001", command.ExecuteScalar());
                // The same command is reused: the betreff parameter stays attached and now matches
                // document_title.
                command.CommandText = "select client_uid from doctray_task where document_title = @betreff";
                // The task's client_uid is the GUID deleted at the start, which shows the client
                // was brought over again and linked.
                Assert.Equal("6f1c2a10-0000-4000-8000-000000010001", command.ExecuteScalar());
            }
        }

        [Fact]
        public void Archive_WithoutADmsUserAsResponsible_TellsThePersonAndFilesNothing()
        {
            NewTray();
            var file = Path.Combine(Path.GetTempPath(), "p004-archive-nouser.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            File.Delete(file + ".index.xml");
            var messages = new StringWriter();
            var recorder = new System.Diagnostics.TextWriterTraceListener(messages);
            System.Diagnostics.Trace.Listeners.Add(recorder);
            using (var host = new TrayHost())
            using (var workspace = new DeckWorkspace())
            {
                var provider = host.ShowIndexMask("IndexMaskProvider", workspace, new MessageListener());
                var document = host.OpenDocument(file);
                provider.ShowIndex(document);
                var presentation = (IIndexMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"];
                presentation.SelectedClientNumber = 10001;
                presentation.SelectedBereich = "1";
                presentation.SelectedDocumentStatus = "1";
                presentation.Topic = "Bescheid";

                // SelectedEmployee is never set, so Archive is expected to file nothing and return
                // an empty list.
                Assert.Empty(provider.Archive(new List<ITrayDocument> { document }));
            }

            // Without a user at the screen the message box goes to the trace.
            System.Diagnostics.Trace.Listeners.Remove(recorder);
            Assert.Contains("DKO10012", messages.ToString());
        }

        /// <summary>
        /// The README's configuration, data service and DMS users; each test starts as a new tray.
        /// </summary>
        private static string NewTray()
        {
            // Example resolves the stubs folder from this source file's location.
            var example = Example();
            // Points the data service at the example data below the stubs folder.
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", Path.Combine(example, "Torderel.Sdd", "example"));
            var store = Path.Combine(Path.GetTempPath(), "p004-archive-configdb.xml");
            // The store names EO, K0005198 and K0005201 with the temp folder as their paths, marks
            // K0005201 installed, and overwrites the same temp file on each call.
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "EO")),
                new XElement("Component", new XAttribute("id", "K0005198"), new XAttribute("logPath", Path.GetTempPath()), new XAttribute("configPath", Path.GetTempPath())),
                new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())))).Save(store);
            // Points the process at this store, as TestConfigDb does for the 003 tests.
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            // The users script runs whole as one command without parameters.
            Execute(File.ReadAllText(Path.Combine(example, "DocTrayHost", "example", "dms-users.sql")));
            // The restart comes after the store, data folder and users are in place, so the tray
            // starts from them.
            TrayProcess.Restart();
            return example;
        }

        /// <summary>
        /// CallerFilePath fills source with this file's own path, so the stubs folder is found in
        /// the source tree, not the output folder.
        /// </summary>
        private static string Example([CallerFilePath] string source = "")
        {
            // From tests/Enterprise.Tests/004/ArchiveTests.cs, the folder is 004; three levels up
            // is the folder holding tests, and stubs sits below it.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs"));
        }

        private static void SetSystemRow(object masterDataSystem, object guidAssignmentDone)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var command = new NpgsqlCommand("update sys_torderel set stammdaten = @system, guid_id_abgleich = @done", connection))
            {
                connection.Open();
                // Null becomes DBNull, and the explicit types let a DBNull value still bind as
                // integer or boolean.
                command.Parameters.Add(new NpgsqlParameter("system", NpgsqlTypes.NpgsqlDbType.Integer) { Value = masterDataSystem ?? DBNull.Value });
                command.Parameters.Add(new NpgsqlParameter("done", NpgsqlTypes.NpgsqlDbType.Boolean) { Value = guidAssignmentDone ?? DBNull.Value });
                command.ExecuteNonQuery();
            }
        }

        private static void Execute(string sql, string guid = null)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                // The guid is bound as @guid only when given; other statements run as plain text.
                if (guid != null)
                    command.Parameters.AddWithValue("guid", guid);
                command.ExecuteNonQuery();
            }
        }
    }
}
