/*
 * Checks that filing with an empty mandatory client field files nothing and reports the field. The
 * test writes a config database, restarts the tray process, copies the example mask configuration
 * into a temp settings folder, and shows the index mask for a stub PDF in the host's main window.
 * It then archives with the console captured, and expects one message at the listener and the
 * field named in the console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Windows.Forms;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// Data-quality messages: filing checks the fields that the mask configuration marks
    /// mandatory and reports each empty one to the tray's data-quality window.
    /// </summary>
    [Collection("Archive session")]
    public class DataQualityTests
    {
        [Fact]
        public void Archive_WithoutTheMandatoryClient_ReportsTheFieldToTheDataQualityWindowAndFilesNothing()
        {
            var store = Path.Combine(Path.GetTempPath(), "p004-quality-configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())))).Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            TrayProcess.Restart();
            // The example mask configuration marks the client mandatory.
            var settings = Path.Combine(Path.GetTempPath(), "p004-quality-settings", "PeldeRel.Dokumentekorb.SettingsContext.Enterprise");
            Directory.CreateDirectory(settings);
            // Overwrite is on because the temp path, and any earlier copy in it, stays from run to
            // run.
            File.Copy(Path.Combine(Example(), "PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.MaskConfiguration.xml"),
                Path.Combine(settings, "PeldeRel.Settings.MaskConfiguration.xml"), true);
            // Points at the parent of the context folder, matching the layout of the example
            // settings.
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", Path.GetDirectoryName(settings));
            var file = Path.Combine(Path.GetTempPath(), "p004-quality.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            // No sidecar, so the client field starts empty.
            File.Delete(file + ".index.xml");

            using (var host = new TrayHost())
            {
                var listener = new MessageListener();
                var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
                host.MainWindow.Controls.Add(workspace);
                var provider = host.ShowIndexMask("IndexMaskProvider", workspace, listener);
                var document = host.OpenDocument(file);
                provider.ShowIndex(document);
                host.MainWindow.Show();

                var window = new StringWriter();
                var console = Console.Out;
                // Console output is captured for the archive call only; the finally block restores
                // the writer even if the assertion throws.
                Console.SetOut(window);
                try
                {
                    Assert.Empty(provider.Archive(new List<ITrayDocument> { document }));
                }
                finally
                {
                    Console.SetOut(console);
                }

                Assert.Equal("DKO10001", listener.Messages.Single().MessageId);
                Assert.Contains("Data quality (Mandant): DKO10001 Das Feld Mandant muss gefüllt werden.", window.ToString());
            }
        }

        private static string Example([CallerFilePath] string source = "")
        {
            // Resolves the example settings folder from this source file's location, three levels
            // up and then into stubs.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "DocTrayHost", "example", "Settings"));
        }
    }
}
