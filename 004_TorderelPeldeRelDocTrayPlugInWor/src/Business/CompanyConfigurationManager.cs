/*
 * The company mask's configuration (through the settings manager, key
 * "PeldeRel.Settings.CompanyConfiguration"): order management system, account options, filing plan
 * mappings, invoice control processes, user groups and keyed settings. Without a stored
 * configuration the mask runs with the default invoice process and no mappings.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.SettingsModel;
    using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;

    /// <summary>
    /// Settings are read once per instance and kept, so later changes to the stored configuration
    /// are not seen by this instance.
    /// </summary>
    [Service(typeof(ICompanyConfigurationManager))]
    public class CompanyConfigurationManager : ICompanyConfigurationManager
    {
        private const string SettingsContext = "PeldeRel.Dokumentekorb.SettingsContext.Enterprise";

        private const string SettingsKey = "PeldeRel.Settings.CompanyConfiguration";

        /// <summary>
        /// Filled on the first access of Settings and never reset.
        /// </summary>
        private CompanyConfigurationSettings settings;

        [ServiceDependency]
        public ISettingsManager SettingsManager { get; set; }

        private CompanyConfigurationSettings Settings
        {
            // If nothing is stored, a new empty CompanyConfigurationSettings is cached, so its
            // lists are empty rather than null. SettingsManager must be injected before the first
            // access.
            get { return settings ?? (settings = SettingsManager.ReadSettings<CompanyConfigurationSettings>(SettingsContext, SettingsKey) ?? new CompanyConfigurationSettings()); }
        }

        public string ActiveOrderManagementSystem
        {
            get { return Settings.ActiveOrderManagementSystem; }
        }

        /// <summary>
        /// Null when the configuration holds no account option, which is also the case when no
        /// configuration is stored; the same holds for CounterAccount.
        /// </summary>
        public AccountOption Account
        {
            get { return Settings.Account; }
        }

        public AccountOption CounterAccount
        {
            get { return Settings.CounterAccount; }
        }

        /// <summary>
        /// The first process whose conditions all equal the document's fields; else the default one.
        /// </summary>
        public IInvoiceProcess GetActiveProcess(IDictionary<string, string> fieldDictionary)
        {
            var processes = Settings.InvoiceProcesses;
            // Default processes and processes without conditions never match here. Among the rest,
            // the first in stored order wins if every condition key is in the field dictionary
            // with an equal value, ignoring case. A null dictionary matches nothing.
            var matching = processes.Where(process => !process.IsDefault && process.Conditions.Count > 0).FirstOrDefault(process => process.Conditions.All(condition =>
            {
                string value;
                return fieldDictionary != null && fieldDictionary.TryGetValue(condition.Key, out value) && string.Equals(value, condition.Value, StringComparison.OrdinalIgnoreCase);
            }));
            // Fallback: the first stored default process, else a new one named Standard. Example:
            // with processes [A with condition Type=RE, B default], fields {Type: re} give A and
            // {Type: GS} give B; without B they give Standard.
            return matching ?? processes.FirstOrDefault(process => process.IsDefault) ?? new InvoiceProcess { Name = "Standard", IsDefault = true };
        }

        public int GetInvoiceProcessCount()
        {
            // Counts every stored process, default ones included; the built-in Standard fallback
            // is not counted, so the count is 0 when no configuration is stored.
            return Settings.InvoiceProcesses.Count;
        }

        public string GetFilingPlanMapping(string area, string folder, string register)
        {
            // Area and folder must match exactly, case included, and a mapping with an empty
            // register matches any register. The first match in stored order wins, so a
            // register-less mapping listed before a specific one hides it. Returns null when
            // nothing matches.
            var mapping = Settings.FilingPlanMappings.FirstOrDefault(m => m.Area == area && m.Folder == folder && (string.IsNullOrEmpty(m.Register) || m.Register == register));
            return mapping != null ? mapping.Mapping : null;
        }

        public bool IsCurrentUserInGroup(string group)
        {
            var userGroup = Settings.Groups.FirstOrDefault(g => string.Equals(g.Name, group, StringComparison.OrdinalIgnoreCase));
            // Compares against Environment.UserName, the logon name without its domain, ignoring
            // case; an unknown group gives false.
            return userGroup != null && userGroup.Members.Any(member => string.Equals(member, Environment.UserName, StringComparison.OrdinalIgnoreCase));
        }

        public string GetShSetting(string defaultValue)
        {
            // Section and key are both "Sh".
            return GetSetting("Sh", "Sh", defaultValue);
        }

        public string GetAccountSetting(string key, string defaultValue)
        {
            return GetSetting("Account", key, defaultValue);
        }

        public string GetZugferdSetting(string key, string defaultValue)
        {
            return GetSetting("Zugferd", key, defaultValue);
        }

        public bool GetAccountProposalSetting(string key, string defaultValue)
        {
            bool value;
            // The stored or default text must parse as a bool: "True" or "false" in any case
            // parse, anything else, null included, gives false.
            return bool.TryParse(GetSetting("AccountProposal", key, defaultValue), out value) && value;
        }

        public string GetArchiveInfo()
        {
            return Settings.ArchiveInfo;
        }

        private string GetSetting(string section, string key, string defaultValue)
        {
            // Section and key are compared exactly with ==, and the first matching entry wins; a
            // stored null value comes back as null, not as the default.
            var entry = Settings.Settings.FirstOrDefault(s => s.Section == section && s.Key == key);
            return entry != null ? entry.Value : defaultValue;
        }
    }
}
