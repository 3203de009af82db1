// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Common): the tray's enterprise-wide
// settings, read and written by the settings manager under "PeldeRel.Settings.GlobalSettings".
using System;
using Torderel.Framework.SettingsModel;

namespace PeldeRel.Dokumentekorb.Common
{
    [Serializable]
    public class GlobalSettings : ISettings
    {
        /// <summary>
        /// Topics are picked from the old topic list instead of the topic rules.
        /// </summary>
        public bool UseLegacyBetreff { get; set; }

        /// <summary>
        /// A topic taken from a rule may still be edited.
        /// </summary>
        public bool EnableEditBetreff { get; set; }

        public bool IsDirty { get; set; }
    }
}
