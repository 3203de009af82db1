/*
 * Drives the index mask through the tray host. The mask is shown in a DeckWorkspace and pointed at
 * a document with ShowIndex. It is then edited through its presentation and written back with
 * SaveOnClose into a ".index.xml" file beside the document. Index data and analyser data come from
 * side files next to a dummy document, so a test can tell which source filled a field. The
 * constructor writes a one-component ConfigDB file, points PELDEREL_CONFIGDB at it, resets the
 * process-wide presentation with TrayProcess.Restart and empties a shared temp folder. The
 * "Archive session" collection keeps these tests from running alongside other classes in that
 * collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// The tax-consultancy index mask as the tray opens it: shown in the tray's workspace, pointed
    /// at a tray document whose index data or analyser data it takes over.
    /// </summary>
    [Collection("Archive session")]
    public class IndexMaskTests
    {
        /// <summary>
        /// Fixed path, deleted and recreated empty by the constructor before each test.
        /// </summary>
        private readonly string folder;

        public IndexMaskTests()
        {
            // The ConfigDB file sits at a fixed temp path and is rewritten for every test.
            var store = Path.Combine(Path.GetTempPath(), "p004-indexmask-configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())))).Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            // Runs after the variable is set, so the next host builds a fresh index-mask
            // presentation instead of reusing one bound to an earlier host's views.
            TrayProcess.Restart();
            folder = Path.Combine(Path.GetTempPath(), "p004-indexmask");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
        }

        [Fact]
        public void ShowIndex_ShowsTheDocumentsIndexDataAndSaveOnCloseStoresTheChange()
        {
            var file = NewFile("bescheid.pdf");
            // The item's Key names the presentation field it fills; IndexData builds the XML
            // layout.
            File.WriteAllText(file + ".index.xml", IndexData("IndexMask.TopicExtension", "Bescheid 2025"));
            using (var host = new TrayHost())
            using (var workspace = new DeckWorkspace())
            {
                // The mask is placed into the given workspace, so its view becomes the workspace's
                // active smart part.
                var provider = host.ShowIndexMask("IndexMaskProvider", workspace, new MessageListener());
                Assert.Equal("IndexMaskView", workspace.ActiveSmartPart.GetType().Name);
                var document = host.OpenDocument(file);
                provider.ShowIndex(document);
                var presentation = Presentation(provider);
                Assert.Equal("Bescheid 2025", presentation.TopicExtension);

                presentation.TopicExtension = "Bescheid 2026";
                // SaveOnClose returns the documents it stored; here that is exactly the one opened
                // instance, and the new value must be in its side file.
                Assert.Same(document, provider.SaveOnClose().Single());
                Assert.Contains("<Value>Bescheid 2026</Value>", File.ReadAllText(file + ".index.xml"));
            }
        }

        [Fact]
        public void SavedDates_ComeBackUnchangedWhenTheDisplayLanguageDiffersFromTheRegionalFormat()
        {
            var file = NewFile("mahnung.pdf");
            // The two cultures disagree on date order. With en-US formatting, 2026-04-03 becomes
            // 4/3/2026, which de-DE would read as 4 March, so a mix-up would change the dates read
            // back.
            var thread = System.Threading.Thread.CurrentThread;
            var culture = thread.CurrentCulture;
            var uiCulture = thread.CurrentUICulture;
            thread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            thread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
            // try/finally restores both per-thread cultures even when an assert fails, so later
            // tests on this thread are not affected.
            try
            {
                using (var host = new TrayHost())
                using (var workspace = new DeckWorkspace())
                {
                    var provider = host.ShowIndexMask("IndexMaskProvider", workspace, new MessageListener());
                    provider.ShowIndex(host.OpenDocument(file));
                    Presentation(provider).DocumentDate = new DateTime(2026, 4, 3);
                    Presentation(provider).ReminderDate = new DateTime(2026, 6, 5);
                    provider.SaveOnClose();

                    // Reopening the same file makes the presentation load what SaveOnClose stored,
                    // so the dates pass through storage and not just memory.
                    provider.ShowIndex(host.OpenDocument(file));
                    Assert.Equal(new DateTime(2026, 4, 3), Presentation(provider).DocumentDate);
                    Assert.Equal(new DateTime(2026, 6, 5), Presentation(provider).ReminderDate);
                }
            }
            finally
            {
                thread.CurrentCulture = culture;
                thread.CurrentUICulture = uiCulture;
            }
        }

        [Fact]
        public void ShowIndex_FillsEmptyFieldsFromTheAnalyserDataButKeepsStoredValues()
        {
            var file = NewFile("lohn.pdf");
            var stored = NewFile("lohn-abgelegt.pdf");
            // Analyser data offer alternatives per key; the expected value is the only alternative
            // given.
            File.WriteAllText(file + ".analyser.xml",
                "<AnalyserData><Item key=\"IndexMask.TopicExtension\"><Alternatives><Alternative><Value>Lohnsteuer</Value></Alternative></Alternatives></Item></AnalyserData>");
            using (var host = new TrayHost())
            using (var workspace = new DeckWorkspace())
            {
                var provider = host.ShowIndexMask("IndexMaskProvider", workspace, new MessageListener());
                provider.ShowIndex(host.OpenDocument(file));
                Assert.Equal("Lohnsteuer", Presentation(provider).TopicExtension);

                // The second document has the same analyser data plus stored index data for the
                // same key, so the asserted value shows stored data winning.
                File.Copy(file + ".analyser.xml", stored + ".analyser.xml");
                File.WriteAllText(stored + ".index.xml", IndexData("IndexMask.TopicExtension", "Bescheid 2025"));
                provider.ShowIndex(host.OpenDocument(stored));
                Assert.Equal("Bescheid 2025", Presentation(provider).TopicExtension);
            }
        }

        [Fact]
        public void TopicRules_ComeFromTheDataServiceAndTheChosenRuleNamesTheTopic()
        {
            // Points the data service at the example data that supplies the topic rules.
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", Example());
            using (var host = new TrayHost())
            using (var form = new System.Windows.Forms.Form())
            {
                var workspace = new DeckWorkspace();
                form.Controls.Add(workspace);
                var provider = host.ShowIndexMask("IndexMaskProvider", workspace, new MessageListener());
                provider.ShowIndex(host.OpenDocument(NewFile("abrechnung.pdf")));
                form.Show();
                var presentation = Presentation(provider);
                var topicExtension = form.Controls.Find("txtTopicExtension", true).Single();
                Assert.False(topicExtension.Enabled);

                // The box's Enabled follows TopicExtensionEnabled, which no change notice names.
                presentation.SelectedTopicRule = presentation.TopicRules.Single(r => r.Description == "Lohnabrechnung").ID;
                Assert.True(topicExtension.Enabled, "the topic-extension box is enabled once a topic rule is chosen");
                presentation.TopicExtension = "März 2026";
                // Example: rule description "Lohnabrechnung" plus extension "März 2026" gives the
                // topic, joined by one space.
                Assert.Equal("Lohnabrechnung März 2026", presentation.Topic);
                form.Close();
            }
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so the example folder
        /// is found three directories above the file's folder, in the source tree rather than the
        /// build output.
        /// </summary>
        private static string Example([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "Torderel.Sdd", "example"));
        }

        private string NewFile(string name)
        {
            var file = Path.Combine(folder, name);
            // The content only makes the file exist; nothing here reads it back.
            File.WriteAllText(file, "%PDF-1.4");
            return file;
        }

        private static IIndexMaskPresentation Presentation(ISingleSelectIndexMaskProvider provider)
        {
            // The provider is a WorkItem at run time. Its presentation is read from State under
            // this key on each call, so callers always get the one currently held there.
            return (IIndexMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"];
        }

        private static string IndexData(string key, string value)
        {
            // Example: IndexData("K", "V") gives SerializedIndexData > IndexDataItems >
            // IndexDataItem with Key K and Value V, the Value element the first test searches for.
            return new XElement("SerializedIndexData", new XElement("IndexDataItems",
                new XElement("IndexDataItem", new XElement("Key", key), new XElement("Value", value)))).ToString();
        }
    }
}
