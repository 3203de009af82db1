/*
 * Reads and writes settings by section and key. Reads take an optional default and disableGuard
 * flag, and the write defaults to IniType.User scope. Two read-only flags report an installation
 * check and SaveTopic.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    public interface IDmsConfigurationHandler
    {
        string GetConfigurationValue(string section, string key);
        string GetConfigurationValue(string section, string key, string defaultValue);
        string GetConfigurationValue(string section, string key, bool disableGuard);
        string GetConfigurationValue(string section, string key, string defaultValue, bool disableGuard);
        void SetConfigurationValue(string section, string key, string value, IniType iniType = IniType.User);
        bool IsRpClassicInstalled { get; }
        bool SaveTopic { get; }
    }
}
