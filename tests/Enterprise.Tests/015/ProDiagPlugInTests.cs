/*
 * Builds a throwaway installation under a unique temp folder, points PELDEREL_CONFIGDB at its
 * configuration database and registers the plug-in's services on a root work item before each
 * test; Dispose undoes all of it. Each test shows one work item in a deck workspace inside a real
 * form and changes controls of the smart part, found by a recursive search. It then fires the
 * shell's save topic through the event broker so the plug-in writes its changes. Results are read
 * back either as a component's tracing entry or as the Office integration settings deserialized
 * from the USER folder. Show must run before Find, Leave or Save, because those act on the smart
 * part it returns and the work item it starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.ProDiag.PlugInInterfaces;
using Torderel.ProDiag.Shell;
using Xunit;

namespace Enterprise.Tests.P015
{
    /// <summary>
    /// The ProDiag shell's part: a configuration database, the plug-in configuration and the Office
    /// integration settings made here; the plug-in's services registered, one of its work items run
    /// with its smart part in a window; values changed in the smart part's controls and saved.
    /// </summary>
    public class ProDiagPlugInTests : IDisposable
    {
        /// <summary>
        /// The GUID is new for each instance, and xUnit creates a fresh instance for each test, so
        /// no two tests share a folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p015-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This value is captured at construction so that Dispose can put back whatever the process
        /// had, including null.
        /// </summary>
        private readonly string _savedConfigDb = Environment.GetEnvironmentVariable("PELDEREL_CONFIGDB");
        private readonly WorkItem _root = new WorkItem();
        /// <summary>
        /// The shell manager is kept in a field because it is registered as a service and its
        /// Messages are checked by the last test.
        /// </summary>
        private readonly ProDiagShellManager _shellManager = new ProDiagShellManager();
        /// <summary>
        /// Only Show sets this, so it stays null when a test shows no page; that is why Dispose
        /// uses the null-conditional call.
        /// </summary>
        private Form _window;

        public ProDiagPlugInTests()
        {
            // These are the folders that the ConfigDB entries below name as prog, config, user and
            // log paths.
            foreach (var folder in new[] { "PROG", "CONFIG", "USER", "LOG" })
            {
                Directory.CreateDirectory(Path.Combine(_folder, folder));
            }
            const string configName = "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.PlugIn.Configuration.config";
            // The rules file is copied from the test binaries' folder, so a test may edit its own
            // copy (as the last test does) without touching the one in the build output.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configName), Path.Combine(_folder, "PROG", configName));
            // These are the starting Office settings in CONFIG: Outlook is inactive, the quit
            // delay is 2000 and the save format is olMSG. The tests compare against these values
            // and read saved results from USER instead.
            File.WriteAllText(Path.Combine(_folder, "CONFIG", "DMSClassicOISettings.xml"),
                "<OiSettings><OfficeComponents><OfficeComponent><ApplicationName>Outlook</ApplicationName><Active>false</Active></OfficeComponent></OfficeComponents>" +
                "<InfrastructureSettings><ApplicationQuitDelay>2000</ApplicationQuitDelay></InfrastructureSettings>" +
                "<OutlookSettings><SaveFormat>olMSG</SaveFormat></OutlookSettings></OiSettings>");
            // K0000180 gets all four paths, and K0000128 gets only a name and a log path; that
            // name, DMS-Server, is the label the tracing tests search for.
            File.WriteAllText(Path.Combine(_folder, "ConfigDB.xml"),
                "<ConfigDB><Component id=\"K0005198\" progPath=\"" + Path.Combine(_folder, "PROG") + "\"/>" +
                "<Component id=\"K0000180\" progPath=\"" + Path.Combine(_folder, "PROG") + "\" configPath=\"" + Path.Combine(_folder, "CONFIG") +
                "\" userConfigPath=\"" + Path.Combine(_folder, "USER") + "\" logPath=\"" + Path.Combine(_folder, "LOG") + "\"/>" +
                "<Component id=\"K0000128\" name=\"DMS-Server\" logPath=\"" + Path.Combine(_folder, "LOG") + "\"/></ConfigDB>");
            // This is set ahead of service registration and of every test body, so all later
            // component lookups resolve to this temporary database.
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", Path.Combine(_folder, "ConfigDB.xml"));
            _root.Services.Add<IEnvironmentManager>(new EnvironmentManager());
            _root.Services.Add<IProDiagShellManager>(_shellManager);
            // The services of the assembly holding OiConfigurationWorkItem are registered after
            // the environment manager and shell manager have been added above.
            PlugInLoader.RegisterServices(_root, typeof(OiConfigurationWorkItem).Assembly);
        }

        public void Dispose()
        {
            // This is null-conditional because _window exists only after Show.
            _window?.Dispose();
            _root.Terminate();
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", _savedConfigDb);
            // The delete is recursive, so everything written under the folder by the test goes
            // with it, including saved USER settings.
            Directory.Delete(_folder, true);
        }

        private string ConfigFile()
        {
            return Path.Combine(_folder, "PROG", "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.PlugIn.Configuration.config");
        }

        /// <summary>
        /// Hosts the workspace in an 1100x700 form under the shell's main workspace name, so a work
        /// item showing its view there lands in this deck. Run starts the work item; Show plus
        /// DoEvents lets the form create its controls and handle pending messages before the deck's
        /// active smart part is returned.
        /// </summary>
        private Control Show(Type workItemType)
        {
            var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
            _window = new Form { Width = 1100, Height = 700 };
            _window.Controls.Add(workspace);
            _root.Workspaces.Add(workspace, ProDiagShellNames.MainWorkspace);
            // The work item is added under its type's full name, so each type can be added only
            // once per root.
            _root.WorkItems.AddNew(workItemType, workItemType.FullName).Run();
            _window.Show();
            Application.DoEvents();
            return workspace.ActiveSmartPart;
        }

        private void Save()
        {
            // The test itself is passed as sender with empty arguments; nothing reaches disk until
            // this topic is fired.
            _root.EventBroker.Fire(ProDiagShellNames.SaveTopic, this, EventArgs.Empty);
        }

        /// <summary>
        /// Searches depth-first in control order, testing each control before its children. The
        /// first match wins, so with several matches the earliest in the tree is returned, and null
        /// is returned when none match.
        /// </summary>
        private static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                var found = control as T;
                if (found != null && match(found))
                    return found;
                found = Find(control, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static OiPropertyViewItem Setting(Control smartPart, string name)
        {
            // Matches on the item's GetName value, which the last test uses to show that a setting
            // without a rule gets no item.
            return Find<OiPropertyViewItem>(smartPart, v => v.GetName() == name);
        }

        private static void Leave(OiPropertyViewItem item, string text)
        {
            // Sets the text of the item's first text box, then invokes the item's private
            // Text_Leave handler by reflection, as a focus change would. This throws a
            // NullReferenceException if the item has no text box or no such method.
            Find<ExtendedTextBox>(item, t => true).Text = text;
            typeof(OiPropertyViewItem).GetMethod("Text_Leave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { item, EventArgs.Empty });
        }

        private OiSettings SavedOiSettings()
        {
            // Reads the USER copy, not the CONFIG file written in the constructor; this throws if
            // no save has written it.
            using (var reader = File.OpenText(Path.Combine(_folder, "USER", "DMSClassicOISettings.xml")))
                return (OiSettings)new XmlSerializer(typeof(OiSettings)).Deserialize(reader);
        }

        private static System.Collections.Generic.Dictionary<string, string> Tracing(string componentId)
        {
            // A new EnvironmentManager is used on each call to read the component's Tracing
            // section; its keys Enabled and Level are what the tests check.
            return new EnvironmentManager().GetComponent(componentId).GetDetailInfo(DetailInfoLocation.EnvironmentXml, DetailInfoSection.Registry, "Tracing");
        }

        [Fact]
        public void TracingChangedOnThePageIsWrittenToTheComponentWhenSaved()
        {
            var page = Show(typeof(ExtendedTracingsWorkItem));
            // Picks the row that contains a label reading DMS-Server, the name the constructor's
            // database gives K0000128.
            var row = Find<ExtendedTracingConfigurationItem>(page, r => Find<Label>(r, l => l.Text == "DMS-Server") != null);

            Find<ExtendedCheckBox>(row, c => c.Name == "CheckTraceActive").Checked = true;
            Find<ExtendedComboBox>(row, c => c.Name == "ComboTracingLevel").Text = "Verbose";
            Save();

            var tracing = Tracing("K0000128");
            // The checked box is expected to be stored as the text True.
            Assert.Equal("True", tracing["Enabled"]);
            Assert.Equal("Verbose", tracing["Level"]);
        }

        [Fact]
        public void ResetPutsTheConfiguredDefaultsBackIntoEveryComponent()
        {
            var page = Show(typeof(ExtendedTracingsWorkItem));
            var row = Find<ExtendedTracingConfigurationItem>(page, r => Find<Label>(r, l => l.Text == "DMS-Server") != null);
            Find<ExtendedComboBox>(row, c => c.Name == "ComboTracingLevel").Text = "Verbose";

            // The reset comes after the level was changed to Verbose, so the asserted False and
            // Warning show that the reset overrides an unsaved edit.
            Find<Button>(page, b => b.Name == "ButtonReset").PerformClick();
            Save();

            Assert.Equal("False", Tracing("K0000128")["Enabled"]);
            Assert.Equal("Warning", Tracing("K0000128")["Level"]);
        }

        [Fact]
        public void OfficeIntegrationSettingsChangedOnThePageAreStoredWhenSaved()
        {
            var page = Show(typeof(OiConfigurationWorkItem));

            // 5000 is accepted here, while 99999, -1 and abc are refused in the next test.
            Leave(Setting(page, "ApplicationQuitDelay"), "5000");
            // Selecting the text True in Outlook's combo box should flip Active from the false
            // written in the constructor.
            Find<ExtendedComboBox>(Setting(page, "Outlook"), c => true).SelectedItem = "True";
            Save();

            var saved = SavedOiSettings();
            Assert.Equal(5000, saved.InfrastructureSettings.ApplicationQuitDelay);
            Assert.True(saved.OfficeComponents.Single(c => c.ApplicationName == OiApplication.Outlook).Active);
            // SaveFormat was not touched, so olMSG must come through the save unchanged.
            Assert.Equal("olMSG", saved.OutlookSettings.SaveFormat);
        }

        [Fact]
        public void NumbersOutsideTheRuleOrNotNumbersAreNotTaken()
        {
            var page = Show(typeof(OiConfigurationWorkItem));
            // Each test has its own root, so its only child work item is the one Show just
            // started.
            var fieldMap = ((OiConfigurationWorkItem)_root.WorkItems.First().Value).OiSettingsFieldMap;

            // Each of these texts must leave the field invalid and keep 2000, the value from the
            // CONFIG settings.
            foreach (var text in new[] { "99999", "-1", "abc" })
            {
                Leave(Setting(page, "ApplicationQuitDelay"), text);
                var item = fieldMap.Single(p => p.Name == "ApplicationQuitDelay");
                Assert.False(item.IsValid);
                Assert.Equal("2000", item.Value);
            }
            Save();

            // With the field left invalid, the save writes no USER settings file at all.
            Assert.False(File.Exists(Path.Combine(_folder, "USER", "DMSClassicOISettings.xml")));
        }

        [Fact]
        public void SettingsWithoutARuleOrWithAnUnknownTypeAreReported()
        {
            // The rules copy is edited before the page is shown: the SaveFormat rule is removed
            // and the Outlook rule's type is set to DATE.
            var rules = XDocument.Load(ConfigFile());
            var validation = rules.Root.Element("OiSettingsValidation");
            validation.Elements("OiSettingsValidationItem").Single(r => (string)r.Element("Name") == "SaveFormat").Remove();
            validation.Elements("OiSettingsValidationItem").Single(r => (string)r.Element("Name") == "Outlook").Element("Type").Value = "DATE";
            rules.Save(ConfigFile());

            var page = Show(typeof(OiConfigurationWorkItem));

            // The missing rule is expected to be reported as DMS99003 and the unknown type as
            // DMS99007, each followed by the setting's name.
            Assert.Contains(_shellManager.Messages, m => m.StartsWith("DMS99003: SaveFormat"));
            Assert.Contains(_shellManager.Messages, m => m.StartsWith("DMS99007: Outlook"));
            // A setting without a rule gets no item on the page.
            Assert.Null(Setting(page, "SaveFormat"));
        }
    }
}
