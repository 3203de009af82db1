/*
 * Reads and writes the archive client's INI settings through the application wrapper; with
 * disableGuard the read runs on an unguarded application object (no login attempt).
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsConfigurationHandler))]
    public class DmsConfigurationHandler : IDmsConfigurationHandler
    {
        /// <summary>
        /// The three shorter overloads all fall through to the four-argument one; they fill in an
        /// empty default value and the guarded path where the caller does not give them.
        /// </summary>
        public string GetConfigurationValue(string section, string key)
        {
            return GetConfigurationValue(section, key, string.Empty, false);
        }

        public string GetConfigurationValue(string section, string key, string defaultValue)
        {
            return GetConfigurationValue(section, key, defaultValue, false);
        }

        public string GetConfigurationValue(string section, string key, bool disableGuard)
        {
            return GetConfigurationValue(section, key, string.Empty, disableGuard);
        }

        public string GetConfigurationValue(string section, string key, string defaultValue, bool disableGuard)
        {
            // On the guarded path the shared application object from SaperionComApi does the read,
            // so no new object is created.
            if (!disableGuard)
            {
                return SaperionComApi.Application.ReadString(section, key, defaultValue);
            }
            // On the unguarded path a fresh SaperionApplication is used for this one read. The
            // using blocks dispose in reverse order, so the guard scope ends first and the
            // application is disposed after it.
            using (var application = new SaperionApplication())
            using (DisableGuardNativeObject.Guard(application))
            {
                return application.ReadString(section, key, defaultValue);
            }
        }

        /// <summary>
        /// The INI type defaults to User. Writes always go through the shared application object,
        /// and there is no unguarded variant.
        /// </summary>
        public void SetConfigurationValue(string section, string key, string value, IniType iniType = IniType.User)
        {
            SaperionComApi.Application.WriteString(section, key, value, iniType);
        }

        /// <summary>
        /// The default "FALSE" makes a missing key read as false, the same as an explicit "FALSE".
        /// </summary>
        public bool IsRpClassicInstalled => IsTrue(GetConfigurationValue("PELDEREL-Modell", "RpClassic", "FALSE"));

        public bool SaveTopic => IsTrue(GetConfigurationValue("TORDEREL MaskControlSetting", "SaveBETREFF", "FALSE"));

        private static bool IsTrue(string value)
        {
            // Only "true" in any letter case or exactly "1" count as true. For example "TRUE"
            // gives true, but "yes", " 1" and null all give false.
            return string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase) || value == "1";
        }
    }
}
