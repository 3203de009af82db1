/*
 * One validation rule of the plug-in configuration: the setting it is for (Name), its type
 * (INT, STRING or BOOL), the range of an INT, the values a STRING may take, whether it is shown
 * only in advanced mode and whether it is left out of the settings screen.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.XmlSerializer
{
    [Serializable]
    public class OiSettingsValidationItem
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public List<string> AcceptedStringValues { get; set; } = new List<string>();

        public bool NeedAdvancedMode { get; set; }

        public bool Ignore { get; set; }
    }
}
