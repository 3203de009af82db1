/*
 * Checks that the global settings work item, run through the tray host, writes its edited
 * presentation to the settings store when the save action runs. Each instance points
 * TORDEREL_SETTINGS at its own temp folder in the constructor. Dispose restores the earlier value
 * and deletes the folder, so the read-back sees only what this save wrote.
 */
using System;
using System.IO;
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Host;
using Torderel.Framework.SettingsModel;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// The global settings page of the plug-in as the host's settings window runs it.
    /// </summary>
    public class GlobalSettingsTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps the folders of repeated or parallel runs apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "p004-settings-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read by the field initializer, which runs before the constructor overwrites the
        /// variable, so Dispose can put back the earlier value, even when it was unset.
        /// </summary>
        private readonly string previous = Environment.GetEnvironmentVariable("TORDEREL_SETTINGS");

        public GlobalSettingsTests()
        {
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", previous);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void SaveAction_WritesTheEditedGlobalSettings()
        {
            using (var host = new TrayHost())
            {
                var workItem = host.RunWorkItem("Torderel.PeldeRel.DocTrayPlugIn.Workflow.GlobalSettingsWorkItem");
                var presentation = (GlobalSettingsPresentation)workItem.State["Torderel.PeldeRel.Workflow.GlobalSettingsState"];
                // Only this flag is edited, so the stored UseLegacyBetreff is expected to stay
                // false.
                presentation.EnableEditBetreff = true;

                Assert.True(host.ActionManager.Execute("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveGlobalSettings"));

                var saved = new SettingsManager().ReadSettings<GlobalSettings>("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.GlobalSettings");
                Assert.True(saved.EnableEditBetreff);
                Assert.False(saved.UseLegacyBetreff);
                Assert.True(saved.IsDirty);
            }
        }
    }
}
