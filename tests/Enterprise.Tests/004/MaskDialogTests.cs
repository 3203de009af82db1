/*
 * Clicks through dialogs the masks open. Each test shows a mask in a form, arms Answer with a
 * dialog title and the steps to take, then triggers the dialog. A WinForms timer polls the open
 * forms, fills in the dialog once it is visible, and closes it by setting DialogResult or clicking
 * its accept button. The constructor copies the data service's example XML files into a fresh temp
 * folder, writes a ConfigDB file there and points both environment variables at it. Dispose
 * restores the earlier values, and edits the client editor saves land in the copy, not in the
 * example.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// The dialogs the masks open: the archive client's person selection behind the association
    /// mask's "..." button, and the data service's client editor behind the tax-consultancy
    /// mask's "new client" and "change client" links. The person at the dialog is played by a
    /// timer that answers the dialog once it is open.
    /// </summary>
    [Collection("Archive session")]
    public class MaskDialogTests : IDisposable
    {
        /// <summary>
        /// Read before the constructor overwrites the variables, so Dispose can put both back.
        /// </summary>
        private readonly string previousData = Environment.GetEnvironmentVariable("TORDEREL_SDD_DATA");
        private readonly string previousConfigDb = Environment.GetEnvironmentVariable("PELDEREL_CONFIGDB");

        public MaskDialogTests()
        {
            // Deleted and refilled per test, so clients saved by an earlier test do not carry
            // over.
            var data = Path.Combine(Path.GetTempPath(), "p004-maskdialogs");
            if (Directory.Exists(data))
                Directory.Delete(data, true);
            foreach (var file in Directory.GetFiles(Example(), "*.xml", SearchOption.AllDirectories))
            {
                // file.Substring(Example().Length) is the path relative to the example folder,
                // starting with a separator. For example, example\a\b.xml yields \a\b.xml, which
                // is appended to the data folder. Its directory is created first because File.Copy
                // does not create directories.
                Directory.CreateDirectory(Path.GetDirectoryName(data + file.Substring(Example().Length)));
                File.Copy(file, data + file.Substring(Example().Length));
            }
            var store = Path.Combine(data, "configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())))).Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", data);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", previousData);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", previousConfigDb);
        }

        [Fact]
        public void BrowsePerson_TakesThePersonChosenInTheArchiveClientsSelectionAndKeepsItOnCancel()
        {
            using (var host = new TrayHost())
            using (var form = new Form())
            {
                var provider = Show(host, form, "AssociationMaskProvider");
                var presentation = (AssociationMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation"];

                // Armed before the click, so the timer is already polling when the dialog opens.
                Answer("BoPersonAuswahl", dialog =>
                {
                    // The dialog's single ListView holds one row per person, with the ID in Tag;
                    // setting DialogResult to OK closes the dialog with row P2 selected.
                    dialog.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(i => (string)i.Tag == "P2").Selected = true;
                    dialog.DialogResult = DialogResult.OK;
                });
                Find(form, "btnBrowsePerson").PerformClick();
                Assert.Equal("P2", presentation.SelectedPerson);

                // Cancelling must keep the earlier choice, hence the same expected value as
                // before.
                Answer("BoPersonAuswahl", dialog => dialog.DialogResult = DialogResult.Cancel);
                Find(form, "btnBrowsePerson").PerformClick();
                Assert.Equal("P2", presentation.SelectedPerson);
            }
        }

        [Fact]
        public void ClientEditor_SelectsTheNewClientAndShowsTheChangedOne()
        {
            // This test needs a presentation bound to this host's form, not to one from an earlier
            // host.
            TrayProcess.Restart();
            using (var host = new TrayHost())
            using (var form = new Form())
            {
                var provider = Show(host, form, "IndexMaskProvider");
                var presentation = (IIndexMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"];

                // Save types a number and name into the editor and clicks its accept button; the
                // number typed, 10009, must then be the selected client.
                Answer("Mandant", dialog => Save(dialog, "10009", "Iota Bau GmbH"));
                presentation.CreateNewTaxClientEditHost();
                Assert.Equal(10009UL, presentation.SelectedClientNumber);

                // The combo box's selected item carries the client ID that ChangeTaxClientEditHost
                // needs.
                var client = (IBrowseClient)((ExtendedGridComboBox)form.Controls.Find("cmbTaxClient", true).Single()).SelectedItem;
                Answer("Mandant", dialog => Save(dialog, "10009", "Iota Bau AG"));
                presentation.ChangeTaxClientEditHost(client.ID);
                Assert.Equal(10009UL, presentation.SelectedClientNumber);
                // The selected item is read again from the combo box, so the combo box must show
                // the saved name.
                Assert.Equal("Iota Bau AG", ((IBrowseClient)((ExtendedGridComboBox)form.Controls.Find("cmbTaxClient", true).Single()).SelectedItem).Name);
            }
        }

        private static ISingleSelectIndexMaskProvider Show(TrayHost host, Form form, string providerName)
        {
            // All tests share one fixed dummy document. Its index side file is deleted so no
            // stored data fills the mask, and File.Delete does not throw when the file is absent.
            var file = Path.Combine(Path.GetTempPath(), "p004-maskdialogs.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            File.Delete(file + ".index.xml");
            // Fill docking sizes the workspace to the form. The form is shown after ShowIndex, so
            // the mask's controls exist when tests look them up by name.
            var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
            form.Controls.Add(workspace);
            var provider = host.ShowIndexMask(providerName, workspace, new MessageListener());
            provider.ShowIndex(host.OpenDocument(file));
            form.Show();
            return provider;
        }

        private static void Save(Form dialog, string number, string name)
        {
            // Searches the whole dialog by name; Single throws if a name is missing or repeated.
            dialog.Controls.Find("Nummer", true).Single().Text = number;
            dialog.Controls.Find("Name", true).Single().Text = name;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        /// <summary>
        /// Answers the next dialog with that title once it is open.
        /// </summary>
        private static void Answer(string title, Action<Form> answer)
        {
            // Ticks every 100 ms on the UI thread's message loop. A tick that finds no matching
            // form returns and waits for the next one. The first match disposes the timer before
            // answering, so each call answers exactly one dialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Matching on Visible as well as Text skips a form with that title that exists but
                // is not shown yet.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
                if (dialog == null)
                    return;
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        private static Button Find(Control parent, string name)
        {
            return (Button)parent.Controls.Find(name, true).Single();
        }

        private static string Example([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "Torderel.Sdd", "example"));
        }
    }
}
