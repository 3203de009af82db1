/*
 * Drives the company mask inside the tray host against copied example settings and the example
 * master data. The constructor writes a config database, copies the example mask settings into a
 * per-instance temp folder and sets four environment variables, capturing their old values first.
 * Dispose puts the variables back and deletes the folder. Each test builds a stub PDF with a
 * one-item index sidecar via NewFile, shows the mask through ShowIndexMask and loads the document
 * with ShowIndex. It then sets company, area and folder on the presentation taken from the
 * provider's work-item state. Filing tests check the DMS database or the captured data-quality
 * output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Npgsql;
using PeldeRel.Dokumentekorb.Host;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// The company mask as the tray opens it: shown in the tray's workspace, pointed at a tray
    /// document whose index data the mask and its extenders take over.
    /// </summary>
    [Collection("Archive session")]
    public class CompanyMaskTests : IDisposable
    {
        // The README's example: the data service's example data, the example company configuration
        // and the invoice filing location (area Unternehmen, folder Rechnungswesen).
        private static readonly string[] Names = { "TORDEREL_SETTINGS", "TORDEREL_SDD_DATA", "Dms.Company.InvoiceArea", "Dms.Company.InvoiceFolder" };
        /// <summary>
        /// Field initializers run before the constructor body, so this snapshot holds the values
        /// from before the constructor overwrites them; an unset variable is stored as null.
        /// </summary>
        private readonly string[] previous = Names.Select(Environment.GetEnvironmentVariable).ToArray();
        /// <summary>
        /// Per-instance temp folder holding the settings copy and the test documents.
        /// </summary>
        private readonly string folder;

        public CompanyMaskTests()
        {
            var store = Path.Combine(Path.GetTempPath(), "p004-companymask-configdb.xml");
            // Two components: one carrying only an id, and one marked installed with the temp
            // folder as its program and log path.
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "Buchungsassistent")),
                new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())))).Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            // The "N" format gives 32 hex digits without dashes, so each test instance gets a
            // folder of its own. Edits to its settings copy stay local to that test.
            folder = Path.Combine(Path.GetTempPath(), "p004-companymask-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var context = Path.Combine(folder, "settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise");
            Directory.CreateDirectory(context);
            // Only the files directly in the example context folder are copied; subfolders are
            // not.
            foreach (var settingsFile in Directory.GetFiles(Path.Combine(Stubs(), "DocTrayHost", "example", "Settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise")))
                File.Copy(settingsFile, Path.Combine(context, Path.GetFileName(settingsFile)));
            // Aligned with Names by index: settings root, data-service example folder, invoice
            // area "3" and invoice folder "30".
            var values = new[] { Path.Combine(folder, "settings"), Path.Combine(Stubs(), "Torderel.Sdd", "example"), "3", "30" };
            for (int i = 0; i < Names.Length; i++)
                Environment.SetEnvironmentVariable(Names[i], values[i]);
        }

        public void Dispose()
        {
            // Setting a variable to null removes it, so variables that were unset before end up
            // unset again.
            for (int i = 0; i < Names.Length; i++)
                Environment.SetEnvironmentVariable(Names[i], previous[i]);
            // Deletes the settings copy together with any edits a test made to its mask
            // configuration.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ShowIndex_ShowsTheCompanyMaskWithTheDocumentsIndexData()
        {
            var file = NewFile("rechnung.pdf", "IndexMask.Note", "Rechnung 4711");
            using (var host = new TrayHost())
            using (var workspace = new DeckWorkspace())
            {
                // The company mask view is already in the workspace before any document is given;
                // ShowIndex then loads the sidecar's note into the presentation.
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
                Assert.Equal("CompanyMaskView", workspace.ActiveSmartPart.GetType().Name);
                provider.ShowIndex(host.OpenDocument(file));
                Assert.Equal("Rechnung 4711", Presentation(provider).Note);
            }
        }

        [Fact]
        public void ContractDates_AreStoredAsGermanDatesAndATextThatIsNoDateKeepsTheField()
        {
            var file = NewFile("vertrag.pdf", "IndexMask.Note", "Vertrag");
            using (var host = new TrayHost())
            using (var workspace = new DeckWorkspace())
            {
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
                provider.ShowIndex(host.OpenDocument(file));
                // Restoring runs in three steps, Prepare, Restore with the stored key/value pairs,
                // then Finish; the dictionary keys are the contract view's field names.
                var contracts = Presentation(provider).Extenders.OfType<IContractsExtender>().Single();
                contracts.PrepareRestoreIndexData();
                contracts.RestoreIndexData(new System.Collections.Generic.Dictionary<string, string>
                {
                    { "ContractsView.ContractStartDate", "03.02.2026" }, { "ContractsView.ContractEndDate", "Ende offen" }
                });
                contracts.FinishRestoreIndexData();

                // A German-format date comes back unchanged, while the text that is not a date
                // leaves the end date empty, so it is stored as null.
                var stored = contracts.StoreIndexData();
                Assert.Equal("03.02.2026", stored["ContractsView.ContractStartDate"]);
                Assert.Null(stored["ContractsView.ContractEndDate"]);
            }
        }

        [Fact]
        public void Archive_FilesTheDocumentWithItsCompanyAndTheFieldsOfTheSectionItsFolderShows()
        {
            var file = NewFile("vertrag-archiv.pdf", "IndexMask.Note", "Vertrag");
            // "V-" plus eight random hex digits marks this run's row, so the query below finds it
            // and not a row left by an earlier run.
            var contract = "V-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var host = new TrayHost())
            using (var form = new System.Windows.Forms.Form())
            {
                var workspace = new DeckWorkspace();
                form.Controls.Add(workspace);
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
                form.Show();
                var document = host.OpenDocument(file);
                provider.ShowIndex(document);
                var presentation = (CompanyMaskPresentation)Presentation(provider);
                presentation.SelectedCompany = "10001";
                // Area 3 with folder 31 must make the contracts section visible, as the assertion
                // message states.
                presentation.SelectedBereich = "3";
                presentation.SelectedOrdner = "31";
                var contracts = presentation.Extenders.OfType<ContractsExtender>().Single();
                Assert.True(contracts.Visible, "the folder Vertragswesen shows the contracts section");
                contracts.ContractNumber = contract;

                // Archive returns one entry per filed document, so a count of one means the
                // document was filed.
                Assert.Equal(1, provider.Archive(new List<global::PeldeRel.Dokumentekorb.Public.ITrayDocument> { document }).Count);
                form.Close();
            }

            // Reads the filed row from the DMS database named by PELDEREL_DMS_DB, or from a local
            // default when that is unset. The contract number is passed as a parameter.
            using (var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms"))
            using (var command = new NpgsqlCommand("select mandant_nr, arp_ordner_bez from i_archiv where vertrags_nr = @contract", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("contract", contract);
                using (var reader = command.ExecuteReader())
                {
                    // A row must exist for this contract number, and it must carry company 10001
                    // and the contracts folder's name.
                    Assert.True(reader.Read());
                    Assert.Equal("10001", reader.GetString(0));
                    Assert.Equal("Vertragswesen", reader.GetString(1));
                }
            }
        }

        [Fact]
        public void Archive_WithoutTheMandatoryBusinessPartner_ReportsTheFieldToTheDataQualityWindowAndFilesNothing()
        {
            var configuration = Path.Combine(folder, "settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.MaskConfiguration.xml");
            // Adds a Mandatory element right after the partner panel's name in this instance's
            // copy of the mask configuration. If that name text is absent, Replace changes
            // nothing.
            File.WriteAllText(configuration, File.ReadAllText(configuration).Replace("<Name>panelBusinessPartner</Name>", "<Name>panelBusinessPartner</Name><Mandatory>true</Mandatory>"));
            var file = NewFile("ohne-partner.pdf", "IndexMask.Note", "Beleg");
            using (var host = new TrayHost())
            {
                var listener = new MessageListener();
                // Folder 31, with no business partner chosen.
                var provider = ShowMaskInMainWindow(host, file, listener, "31", out var document);

                // An empty result means nothing was filed, and exactly one message with the
                // mandatory-field id must reach the listener.
                Assert.Empty(provider.Archive(new List<global::PeldeRel.Dokumentekorb.Public.ITrayDocument> { document }));
                Assert.Equal("DKO10001", listener.Messages.Single().MessageId);
                host.MainWindow.Close();
            }
        }

        [Fact]
        public void Archive_WithoutTheMandatoryInvoiceNumber_NamesTheFieldByItsCaption()
        {
            var configuration = Path.Combine(folder, "settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.MaskConfiguration.xml");
            // The replacement closes the panel's element early and opens a new one. The first
            // element now describes a mandatory, visible invoice-number panel at position 0 of the
            // accounting layout. The original panel name, with the rest of its original children,
            // moves into the reopened element.
            File.WriteAllText(configuration, File.ReadAllText(configuration).Replace("<Name>panelImpersonalAccount</Name>",
                "<Name>panelInvoiceNumber</Name><Parent>flowLayoutAccounting</Parent><Position>0</Position><Mandatory>true</Mandatory><Visible>true</Visible></MaskControlConfiguration><MaskControlConfiguration><Name>panelImpersonalAccount</Name>"));
            var file = NewFile("rechnung-ohne-nummer.pdf", "IndexMask.Note", "Rechnung");
            using (var host = new TrayHost())
            {
                var provider = ShowMaskInMainWindow(host, file, new MessageListener(), "30", out var document);

                // The data-quality output goes to the console, so a StringWriter captures it. The
                // finally block restores the original writer and closes the window even when the
                // assertion throws.
                var window = new StringWriter();
                var console = Console.Out;
                Console.SetOut(window);
                try
                {
                    Assert.Empty(provider.Archive(new List<global::PeldeRel.Dokumentekorb.Public.ITrayDocument> { document }));
                }
                finally
                {
                    Console.SetOut(console);
                    host.MainWindow.Close();
                }
                // The message names the field by its caption, Belegnummer, not by its panel name.
                Assert.Contains("Data quality (Belegnummer): DKO10001 Das Feld Belegnummer muss gefüllt werden.", window.ToString());
            }
        }

        [Fact]
        public void ChosenEmployee_StaysWhenTheCompanyIsClearedAndChosenAgain()
        {
            var file = NewFile("lohn.pdf", "IndexMask.Note", "Lohn");
            using (var host = new TrayHost())
            using (var workspace = new DeckWorkspace())
            {
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
                provider.ShowIndex(host.OpenDocument(file));
                var presentation = (CompanyMaskPresentation)Presentation(provider);
                presentation.SelectedCompany = "10001";
                var personnel = presentation.Extenders.OfType<PersonnelExtender>().Single();
                personnel.PersonnelNumber = "4711";

                // Clearing the company and choosing it again must keep the personnel number
                // entered while it was set.
                presentation.SelectedCompany = null;
                presentation.SelectedCompany = "10001";

                Assert.Equal("4711", personnel.GetArchiveData()["PERSONAL_NR"]);
            }
        }

        [Fact]
        public void TypedRecordDate_IsFiledAsThatDate()
        {
            var file = NewFile("auftrag.pdf", "IndexMask.Note", "Auftrag");
            using (var host = new TrayHost())
            {
                // Folder 34 shows the order-records section; its record-date box is found by name
                // anywhere in the main window.
                var presentation = (CompanyMaskPresentation)Presentation(ShowMaskInMainWindow(host, file, new MessageListener(), "34", out _));
                var box = Controls(host.MainWindow).OfType<Torderel.Framework.Windows.Controls.ExtendedTextBox>().Single(c => c.Name == "dtRecordDate");

                // Typed key by key at the end of the box.
                foreach (var key in "17.12.2026")
                    box.Text += key;

                // Each += sets Text anew, so the box sees ten successive changes as when typing,
                // and it must end holding the full text.
                Assert.Equal("17.12.2026", box.Text);
                var archiveData = presentation.Extenders.OfType<OrderRecordsExtender>().Single().GetArchiveData();
                // The archive data holds the date in the current culture's short date pattern, so
                // the expected value is built the same way.
                Assert.Equal(new DateTime(2026, 12, 17).ToShortDateString(), archiveData["BELEG_DATUM"]);
                host.MainWindow.Close();
            }
        }

        [Fact]
        public void ShowIndex_TakesCompanyInvoiceLocationAndInvoiceDataFromTheZugferdResult()
        {
            // A null value gives an empty Value element, so the sidecar carries no note; the
            // ZUGFeRD result file copied next to the PDF supplies the invoice data.
            var file = NewFile("zugferd.pdf", "IndexMask.Note", null);
            File.Copy(Path.Combine(Stubs(), "DocTrayHost", "example", "rechnung.pdf.zugferd.xml"), file + ".zugferd.xml");
            using (var host = new TrayHost())
            using (var form = new System.Windows.Forms.Form())
            {
                var workspace = new DeckWorkspace();
                form.Controls.Add(workspace);
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
                form.Show();
                provider.ShowIndex(host.OpenDocument(file));
                var presentation = (CompanyMaskPresentation)Presentation(provider);
                // The ZUGFeRD result must set company 10002 and invoice folder 30, and pass the
                // invoice number and amount to the accounting section.
                Assert.True(presentation.IsZugferdInvoice);
                Assert.Equal("10002", presentation.SelectedCompany);
                Assert.Equal("30", presentation.SelectedOrdner);
                var accounting = presentation.Extenders.OfType<AccountingExtender>().Single();
                Assert.Equal("RE-2026-0815", accounting.InvoiceNumber);
                Assert.Equal(1190.0, accounting.InvoiceAmount);

                // From 1000 EUR the invoice control has a third step, and its section grows to show it.
                var steps = Controls(form).Where(c => c.GetType().Name == "ControlStepView").ToList();
                Assert.Equal(3, steps.Count);
                // Step 3's rectangle is taken to screen coordinates and back into the section's
                // client coordinates; its bottom must not exceed the section's height.
                var section = Controls(form).OfType<Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel>().Single(p => p.Contains(steps[2]));
                Assert.True(section.RectangleToClient(steps[2].RectangleToScreen(steps[2].ClientRectangle)).Bottom <= section.Height, "step 3 lies inside its section");
                form.Close();
            }
        }

        // The mask in the tray's main window, pointed at the file and filing it to company 10001, area
        // Unternehmen (3), folder ordner.
        private static global::PeldeRel.Dokumentekorb.Public.ISingleSelectIndexMaskProvider ShowMaskInMainWindow(TrayHost host, string file, MessageListener listener,
            string ordner, out global::PeldeRel.Dokumentekorb.Public.ITrayDocument document)
        {
            // Docking to fill gives the workspace the main window's size.
            var workspace = new DeckWorkspace { Dock = System.Windows.Forms.DockStyle.Fill };
            host.MainWindow.Controls.Add(workspace);
            var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, listener);
            document = host.OpenDocument(file);
            provider.ShowIndex(document);
            host.MainWindow.Show();
            var presentation = (CompanyMaskPresentation)Presentation(provider);
            // Callers always get company 10001 and area 3; only the folder varies between them.
            presentation.SelectedCompany = "10001";
            presentation.SelectedBereich = "3";
            presentation.SelectedOrdner = ordner;
            return provider;
        }

        private static IEnumerable<System.Windows.Forms.Control> Controls(System.Windows.Forms.Control parent)
        {
            // Pre-order walk of the whole control tree: each child, then its descendants,
            // recursively.
            return parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        private static string Stubs([CallerFilePath] string source = "")
        {
            // Three levels up from tests/Enterprise.Tests/004 lies the folder that holds stubs;
            // CallerFilePath supplies this source file's path as the start.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs"));
        }

        private string NewFile(string name, string key, string value)
        {
            var file = Path.Combine(folder, name);
            File.WriteAllText(file, "%PDF-1.4");
            File.WriteAllText(file + ".index.xml", new XElement("SerializedIndexData", new XElement("IndexDataItems",
                new XElement("IndexDataItem", new XElement("Key", key), new XElement("Value", value)))).ToString());
            return file;
        }

        private static ICompanyMaskPresentation Presentation(global::PeldeRel.Dokumentekorb.Public.ISingleSelectIndexMaskProvider provider)
        {
            // The provider is itself a work item, and the company mask presentation sits in its
            // state under this key; the cast fails for any other provider.
            return (ICompanyMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
        }
    }
}
