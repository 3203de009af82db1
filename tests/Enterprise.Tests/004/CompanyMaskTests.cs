using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Host;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// The company mask as the tray opens it (G3): shown in the tray's workspace, pointed at a tray
    /// document whose index data the mask and its extenders take over.
    /// </summary>
    [Collection("Archive session")]
    public class CompanyMaskTests
    {
        private readonly string folder;

        public CompanyMaskTests()
        {
            var store = Path.Combine(Path.GetTempPath(), "p004-companymask-configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())))).Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            folder = Path.Combine(Path.GetTempPath(), "p004-companymask");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
        }

        [Fact]
        public void ShowIndex_ShowsTheCompanyMaskWithTheDocumentsIndexData()
        {
            var file = NewFile("rechnung.pdf", "IndexMask.Note", "Rechnung 4711");
            using (var host = new TrayHost())
            using (var workspace = new DeckWorkspace())
            {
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
                var contracts = Presentation(provider).Extenders.OfType<IContractsExtender>().Single();
                contracts.PrepareRestoreIndexData();
                contracts.RestoreIndexData(new System.Collections.Generic.Dictionary<string, string>
                {
                    { "ContractsView.ContractStartDate", "03.02.2026" }, { "ContractsView.ContractEndDate", "Ende offen" }
                });
                contracts.FinishRestoreIndexData();

                var stored = contracts.StoreIndexData();
                Assert.Equal("03.02.2026", stored["ContractsView.ContractStartDate"]);
                Assert.Null(stored["ContractsView.ContractEndDate"]);
            }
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
            return (ICompanyMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
        }
    }
}
