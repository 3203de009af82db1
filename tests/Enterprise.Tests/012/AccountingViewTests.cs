using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Host;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company;
using Xunit;

namespace Enterprise.Tests.P012
{
    /// <summary>
    /// The accounting section of the company mask (G3, G7): its data-quality messages name a field by its caption.
    /// </summary>
    [Collection("Archive session")]
    public class AccountingViewTests : IDisposable
    {
        private static readonly string[] Names = { "PELDEREL_CONFIGDB", "TORDEREL_SETTINGS", "TORDEREL_SDD_DATA", "Dms.Company.InvoiceArea", "Dms.Company.InvoiceFolder" };
        private readonly string[] previous = Names.Select(Environment.GetEnvironmentVariable).ToArray();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "p012-accounting-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            for (int i = 0; i < Names.Length; i++)
                Environment.SetEnvironmentVariable(Names[i], previous[i]);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Archive_WithoutTheMandatoryInvoiceNumber_NamesTheFieldByItsCaption()
        {
            var context = Path.Combine(folder, "settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise");
            Directory.CreateDirectory(context);
            foreach (var settingsFile in Directory.GetFiles(Path.Combine(Stubs(), "DocTrayHost", "example", "Settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise")))
                File.Copy(settingsFile, Path.Combine(context, Path.GetFileName(settingsFile)));
            var configuration = Path.Combine(context, "PeldeRel.Settings.MaskConfiguration.xml");
            File.WriteAllText(configuration, File.ReadAllText(configuration).Replace("<Name>panelImpersonalAccount</Name>",
                "<Name>panelInvoiceNumber</Name><Parent>flowLayoutAccounting</Parent><Position>0</Position><Mandatory>true</Mandatory><Visible>true</Visible></MaskControlConfiguration><MaskControlConfiguration><Name>panelImpersonalAccount</Name>"));
            var store = Path.Combine(folder, "configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", folder), new XAttribute("logPath", folder)))).Save(store);
            var values = new[] { store, Path.Combine(folder, "settings"), Path.Combine(Stubs(), "Torderel.Sdd", "example"), "3", "30" };
            for (int i = 0; i < Names.Length; i++)
                Environment.SetEnvironmentVariable(Names[i], values[i]);
            var file = Path.Combine(folder, "rechnung.pdf");
            File.WriteAllText(file, "%PDF-1.4");

            using (var host = new TrayHost())
            {
                var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
                host.MainWindow.Controls.Add(workspace);
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
                var document = host.OpenDocument(file);
                provider.ShowIndex(document);
                host.MainWindow.Show();
                var presentation = (CompanyMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
                presentation.SelectedCompany = "10001";
                presentation.SelectedBereich = "3";
                presentation.SelectedOrdner = "30";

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
                Assert.Contains("Data quality (Belegnummer): DKO10001 Das Feld Belegnummer muss gefüllt werden.", window.ToString());
            }
        }

        private static string Stubs([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs"));
        }
    }
}
