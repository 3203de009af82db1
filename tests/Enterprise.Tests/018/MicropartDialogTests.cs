/*
 * Drives the application components' dialogs through their real WinForms views. A test first arms
 * WhenShown, which polls with a WinForms timer for the dialog, and then calls the service that
 * shows it. The callback fills controls, clicks buttons and sets DialogResult, which closes the
 * window and lets the service call return. Controls are found by type, button text or
 * DisplayMember through Combo, ButtonOf and Taken. The multi-index tests insert their own client
 * under a per-instance number, which Dispose deletes before restoring the environment. The report
 * and debtor tests undo their own rows in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.Presentation.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Presentation.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.Presentation.NoteDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Xunit;

namespace Enterprise.Tests.P018
{
    /// <summary>
    /// The dialogs of the application components: multi-index, data browse from the multi-index
    /// window, report list export and the note behind 009's notice; a timer plays the
    /// user in the shown window. The multi-index tests offer a client of their own.
    /// </summary>
    [Collection("P018")]
    public class MicropartDialogTests : IDisposable
    {
        /// <summary>
        /// Seven characters: "18" plus a number in 10000..99999, e.g. "1812345". xUnit creates a
        /// new instance per test, so each test has its own number.
        /// </summary>
        private readonly string _clientNumber = "18" + (10000 + DateTime.Now.Ticks % 90000);

        public void Dispose()
        {
            MasterDataTestEnvironment.Execute("DELETE FROM N_MANDANT WHERE MANDANT_NR = @p0", _clientNumber);
            MasterDataTestEnvironment.Restore();
        }

        /// <summary>
        /// Inserts a client with this instance's number and returns its built name, which the tests
        /// then search for or expect in the list.
        /// </summary>
        private string AddClient()
        {
            var client = DmsServiceProvider.GetDto<IClient>();
            client.Number = _clientNumber;
            client.Name = "P18 Mandant " + _clientNumber;
            DmsServiceProvider.GetService<IClientPersistenceService>().InsertClient(client);
            return client.Name;
        }

        /// <summary>
        /// Finds the first ComboBox inside any Panel of the view. fields true picks the one whose
        /// DisplayMember is "DisplayName", which holds MultiIndexField items; false picks the other
        /// one, where the value is typed. First throws if no such box exists.
        /// </summary>
        private static ComboBox Combo(Form view, bool fields)
        {
            return view.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<ComboBox>()).First(combo => (combo.DisplayMember == "DisplayName") == fields);
        }

        private static Button ButtonOf(Form view, string text)
        {
            return view.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<Button>()).First(button => button.Text == text);
        }

        /// <summary>
        /// Reads the second column of every row of the view's single ListView. Single throws if the
        /// view has no ListView or more than one.
        /// </summary>
        private static string[] Taken(Form view)
        {
            return view.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();
        }

        /// <summary>
        /// Arms WhenShown before the blocking ShowMultiIndexMask call. BeginInvoke queues the steps
        /// on the window's message loop, so they run after the timer tick has returned.
        /// </summary>
        private static void ShowMultiIndexMask(Action<MultiIndexDialogView> user)
        {
            WhenShown<MultiIndexDialogView>(view => view.BeginInvoke(new Action(() =>
            {
                var fields = Combo(view, true);
                // Every test starts from the MANDANT_NR field; if it is not offered, First throws
                // inside the callback.
                fields.SelectedItem = fields.Items.Cast<MultiIndexField>().First(field => field.PhysicalName == "MANDANT_NR");
                user(view);
                // Cancel closes the window, which is why ShowMultiIndexMask is expected to return
                // false.
                view.DialogResult = DialogResult.Cancel;
            })));
            Assert.False(DmsServiceProvider.GetService<IDmsMultiIndexDialogService>().ShowMultiIndexMask(new MultiIndexRequestData { ArchiveName = "I_ARCHIV", SelectedDocumentsCount = 1 }));
        }

        /// <summary>
        /// Polls every 200 ms for a visible TForm with a created handle. The WinForms timer ticks
        /// on the thread's message loop, which keeps running while a dialog is shown. The callback
        /// runs only when the same form is found on two ticks in a row, so it waits at least one
        /// interval after the form appears. The timer stops before the callback, so the callback
        /// runs at most once.
        /// </summary>
        private static void WhenShown<TForm>(Action<TForm> user) where TForm : Form
        {
            var timer = new Timer { Interval = 200 };
            TForm seen = null;
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && f.IsHandleCreated);
                if (form != null && form == seen)
                {
                    timer.Stop();
                    user(form);
                }

                seen = form;
            };
            timer.Start();
        }

        /// <summary>
        /// Replaces the folder chooser. It returns Folder whatever description or start path is
        /// passed, so the export writes into the test's own temp folder without asking.
        /// </summary>
        private sealed class FolderOf : IDmsFolderBrowserService
        {
            public string Folder;

            public string GetDestinationPath(string description, string startPath)
            {
                return Folder;
            }
        }

        [Fact]
        public void BrowsingFromTheMultiIndexWindowTakesTheClientFoundBySearch()
        {
            MasterDataTestEnvironment.Prepare();
            string name = AddClient();
            string browsed = null;
            string[] taken = null;
            ShowMultiIndexMask(view =>
            {
                WhenShown<DataBrowseView>(browse =>
                {
                    browse.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<TextBox>()).Single().Text = name;
                    ButtonOf(browse, "Suchen").PerformClick();
                    browse.DialogResult = DialogResult.OK;
                });
                ButtonOf(view, "...").PerformClick();
                browsed = Combo(view, false).Text;
                ButtonOf(view, "Übernehmen").PerformClick();
                taken = Taken(view);
            });

            Assert.Equal(_clientNumber, browsed);
            Assert.Contains(name, taken);
        }

        [Fact]
        public void ReportListExportsHtmlAndCsvWithUnfilledCellsEmpty()
        {
            var workItem = MasterDataTestEnvironment.Prepare();
            // the export folder is read from the archive client's settings, in its session
            new Saperion.Application().Login("ADMIN", string.Empty);
            var report = workItem.Services.Get<Torderel.Framework.WorkItemModel.IWorkItemManager>(true).GetWorkItem<IDmsReportDialogWorkItem>(workItem);
            report.AsWorkItem().Run();
            // Two columns. Row one is filled in both columns, row two only in column 0, which
            // leaves its second cell unfilled.
            report.Initialize(2);
            report.SetColumnHeaderText(0, "Dokument");
            report.SetColumnHeaderText(1, "Ergebnis");
            report.AddColumnData(0, "Rechnung <4711>");
            report.AddColumnData(1, "abgelegt");
            report.AddColumnData(0, "Bescheid");
            // Ticks make the folder name unique, so the single .csv and .htm file found afterwards
            // can only come from this export.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p018-export-" + DateTime.Now.Ticks)).FullName;
            // The registered folder browser is removed from the report's own work item before the
            // fixed one is added.
            report.AsWorkItem().Services.Remove<IDmsFolderBrowserService>();
            report.AsWorkItem().Services.Add<IDmsFolderBrowserService>(new FolderOf { Folder = folder });
            // The export keeps its folder as the archive client's MultiSelectLog/LastPath; the person's own stays.
            const string LastPath = "SELECT value FROM sap_ini WHERE lower(section) = 'multiselectlog' AND lower(key) = 'lastpath'";
            // Execute returns the current value, or null when the setting is absent, so the
            // finally block knows whether to put one back.
            object lastPath = MasterDataTestEnvironment.Execute(LastPath);
            try
            {
                report.AsWorkItem().Services.Get<IDmsReportListExportService>(true).ExportReportList(false);
                Assert.Equal(folder, MasterDataTestEnvironment.Execute(LastPath));
            }
            finally
            {
                // Deletes every case variant of the key and reinserts the saved value, so the
                // setting ends as it was before the export.
                MasterDataTestEnvironment.Execute("DELETE FROM sap_ini WHERE lower(section) = 'multiselectlog' AND lower(key) = 'lastpath'");
                if (lastPath != null)
                {
                    MasterDataTestEnvironment.Execute("INSERT INTO sap_ini (section, key, value) VALUES ('MultiSelectLog', 'LastPath', @p0)", lastPath);
                }
            }

            string csv = File.ReadAllText(Directory.GetFiles(folder, "*.csv").Single());
            Assert.Contains("Rechnung <4711>;abgelegt", csv);
            // Row two has only column 0, so its line ends right after the separator.
            Assert.Contains("Bescheid;" + Environment.NewLine, csv);
            // In the HTML file the angle brackets of the first cell are written as entities.
            Assert.Contains("Rechnung &lt;4711&gt;", File.ReadAllText(Directory.GetFiles(folder, "*.htm*").Single()));
        }

        [Fact]
        public void DebtorBrowseListShowsADebtorWithoutClientNumberWithAnEmptyOne()
        {
            var workItem = MasterDataTestEnvironment.Prepare();
            string name = "P18 Debitor " + _clientNumber;
            // Two debtors share the test name as description and as id prefix (name||'1',
            // name||'2'). 70001 carries the client number and 70002 a NULL one; @p0 is bound once
            // and used in both rows.
            MasterDataTestEnvironment.Execute("INSERT INTO n_debkred (debkred_id, debkred_nr, debkred_bez, debkred_mandantnr, sysindexstate) VALUES (@p0 || '1', '70001', @p0, @p1, 0), (@p0 || '2', '70002', @p0, NULL, 0)", name, _clientNumber);
            try
            {
                var rows = workItem.Services.Get<IDataBrowseDebCredReader>(true).ReadBrowseDebCred(name);
                // The reader turns the client number into an int, e.g. 1812345 for "1812345", and
                // yields null where the column is NULL.
                Assert.Equal(int.Parse(_clientNumber), rows.Single(row => row.DebCredNumber == "70001").ClientNumber);
                Assert.Null(rows.Single(row => row.DebCredNumber == "70002").ClientNumber);
            }
            finally
            {
                MasterDataTestEnvironment.Execute("DELETE FROM n_debkred WHERE debkred_bez = @p0", name);
            }
        }

        [Fact]
        public void ReportListTakesTheColumnHeadersSetLastColumnFirst()
        {
            MasterDataTestEnvironment.Prepare();
            var report = DmsServiceProvider.GetService<IDmsReportDialogService>();
            // Opens a two-column report and sets header 1 before header 0. Every call, and the
            // close, must report success.
            Assert.True(report.Init("P18_MAKRO", 2));
            Assert.True(report.SetColHeaderText(1, "Status"));
            Assert.True(report.SetColHeaderText(0, "Dokument"));
            Assert.True(report.CloseReport());
        }

        [Fact]
        public void MultiIndexDialogTakesATypedClientWithItsDependentFieldsAndRefusesAnUnknownOne()
        {
            MasterDataTestEnvironment.Prepare();
            string name = AddClient();
            string[] offered = null, refused = null, taken = null;
            ShowMultiIndexMask(view =>
            {
                offered = Combo(view, true).Items.Cast<MultiIndexField>().Select(field => field.PhysicalName).ToArray();
                var value = Combo(view, false);
                // SelectedIndex -1 drops any selected item, so the typed Text is what Übernehmen
                // takes.
                value.SelectedIndex = -1;
                // One extra digit, e.g. "18123450", matches no client, so nothing may be added to
                // the list.
                value.Text = _clientNumber + "0";
                ButtonOf(view, "Übernehmen").PerformClick();
                refused = Taken(view);
                value.Text = _clientNumber;
                ButtonOf(view, "Übernehmen").PerformClick();
                taken = Taken(view);
            });

            // More fields than the client number are offered. Taking the right number also lists
            // the client's name as a dependent field.
            Assert.Contains("MANDANT_NR", offered);
            Assert.Contains("BETREFF", offered);
            Assert.Empty(refused);
            Assert.Contains(_clientNumber, taken);
            Assert.Contains(name, taken);
        }

        [Fact]
        public void NoteDialogReturnsTheEditedNoteOnOkAndTheGivenOneOnCancel()
        {
            MasterDataTestEnvironment.Prepare();
            // The service is disposed when the using block ends, after both dialogs have been
            // shown.
            using (var notes = DmsServiceProvider.GetService<INoteDialogService>())
            {
                // Edit mode with a starting text; OK must hand back whatever the text box holds
                // when the dialog closes.
                notes.Init("Erste Notiz", "18.12.2026 10:00", NoteDialogMode.Edit);
                WhenShown<NoteDialogView>(view =>
                {
                    view.Controls.OfType<TextBox>().Single().Text = "Geänderte Notiz";
                    view.DialogResult = DialogResult.OK;
                });
                Assert.Equal(NoteDialogResult.Ok, notes.ShowNotiz(true));
                Assert.Equal("Geänderte Notiz", notes.NoteText);

                // Same starting text, but Cancel must keep it even though the text box was
                // changed.
                notes.Init("Erste Notiz", "18.12.2026 10:00", NoteDialogMode.Edit);
                WhenShown<NoteDialogView>(view =>
                {
                    view.Controls.OfType<TextBox>().Single().Text = "verworfen";
                    view.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal(NoteDialogResult.Cancel, notes.ShowNotiz(true));
                Assert.Equal("Erste Notiz", notes.NoteText);
            }
        }
    }
}
