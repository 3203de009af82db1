/*
 * Keeps the mask configurations (through the settings manager) and applies them: a control named
 * in a configuration is shown or hidden, and enabled or disabled, as configured, unless the
 * presentation's confirmation delegate decides otherwise; mandatory controls are those whose
 * Mandatory flag the delegate confirms. A program part without a stored configuration keeps its
 * controls as designed.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.SettingsModel;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    /// <summary>
    /// Settings dereferences SettingsManager without a null check, so that property must be set
    /// before any member that reads or writes configurations is called.
    /// </summary>
    [Service(typeof(IMaskConfigurationManager))]
    public class MaskConfigurationManager : IMaskConfigurationManager
    {
        private const string SettingsContext = "PeldeRel.Dokumentekorb.SettingsContext.Enterprise";

        private const string SettingsKey = "PeldeRel.Settings.MaskConfiguration";

        /// <summary>
        /// Holds the loaded settings. It stays null until Settings is first read, and
        /// ResetConfiguration replaces it.
        /// </summary>
        private MaskConfigurationSettings settings;

        [ServiceDependency]
        public ISettingsManager SettingsManager { get; set; }

        private MaskConfigurationSettings Settings
        {
            // The store is read only once. If it returns null, an empty settings object is used
            // instead and cached as well. SaveConfiguration changes this cached instance and then
            // writes it back.
            get { return settings ?? (settings = SettingsManager.ReadSettings<MaskConfigurationSettings>(SettingsContext, SettingsKey) ?? new MaskConfigurationSettings()); }
        }

        public IList<string> GetAvailableMaskParts()
        {
            // Each public static field of ProgramParts is cast to string, so a non-string field
            // would make this cast throw. Stored program parts are appended after these fields,
            // and Distinct keeps only the first occurrence of each name.
            return typeof(ProgramParts).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(field => (string)field.GetValue(null))
                .Concat(Settings.Configurations.Select(configuration => configuration.ProgramPart))
                .Distinct().ToList();
        }

        public IAvailableMaskConfiguration GetConfiguration(string maskPart, string configurationId)
        {
            // Example: if the part has "A" (not default) and "B" (default), asking for "C" returns
            // B. If nothing matches and no configuration is the default, the result is null.
            var configurations = Settings.Configurations.Where(configuration => configuration.ProgramPart == maskPart).ToList();
            return configurations.FirstOrDefault(configuration => configuration.Id == configurationId)
                   ?? configurations.FirstOrDefault(configuration => configuration.DefaultConfiguration);
        }

        /// <summary>
        /// Returns false without touching any control when either argument is null. Otherwise it
        /// returns true, even when no named control was found.
        /// </summary>
        public bool ApplyConfiguration(IAvailableMaskConfiguration configuration, Control parentControl, ConfirmConfigurationValue confirmConfigurationDelegate)
        {
            if (configuration == null || parentControl == null)
            {
                return false;
            }

            foreach (var controlConfiguration in configuration.ControlConfiguration.Values)
            {
                // AssociatedControl takes precedence over Name for the lookup, but the delegate is
                // always asked with Name.
                var controlName = string.IsNullOrEmpty(controlConfiguration.AssociatedControl) ? controlConfiguration.Name : controlConfiguration.AssociatedControl;
                // Passing true searches all descendants, not only direct children. Every control
                // carrying that name gets the same values, and an empty result simply skips the
                // entry.
                foreach (var control in parentControl.Controls.Find(controlName, true))
                {
                    // When a delegate is given, it receives the configured value and its return
                    // value replaces it.
                    control.Visible = confirmConfigurationDelegate == null
                        ? controlConfiguration.Visible
                        : confirmConfigurationDelegate(controlConfiguration.Name, ConfiguredProperty.Visible, controlConfiguration.Visible);
                    control.Enabled = confirmConfigurationDelegate == null
                        ? controlConfiguration.Visible
                        : confirmConfigurationDelegate(controlConfiguration.Name, ConfiguredProperty.Enabled, controlConfiguration.Visible);
                }
            }

            return true;
        }

        /// <summary>
        /// A null configuration yields a new empty list. Names are chosen by the same
        /// AssociatedControl-over-Name rule as ApplyConfiguration, so the results match the
        /// controls that method looks up.
        /// </summary>
        public IList<string> GetMandatoryControls(IAvailableMaskConfiguration configuration, ConfirmConfigurationValue confirmConfigurationDelegate)
        {
            if (configuration == null)
            {
                return new List<string>();
            }

            return configuration.ControlConfiguration.Values
                .Where(controlConfiguration => confirmConfigurationDelegate == null
                    ? controlConfiguration.Mandatory
                    : confirmConfigurationDelegate(controlConfiguration.Name, ConfiguredProperty.Mandatory, controlConfiguration.Mandatory))
                .Select(controlConfiguration => string.IsNullOrEmpty(controlConfiguration.AssociatedControl) ? controlConfiguration.Name : controlConfiguration.AssociatedControl)
                .ToList();
        }

        public IMaskPresentation GetConfigurationPresentation(string maskPart)
        {
            // The part's stored configurations are copied into a new list, so adding or removing
            // entries there does not change Settings.Configurations.
            var part = new ConfigurableMaskPart(maskPart, Settings.Configurations.Where(configuration => configuration.ProgramPart == maskPart));
            // The first default configuration is chosen, otherwise the first configuration,
            // otherwise null. An unknown part still gets an empty part object, so MaskSelected is
            // true.
            return new MaskPresentation { MaskPart = part, CurrentConfiguration = part.Configurations.FirstOrDefault(configuration => configuration.DefaultConfiguration) ?? part.Configurations.FirstOrDefault() };
        }

        public bool ResetConfiguration()
        {
            // When nothing is stored, nothing is written and false is returned.
            if (!CanResetConfiguration())
            {
                return false;
            }

            // The cache is replaced as well, so later reads see the empty settings without going
            // back to the store.
            settings = new MaskConfigurationSettings();
            SettingsManager.WriteSettings(SettingsContext, settings, SettingsKey);
            return true;
        }

        public bool CanResetConfiguration()
        {
            return Settings.Configurations.Count > 0;
        }

        public bool SaveConfiguration(IAvailableMaskConfiguration configuration)
        {
            // Only the concrete AvailableMaskConfiguration type is accepted. Any other
            // implementation, or null, returns false and writes nothing.
            var stored = configuration as AvailableMaskConfiguration;
            if (stored == null)
            {
                return false;
            }

            // ProgramPart together with Id acts as the key, so saving again replaces the entry
            // instead of duplicating it. The entry moves to the end of the list, which can change
            // which default GetConfiguration finds first.
            Settings.Configurations.RemoveAll(existing => existing.ProgramPart == stored.ProgramPart && existing.Id == stored.Id);
            Settings.Configurations.Add(stored);
            // The whole settings object is written, not only the saved entry.
            SettingsManager.WriteSettings(SettingsContext, Settings, SettingsKey);
            return true;
        }

        private sealed class ConfigurableMaskPart : IConfigurableMaskPart
        {
            public ConfigurableMaskPart(string programPart, IEnumerable<AvailableMaskConfiguration> configurations)
            {
                // Type and Name both carry the program part string.
                Type = programPart;
                Name = programPart;
                Configurations = new BindingList<IAvailableMaskConfiguration>(configurations.Cast<IAvailableMaskConfiguration>().ToList());
            }

            public BindingList<IAvailableMaskConfiguration> Configurations { get; private set; }

            public string Type { get; private set; }

            public string Name { get; private set; }
        }

        private sealed class MaskPresentation : IMaskPresentation
        {
            public IAvailableMaskConfiguration CurrentConfiguration { get; set; }

            public IConfigurableMaskPart MaskPart { get; set; }

            public BindingList<IAvailableMaskConfiguration> AvailableMaskConfigurations
            {
                // Returns the part's own list, so edits made through it reach
                // MaskPart.Configurations.
                get { return MaskPart == null ? new BindingList<IAvailableMaskConfiguration>() : MaskPart.Configurations; }
            }

            public BindingList<IMaskControlConfiguration> ControlsConfiguration
            {
                get
                {
                    // A new list ordered by Position is built on every get. Adding or removing
                    // items in it is not kept.
                    return new BindingList<IMaskControlConfiguration>(CurrentConfiguration == null
                        ? new List<IMaskControlConfiguration>()
                        : CurrentConfiguration.ControlConfiguration.Values.OrderBy(control => control.Position).ToList());
                }
            }

            public bool MaskSelected
            {
                get { return MaskPart != null; }
            }

            public bool ConfigurationSelected
            {
                get { return CurrentConfiguration != null; }
            }

            /// <summary>
            /// GetConfigurationPresentation does not set OwnerType or Owner, so they stay null
            /// there.
            /// </summary>
            public string OwnerType { get; set; }

            public int? Owner { get; set; }

            /// <summary>
            /// Matches ConfigurationSelected: any selected configuration counts as editable.
            /// </summary>
            public bool IsEditable
            {
                get { return CurrentConfiguration != null; }
            }
        }
    }
}
