/*
 * Exercises the mask's browse actions end to end. Each test points the tray host at example data
 * through environment variables, writes a stub PDF with no index sidecar, shows a mask in a form,
 * and clicks a browse button or calls a browse action. The host's browse-dialog service or
 * business-partner manager is replaced by one that answers with a fixed pick. The test then reads
 * the outcome back from the presentation kept in the provider's work-item state. xUnit builds a
 * new instance per test, so the constructor's config database and tray restart come before every
 * test.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Host;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Sdd.UI.ClientInterfaces;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// Browsing the master data to fill the mask's client field: the mask's browse button
    /// opens the data service's browse dialog, and the client picked there fills the field.
    /// </summary>
    [Collection("Archive session")]
    public class BrowseTests
    {
        /// <summary>
        /// Runs before each test. It writes a config database with one installed component whose
        /// program and log paths are the temp folder, points PELDEREL_CONFIGDB at that file, and
        /// restarts the tray process only after both are in place.
        /// </summary>
        public BrowseTests()
        {
            var store = Path.Combine(Path.GetTempPath(), "p004-browse-configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())))).Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            TrayProcess.Restart();
        }

        [Fact]
        public void BrowseClient_FillsTheClientFieldWithTheClientPickedInTheBrowseDialog()
        {
            // Points the data service at the example folder in place; unlike the partner test,
            // nothing is copied here.
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", Example());
            var file = Path.Combine(Path.GetTempPath(), "p004-browse.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            // Removing any sidecar left by an earlier run makes the document open without index
            // data; File.Delete does nothing when the file is absent.
            File.Delete(file + ".index.xml");

            using (var host = new TrayHost())
            using (var form = new Form())
            {
                // The browser answers every browse request with this one id, and the test expects
                // client number 10002 to follow from it.
                var browser = new PickingBrowser("6f1c2a10-0000-4000-8000-000000010002");
                // Removing the registered service first leaves the picking browser as the one the
                // mask resolves.
                host.RootWorkItem.Services.Remove<IWindowPresentationService>();
                host.RootWorkItem.Services.Add<IWindowPresentationService>(browser);
                var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
                form.Controls.Add(workspace);
                var provider = host.ShowIndexMask("IndexMaskProvider", workspace, new MessageListener());
                provider.ShowIndex(host.OpenDocument(file));
                form.Show();

                // PerformClick only acts on a visible, enabled button, which is why the form is
                // shown first; the button is found by name anywhere in the form's control tree.
                Find(form, "btnBrowseTaxClient").PerformClick();

                // The dialog must have been asked for the client browsing type, and the picked id
                // must have become the selected client number on the presentation stored in the
                // provider's work-item state.
                Assert.Equal("BrowsingType://Torderel.Sdd.Ui.Browsing/Clients", browser.BrowsingType);
                var presentation = (IIndexMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"];
                Assert.Equal(10002UL, presentation.SelectedClientNumber);
                form.Close();
            }
        }

        [Fact]
        public void BrowseBusinessPartner_FillsThePartnerFieldWithThePartnerPickedInTheAccountingAndTransfersANewOne()
        {
            // A copy of the example data, as the transfer adds the new partner to the DMS data.
            var data = Copy(Example(), Path.Combine(Path.GetTempPath(), "p004-browse-partner"));
            // Kept so the settings path can be put back at the end of the test.
            var settings = Environment.GetEnvironmentVariable("TORDEREL_SETTINGS");
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", data);
            // The host's example settings are copied as well, next to the data copy with a
            // "-settings" suffix, so the test runs against its own settings copy.
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", Copy(Path.Combine(Example(), "..", "..", "DocTrayHost", "example", "Settings"), data + "-settings"));
            var file = Path.Combine(Path.GetTempPath(), "p004-browse-partner.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            File.Delete(file + ".index.xml");

            using (var host = new TrayHost())
            using (var form = new Form())
            {
                // The person at the accounting's partner selection picks the partner with this Guid.
                var pick = new Guid("8a3e5b20-0000-4000-8000-000000010101");
                host.RootWorkItem.Services.Remove<IBusinessPartnerManager>();
                // The selector closes over the local variable pick rather than its current value,
                // so reassigning pick later changes what the next browse returns. Single throws if
                // no partner, or more than one, carries that id.
                host.RootWorkItem.Services.Add<IBusinessPartnerManager>(new BusinessPartnerManager(new DataFolder(data), partners => partners.Single(p => p.BusinessPartnerId == pick)));
                var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
                form.Controls.Add(workspace);
                var provider = host.ShowIndexMask("CompanyMaskProvider", workspace, new MessageListener());
                provider.ShowIndex(host.OpenDocument(file));
                form.Show();
                var presentation = (CompanyMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
                presentation.SelectedCompany = "10001";

                // The "..." button beside the business partner, enabled once the company is chosen;
                // the partner combo box shows the pick.
                Find(form, "btnBrowseCompanyPartner").PerformClick();
                // The picked partner appears as key "2" in the presentation.
                Assert.Equal("2", presentation.SelectedBusinessPartner);
                Assert.Equal("2", ((ExtendedGridComboBox)form.Controls.Find("cmbBusinessPartner", true).Single()).SelectedValue);

                // Second round: a partner id not yet in the DMS data, browsed with partner type
                // "K" directly through the presentation. It must receive key "4", and the new
                // partner must be written into the copied BusinessPartner.xml.
                pick = new Guid("8a3e5b20-0000-4000-8000-000000070001");
                presentation.SelectedBusinessPartnerType = "K";
                presentation.SelectBusinessPartnerByBrowsing();
                Assert.Equal("4", presentation.SelectedBusinessPartner);
                Assert.Contains("Delta Papier OHG", File.ReadAllText(Path.Combine(data, "PeldeRel.Contract.1.0", "BusinessPartner.xml")));
            }
            // Restores the settings path read at the start; a null value removes the variable
            // again.
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", settings);
        }

        /// <summary>
        /// Mirrors only the *.xml files of source under target, keeping their relative paths, after
        /// deleting any earlier target. For source "/x/example" and file "/x/example/a/b.xml", the
        /// copy lands at target + "/a/b.xml". Returning target lets calls nest.
        /// </summary>
        private static string Copy(string source, string target)
        {
            if (Directory.Exists(target))
                Directory.Delete(target, true);
            foreach (var file in Directory.GetFiles(source, "*.xml", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target + file.Substring(source.Length)));
                File.Copy(file, target + file.Substring(source.Length));
            }
            return target;
        }

        private static Button Find(Control parent, string name)
        {
            // Searches all descendants; Single throws if the name is missing or repeated, and the
            // cast fails for a control that is not a Button.
            return (Button)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path. Going three levels up from
        /// tests/Enterprise.Tests/004 reaches the folder that holds stubs, so the result does not
        /// depend on the working directory.
        /// </summary>
        private static string Example([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "Torderel.Sdd", "example"));
        }

        /// <summary>
        /// The person at the browse dialog: picks the entry with the given id.
        /// </summary>
        private sealed class PickingBrowser : IWindowPresentationService
        {
            private readonly string id;

            public PickingBrowser(string id)
            {
                this.id = id;
            }

            /// <summary>
            /// Browsing type of the last request, null until a request arrives.
            /// </summary>
            public string BrowsingType { get; private set; }

            public bool ShowBrowsing(BrowsingInfo browsingInfo)
            {
                // The owner-less overload takes the same path, so both overloads record the
                // request.
                return ShowBrowsing(browsingInfo, null);
            }

            public bool ShowBrowsing(BrowsingInfo browsingInfo, object owner)
            {
                BrowsingType = browsingInfo.BrowsingType;
                // The pick is handed back by writing a single id into the request's Ids; the call
                // then returns true.
                browsingInfo.Ids = new object[] { id };
                return true;
            }
        }
    }
}
