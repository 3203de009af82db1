/*
 * Runs the plug-in's settings extension against a settings store in a fresh temp folder. The
 * constructor writes one mask configuration with two controls. Each test signs in a user and lets
 * the extension load its pages into a SettingsDialogItem tree. One test edits and saves a page;
 * the other checks that a user without administration gets no pages. Dispose restores the thread
 * principal and the environment variable, then deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.MicroParts.SettingsDialog;
using Torderel.Framework.SettingsModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// The plug-in's mask configuration pages in the host's settings dialog.
    /// </summary>
    public class MaskSettingsTests : IDisposable
    {
        private const string Context = "PeldeRel.Dokumentekorb.SettingsContext.Enterprise";
        private const string Key = "PeldeRel.Settings.MaskConfiguration";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "p004-masks-" + Guid.NewGuid().ToString("N"));
        private readonly string previous = Environment.GetEnvironmentVariable("TORDEREL_SETTINGS");
        /// <summary>
        /// Kept because SignIn runs on this thread, and Dispose puts the principal from before the
        /// test back.
        /// </summary>
        private readonly System.Security.Principal.IPrincipal principal = Thread.CurrentPrincipal;

        public MaskSettingsTests()
        {
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", folder);
            var settings = new MaskConfigurationSettings();
            // The single configuration is filed under program part DocumentBasketArchiveData,
            // where the test looks up the page and expects this Id as its key.
            var configuration = new AvailableMaskConfiguration { Id = "ArchiveData.Standard", Name = "Archivdaten", ProgramPart = "DocumentBasketArchiveData", DefaultConfiguration = true };
            // Added with Position 2 before the control at Position 1, so the order the
            // presentation reports shows that controls are sorted by Position.
            configuration.Controls.Add(new MaskControlConfiguration { Name = "panelClient", AssociatedControl = "cmbTaxClient", Parent = "flowLayoutArchiveData", Position = 2, Mandatory = true });
            configuration.Controls.Add(new MaskControlConfiguration { Name = "panelLawFile", AssociatedControl = "cmbLawfile", Parent = "flowLayoutArchiveData", Position = 1 });
            settings.Configurations.Add(configuration);
            // Written before any host starts, so the extension loads this configuration when it
            // builds its pages.
            new SettingsManager().WriteSettings(Context, settings, Key);
        }

        public void Dispose()
        {
            Thread.CurrentPrincipal = principal;
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", previous);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SaveSettings_StoresTheEditedControlsOfTheSelectedPage()
        {
            using (var host = new TrayHost())
            {
                host.SignIn("admin", "Administrator");
                var extension = host.GetExtensions<IDocTraySettingsExtension>().Single();
                var root = new SettingsDialogItem("root", "root", null, null);
                extension.LoadSettingsWorkItems(root);
                // Expected tree: one item under root, one child per program part, and one page per
                // configuration beneath it.
                var page = root.Items.Single().Items.Single(i => i.Key == "DocumentBasketArchiveData").Items.Single();
                Assert.Equal("ArchiveData.Standard", page.Key);
                Assert.NotNull(page.SmartPart);

                extension.UpdateSettingsPage(page.Key);
                page.WorkItem.Activate();
                var presentation = (MaskConfigurationPresentation)page.WorkItem.State["Torderel.PeldeRel.Workflow.MaskConfigurationState"];
                Assert.Equal(new[] { "panelLawFile", "panelClient" }, presentation.ControlConfiguration.Select(c => c.Name));
                // Index 0 is panelLawFile after sorting, stored without Mandatory, so this edit is
                // a real change the save must write.
                presentation.ControlConfiguration[0].Mandatory = true;
                Assert.True(presentation.IsDirty);
                extension.SaveSettings();

                var saved = new SettingsManager().ReadSettings<MaskConfigurationSettings>(Context, Key).Configurations.Single();
                Assert.True(saved.Controls.Single(c => c.Name == "panelLawFile").Mandatory);
                // After SaveSettings the presentation no longer reports unsaved changes.
                Assert.False(presentation.IsDirty);
                extension.DisposeSettingsWorkItems();
            }
        }

        [Fact]
        public void LoadSettingsWorkItems_OffersNoPagesToAUserWithoutAdministration()
        {
            using (var host = new TrayHost())
            {
                // Signed in with the User role instead of Administrator.
                host.SignIn("clerk", "User");
                var extension = host.GetExtensions<IDocTraySettingsExtension>().Single();
                var root = new SettingsDialogItem("root", "root", null, null);

                extension.LoadSettingsWorkItems(root);

                Assert.Empty(root.Items);
            }
        }
    }
}
