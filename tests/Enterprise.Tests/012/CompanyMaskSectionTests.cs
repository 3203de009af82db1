using System;
using System.Collections.Generic;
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
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender;
using Xunit;

namespace Enterprise.Tests.P012
{
    /// <summary>
    /// Sections of the company mask (G3, G7): a receipt date typed as dd.MM.yyyy is the date it files; the accounting
    /// section's data-quality messages name a field by its caption.
    /// </summary>
    [Collection("Archive session")]
    public class CompanyMaskSectionTests : IDisposable
    {
        private static readonly string[] Names = { "PELDEREL_CONFIGDB", "TORDEREL_SETTINGS", "TORDEREL_SDD_DATA", "Dms.Company.InvoiceArea", "Dms.Company.InvoiceFolder" };
        private readonly string[] previous = Names.Select(Environment.GetEnvironmentVariable).ToArray();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "p012-company-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            for (int i = 0; i < Names.Length; i++)
                Environment.SetEnvironmentVariable(Names[i], previous[i]);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TypedRecordDate_IsFiledAsThatDate()
        {
            Settings();
            using (var host = new TrayHost())
            {
                var presentation = ShowCompanyMask(host, "auftrag.pdf", "34", out var provider, out var document);
                var box = Controls(host.MainWindow).OfType<ExtendedTextBox>().Single(c => c.Name == "dtRecordDate");

                // Typed key by key at the end of the box.
                foreach (var key in "17.12.2026")
                    box.Text += key;

                Assert.Equal("17.12.2026", box.Text);
                var archiveData = presentation.Extenders.OfType<OrderRecordsExtender>().Single().GetArchiveData();
                Assert.Equal(new DateTime(2026, 12, 17).ToShortDateString(), archiveData["BELEG_DATUM"]);
                host.MainWindow.Close();
            }
        }

        [Fact]
        public void Archive_WithoutTheMandatoryInvoiceNumber_NamesTheFieldByItsCaption()
        {
            var configuration = Path.Combine(Settings(), "PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.MaskConfiguration.xml");
            File.WriteAllText(configuration, File.ReadAllText(configuration).Replace("<Name>panelImpersonalAccount</Name>",
                "<Name>panelInvoiceNumber</Name><Parent>flowLayoutAccounting</Parent><Position>0</Position><Mandatory>true</Mandatory><Visible>true</Visible></MaskControlConfiguration><MaskControlConfiguration><Name>panelImpersonalAccount</Name>"));
            Environment.SetEnvironmentVariable("Dms.Company.InvoiceArea", "3");
            Environment.SetEnvironmentVariable("Dms.Company.InvoiceFolder", "30");

            using (var host = new TrayHost())
            {
                ShowCompanyMask(host, "rechnung.pdf", "30", out var provider, out var document);
                var window = new StringWriter();
                var console = Console.Out;
                Console.SetOut(window);
                try
                {
                    Assert.Empty(provider.Archive(new List<ITrayDocument> { document }));
                }
                finally
                {
                    Console.SetOut(console);
                    host.MainWindow.Close();
                }
                Assert.Contains("Data quality (Belegnummer): DKO10001 Das Feld Belegnummer muss gefüllt werden.", window.ToString());
            }
        }

        /// <summary>The example settings copied into the test's folder; the tray's environment points at them.</summary>
        private string Settings()
        {
            var settings = Path.Combine(folder, "settings");
            var context = Path.Combine(settings, "PeldeRel.Dokumentekorb.SettingsContext.Enterprise");
            if (Directory.Exists(context))
                return settings;
            Directory.CreateDirectory(context);
            foreach (var settingsFile in Directory.GetFiles(Path.Combine(Stubs(), "DocTrayHost", "example", "Settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise")))
                File.Copy(settingsFile, Path.Combine(context, Path.GetFileName(settingsFile)));
            var store = Path.Combine(folder, "configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", folder), new XAttribute("logPath", folder)))).Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", settings);
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", Path.Combine(Stubs(), "Torderel.Sdd", "example"));
            return settings;
        }

        private CompanyMaskPresentation ShowCompanyMask(TrayHost host, string fileName, string ordner, out ISingleSelectIndexMaskProvider provider, out ITrayDocument document)
        {
            var file = Path.Combine(folder, fileName);
            File.WriteAllText(file, "%PDF-1.4");
            var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
            host.MainWindow.Controls.Add(workspace);
            provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
            document = host.OpenDocument(file);
            provider.ShowIndex(document);
            host.MainWindow.Show();
            var presentation = (CompanyMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
            presentation.SelectedCompany = "10001";
            presentation.SelectedBereich = "3";
            presentation.SelectedOrdner = ordner;
            return presentation;
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        private static string Stubs([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs"));
        }
    }
}
