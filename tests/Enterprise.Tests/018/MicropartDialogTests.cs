using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.Presentation.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Presentation.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.Presentation.NoteDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Xunit;

namespace Enterprise.Tests.P018
{
    /// <summary>
    /// The dialogs of the application components: multi-index (D4), data browse (D5), report list
    /// export (D6) and the note behind 009's notice (D7); a timer plays the user in the shown window.
    /// </summary>
    [Collection("P018")]
    public class MicropartDialogTests
    {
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

        private sealed class FolderOf : IDmsFolderBrowserService
        {
            public string Folder;

            public string GetDestinationPath(string description, string startPath)
            {
                return Folder;
            }
        }

        [Fact]
        public void BrowsingClientsHandsBackTheChosenClient()
        {
            var workItem = MasterDataTestEnvironment.Prepare();
            var context = new BrowseDialogContextInfo { SearchContext = AllowedContexts.Clients, CountThreshold = 100000 };
            WhenShown<DataBrowseView>(view => view.DialogResult = DialogResult.OK);

            workItem.Services.Get<IDataBrowseManager>(true).StartBrowsing(ref context);

            Assert.IsAssignableFrom<IClient>(context.ResultDto);
        }

        [Fact]
        public void ReportListExportsHtmlAndCsvWithUnfilledCellsEmpty()
        {
            var workItem = MasterDataTestEnvironment.Prepare();
            var report = workItem.Services.Get<Torderel.Framework.WorkItemModel.IWorkItemManager>(true).GetWorkItem<IDmsReportDialogWorkItem>(workItem);
            report.AsWorkItem().Run();
            report.Initialize(2);
            report.SetColumnHeaderText(0, "Dokument");
            report.SetColumnHeaderText(1, "Ergebnis");
            report.AddColumnData(0, "Rechnung <4711>");
            report.AddColumnData(1, "abgelegt");
            report.AddColumnData(0, "Bescheid");
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p018-export-" + DateTime.Now.Ticks)).FullName;
            report.AsWorkItem().Services.Remove<IDmsFolderBrowserService>();
            report.AsWorkItem().Services.Add<IDmsFolderBrowserService>(new FolderOf { Folder = folder });

            report.AsWorkItem().Services.Get<IDmsReportListExportService>(true).ExportReportList(false);

            string csv = File.ReadAllText(Directory.GetFiles(folder, "*.csv").Single());
            Assert.Contains("Rechnung <4711>;abgelegt", csv);
            Assert.Contains("Bescheid;" + Environment.NewLine, csv);
            Assert.Contains("Rechnung &lt;4711&gt;", File.ReadAllText(Directory.GetFiles(folder, "*.htm*").Single()));
        }

        [Fact]
        public void MultiIndexDialogOffersTheConfiguredFieldsAndTakesAClientWithItsDependentFields()
        {
            MasterDataTestEnvironment.Prepare();
            string[] offered = null;
            string[] taken = null;
            WhenShown<MultiIndexDialogView>(view =>
            {
                var fields = view.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<ComboBox>()).First(combo => combo.DisplayMember == "DisplayName");
                offered = fields.Items.Cast<MultiIndexField>().Select(field => field.PhysicalName).ToArray();
                fields.SelectedItem = fields.Items.Cast<MultiIndexField>().First(field => field.PhysicalName == "MANDANT_NR");
                var values = view.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<ComboBox>()).First(combo => combo != fields);
                values.SelectedIndex = values.Items.Count - 1;
                view.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<Button>()).First(button => button.Text == "Übernehmen").PerformClick();
                taken = view.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                view.DialogResult = DialogResult.Cancel;
            });

            Assert.False(DmsServiceProvider.GetService<IDmsMultiIndexDialogService>().ShowMultiIndexMask(new MultiIndexRequestData { ArchiveName = "I_ARCHIV", SelectedDocumentsCount = 1 }));

            Assert.Contains("MANDANT_NR", offered);
            Assert.Contains("BETREFF", offered);
            Assert.Contains("Mandant", taken);
        }

        [Fact]
        public void NoteDialogReturnsTheEditedNoteOnOkAndTheGivenOneOnCancel()
        {
            MasterDataTestEnvironment.Prepare();
            using (var notes = DmsServiceProvider.GetService<INoteDialogService>())
            {
                notes.Init("Erste Notiz", "18.12.2026 10:00", NoteDialogMode.Edit);
                WhenShown<NoteDialogView>(view =>
                {
                    view.Controls.OfType<TextBox>().Single().Text = "Geänderte Notiz";
                    view.DialogResult = DialogResult.OK;
                });
                Assert.Equal(NoteDialogResult.Ok, notes.ShowNotiz(true));
                Assert.Equal("Geänderte Notiz", notes.NoteText);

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
