/*
 * Checks saving, finding, applying and resetting a mask configuration with a settings store in a
 * fresh temporary folder. The constructor points the TORDEREL_SETTINGS environment variable at
 * that folder and Dispose restores the earlier value and deletes the folder, so each test starts
 * with nothing saved. New managers are created after saving, so what they return is read back from
 * the store that an earlier manager wrote.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Torderel.Framework.SettingsModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Xunit;

namespace Enterprise.Tests.P012
{
    /// <summary>
    /// Mask configuration (applied by every mask): a saved configuration hides its
    /// controls and names the mandatory ones, unless the presentation's confirmation overrules it;
    /// an unknown configuration id falls back to the default configuration of the mask part.
    /// </summary>
    public class MaskConfigurationTests : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps repeated or parallel runs from sharing settings.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "h012-settings-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the value before it
        /// is changed; it may be null, which Dispose writes back as is.
        /// </summary>
        private readonly string previous = Environment.GetEnvironmentVariable("TORDEREL_SETTINGS");

        public MaskConfigurationTests()
        {
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TORDEREL_SETTINGS", previous);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private static MaskConfigurationManager NewManager()
        {
            return new MaskConfigurationManager { SettingsManager = new SettingsManager() };
        }

        [Fact]
        public void SavedDefaultConfiguration_HidesAndRequiresItsControls()
        {
            var configuration = new AvailableMaskConfiguration { Id = "A", Name = "Standard", DefaultConfiguration = true, ProgramPart = ProgramParts.CompanyArchive };
            configuration.Controls.Add(new MaskControlConfiguration { Name = "txtTopic", Visible = false, Mandatory = true });
            configuration.Controls.Add(new MaskControlConfiguration { Name = "cmbRegister", Visible = true });
            Assert.True(NewManager().SaveConfiguration(configuration));

            var manager = NewManager();
            // The id "unknown" matches no saved configuration, so the default one for
            // CompanyArchive, "A", is returned.
            var stored = manager.GetConfiguration(ProgramParts.CompanyArchive, "unknown");
            Assert.Equal("A", stored.Id);
            // A configuration belongs to its program part: asking AssociationArchive for "A" finds
            // nothing.
            Assert.Null(manager.GetConfiguration(ProgramParts.AssociationArchive, "A"));

            var panel = new Panel();
            var inner = new Panel();
            var topic = new TextBox { Name = "txtTopic" };
            var register = new ComboBox { Name = "cmbRegister", Visible = false };
            // topic sits one panel below the panel passed in, yet applying the configuration still
            // reaches and hides it.
            inner.Controls.Add(topic);
            panel.Controls.Add(inner);
            panel.Controls.Add(register);

            // The callback receives a control key, a property and the configured value and returns
            // the value to use; returning preferred keeps the configuration as saved.
            Assert.True(manager.ApplyConfiguration(stored, panel, (key, property, preferred) => preferred));
            Assert.False(topic.Visible);
            // Only txtTopic is marked Mandatory, so it is the single mandatory control.
            Assert.Equal(new[] { "txtTopic" }, manager.GetMandatoryControls(stored, (key, property, preferred) => preferred));

            // The presentation may keep a control shown or optional whatever the configuration says.
            manager.ApplyConfiguration(stored, panel, (key, property, preferred) => key == "txtTopic" || preferred);
            // A callback returning false for every control makes none mandatory, so the list is
            // empty.
            Assert.True(inner.Controls[0] == topic && manager.GetMandatoryControls(stored, (key, property, preferred) => false).Count == 0);

            Assert.True(manager.CanResetConfiguration());
            Assert.True(manager.ResetConfiguration());
            // A new manager no longer finds "A" after the reset, so the reset removed the saved
            // configuration from the store.
            Assert.Null(NewManager().GetConfiguration(ProgramParts.CompanyArchive, "A"));
        }
    }
}
