/*
 * Wraps the enterprise-context global settings for a view. The settings are loaded lazily from the
 * settings manager on first access, and PropertyChanged is raised only when a value actually
 * changes. Save marks the settings dirty and writes them back under the same context and key they
 * were read from.
 */
using System.ComponentModel;
using PeldeRel.Dokumentekorb.Common;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.ServiceModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	public sealed class GlobalSettingsPresentation : IGlobalSettingsPresentation, INotifyPropertyChanged
	{
		private readonly ISettingsManager settingsManager;
		private GlobalSettings settings;

		internal GlobalSettings Settings
		{
			get
			{
				// Read once and cached, so every property edit changes the same object until Save
				// writes it. If ReadSettings returns null, the next access reads again.
				return settings ?? (settings = settingsManager.ReadSettings<GlobalSettings>("PeldeRel.Dokumentekorb.SettingsContext.Enterprise",
					"PeldeRel.Settings.GlobalSettings"));
			}
		}

		public GlobalSettingsPresentation([ServiceDependency] ISettingsManager settingsManager)
		{
			this.settingsManager = settingsManager;
		}

		public bool UseLegacyBetreff
		{
			get
			{ return Settings.UseLegacyBetreff; }
			set
			{
				// Setting an equal value returns early, so no PropertyChanged is raised.
				if (Settings.UseLegacyBetreff == value) return;
				Settings.UseLegacyBetreff = value;
				FirePropertyChanged("UseLegacyBetreff");
			}
		}

	    public bool EnableEditBetreff {
	        get {
	            return Settings.EnableEditBetreff;
	        }
	        set
	        {
	            if (Settings.EnableEditBetreff == value) return;
	            Settings.EnableEditBetreff = value;
	            FirePropertyChanged("EnableEditBetreff");
	        }
	    }

	    public event PropertyChangedEventHandler PropertyChanged;

		private void FirePropertyChanged(string property)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(property));
		}

		public void Save()
		{
			if (Settings != null)
			{
				// IsDirty is set on every Save, even when no property changed, before the object
				// is written.
				Settings.IsDirty = true;
				this.settingsManager.WriteSettings("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", Settings,
					"PeldeRel.Settings.GlobalSettings");
			}
		}
	}
}
