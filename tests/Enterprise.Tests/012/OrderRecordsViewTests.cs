using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Host;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender;
using Xunit;

namespace Enterprise.Tests.P012
{
    /// <summary>
    /// The order-records section of the company mask (G3): a receipt date typed as dd.MM.yyyy is the date it files.
    /// </summary>
    [Collection("Archive session")]
    public class OrderRecordsViewTests : IDisposable
    {
        private static readonly string[] Names = { "PELDEREL_CONFIGDB", "TORDEREL_SETTINGS", "TORDEREL_SDD_DATA" };
        private readonly string[] previous = Names.Select(Environment.GetEnvironmentVariable).ToArray();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "p012-orderrecords-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            for (int i = 0; i < Names.Length; i++)
                Environment.SetEnvironmentVariable(Names[i], previous[i]);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TypedRecordDate_IsFiledAsThatDate()
        {
            var context = Path.Combine(folder, "settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise");
            Directory.CreateDirectory(context);
            foreach (var settingsFile in Directory.GetFiles(Path.Combine(Stubs(), "DocTrayHost", "example", "Settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise")))
                File.Copy(settingsFile, Path.Combine(context, Path.GetFileName(settingsFile)));
            var store = Path.Combine(folder, "configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", folder), new XAttribute("logPath", folder)))).Save(store);
            var values = new[] { store, Path.Combine(folder, "settings"), Path.Combine(Stubs(), "Torderel.Sdd", "example") };
            for (int i = 0; i < Names.Length; i++)
                Environment.SetEnvironmentVariable(Names[i], values[i]);
            var file = Path.Combine(folder, "auftrag.pdf");
            File.WriteAllText(file, "%PDF-1.4");

            using (var host = new TrayHost())
            {
                var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
                host.MainWindow.Controls.Add(workspace);
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
                provider.ShowIndex(host.OpenDocument(file));
                host.MainWindow.Show();
                var presentation = (CompanyMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
                presentation.SelectedCompany = "10001";
                presentation.SelectedBereich = "3";
                presentation.SelectedOrdner = "34";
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
