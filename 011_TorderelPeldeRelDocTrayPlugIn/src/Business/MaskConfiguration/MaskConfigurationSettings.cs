/*
 * The stored mask configurations of the plug-in, kept by the settings manager under
 * "PeldeRel.Settings.MaskConfiguration".
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System;
    using System.Collections.Generic;
    using Torderel.Framework.SettingsModel;

    [Serializable]
    public class MaskConfigurationSettings : ISettings
    {
        public List<AvailableMaskConfiguration> Configurations { get; set; } = new List<AvailableMaskConfiguration>();

        public bool IsDirty { get; set; }
    }
}
