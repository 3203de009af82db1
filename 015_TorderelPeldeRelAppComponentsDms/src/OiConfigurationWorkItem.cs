/*
 * The work item behind the Office-integration settings page of the ProDiag plug-in. It lays the
 * Office-integration settings (read through the OI settings service) out as a field map: one entry
 * per setting, named after it, in the category of the settings group it belongs to, and one per
 * Office component (its Active flag). It shows the page in the shell's main workspace when it
 * runs; when the person saves after a change, it writes the valid values back into the settings
 * and has the service store them. Reset goes back to the settings the service reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.Framework.EventModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.PresentationModel;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Interfaces;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.ProDiag.PlugInInterfaces;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics
{
    /// <summary>
    /// The settings object and its field map are loaded together on the first read of
    /// OiSettingsFieldMap and then kept. Every map entry holds its value as text. OnSave reads the
    /// map first, which also loads the settings, and then turns the edited text back into that same
    /// settings object. For each entry it uses the category to choose between an Office component,
    /// found by its application name, and a property of a settings group, found by reflection.
    /// ResetConfiguration never replaces the settings object. It copies re-read values into the
    /// existing entries and flags them, so the next save stores them.
    /// </summary>
    public class OiConfigurationWorkItem : UIWorkItem, IOiConfigurationWorkItem
    {
        /// <summary>
        /// Category of the component entries; OnSave uses it to send these entries to the component
        /// list instead of looking for a settings group.
        /// </summary>
        private const string OfficeComponentsCategory = "OfficeComponents";

        /// <summary>
        /// The object OnSave changes and stores; it is loaded with the map and kept across resets.
        /// </summary>
        private OiSettings _oiSettings;
        private IList<OiPropertyItem> _oiSettingsFieldMap;
        private bool _isDirty;

        [ServiceDependency]
        public ISystemManager SystemManager { get; set; }

        [ServiceDependency]
        public IProDiagShellManager ProDiagShellManager { get; set; }

        private IOiSettingsService OiSettingsService
        {
            // Looked up through the DMS service provider on each access, not kept.
            get { return DmsServiceProvider.GetService<IOiSettingsService>(); }
        }

        public IList<OiPropertyItem> OiSettingsFieldMap
        {
            get
            {
                if (_oiSettingsFieldMap == null)
                {
                    // Both are set in the same step, so the map always describes the settings
                    // object that OnSave writes into.
                    _oiSettings = OiSettingsService.ReadOiSettings();
                    _oiSettingsFieldMap = CreateFieldMap(_oiSettings);
                }
                return _oiSettingsFieldMap;
            }
        }

        public ProDiagConfiguration Configuration
        {
            get { return SystemManager.Configuration; }
        }

        public bool IsAdvancedMode
        {
            get { return ProDiagShellManager.IsAdvancedMode; }
        }

        public void SetDirty()
        {
            _isDirty = true;
        }

        public void ResetConfiguration()
        {
            var settings = OiSettingsService.ReadOiSettings();
            foreach (var item in CreateFieldMap(settings))
            {
                // Entries are matched by Name alone; if names repeat, the first entry wins, and
                // component entries come first in the map.
                var current = OiSettingsFieldMap.FirstOrDefault(p => p.Name == item.Name);
                // Only entries whose text differs are changed, made valid and flagged. Example:
                // stored "True", edited to "False", re-read "True": the entry goes back to "True"
                // and is flagged dirty, so the next save writes it.
                if (current != null && current.Value != item.Value)
                {
                    current.Value = item.Value;
                    current.IsValid = true;
                    current.IsDirty = true;
                    SetDirty();
                }
            }
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            var smartPart = Items.AddNew<OiConfigurationSmartPart>(Globals.SmartPartKeys.OiConfiguration);
            Workspaces[ProDiagShellNames.MainWorkspace].Show(smartPart);
        }

        [EventSubscription(ProDiagShellNames.SaveTopic)]
        public void OnSave(object sender, EventArgs e)
        {
            if (!_isDirty)
            {
                return;
            }
            // Only entries that are both changed and valid are written; an invalid edit stays in
            // the map and stays flagged.
            foreach (var item in OiSettingsFieldMap.Where(p => p.IsDirty && p.IsValid))
            {
                if (item.Categorie == OfficeComponentsCategory)
                {
                    // The component is matched by its application name as text; bool.Parse accepts
                    // True or False in any case and throws on other text.
                    _oiSettings.OfficeComponents.First(c => c.ApplicationName.ToString() == item.Name).Active = bool.Parse(item.Value);
                }
                else
                {
                    // Category holds the name of the settings group property and Name the property
                    // inside that group, as CreateFieldMap set them.
                    var group = typeof(OiSettings).GetProperty(item.Categorie).GetValue(_oiSettings, null);
                    var property = group.GetType().GetProperty(item.Name);
                    // The text is converted with the invariant culture, the same culture
                    // CreateFieldMap wrote it with, so values read back the same whatever the
                    // machine's culture.
                    property.SetValue(group, Convert.ChangeType(item.Value, property.PropertyType, CultureInfo.InvariantCulture), null);
                }
                item.IsDirty = false;
            }
            // The whole settings object is stored, even when every flagged entry was invalid and
            // nothing was changed.
            OiSettingsService.WriteOiSettings(_oiSettings);
            // Cleared even when invalid entries stay flagged; they are looked at again only after
            // a later change raises the flag.
            _isDirty = false;
        }

        private static IList<OiPropertyItem> CreateFieldMap(OiSettings settings)
        {
            var fieldMap = new List<OiPropertyItem>();
            foreach (var component in settings.OfficeComponents)
            {
                // Component entries come first, one per component, each holding its Active flag as
                // "True" or "False".
                fieldMap.Add(new OiPropertyItem { Name = component.ApplicationName.ToString(), Categorie = OfficeComponentsCategory, Value = component.Active.ToString(), IsValid = true });
            }
            // Every other public property of OiSettings is taken as a settings group, and each
            // public property of that group becomes one entry.
            foreach (var groupProperty in typeof(OiSettings).GetProperties().Where(p => p.PropertyType != typeof(List<OfficeComponent>)))
            {
                var group = groupProperty.GetValue(settings, null);
                foreach (var property in groupProperty.PropertyType.GetProperties())
                {
                    fieldMap.Add(new OiPropertyItem
                    {
                        Name = property.Name,
                        Categorie = groupProperty.Name,
                        Value = group == null ? null : Convert.ToString(property.GetValue(group, null), CultureInfo.InvariantCulture),
                        IsValid = true
                    });
                }
            }
            return fieldMap;
        }
    }
}
