// Stand-in for Torderel.Framework (settings model): reads and writes settings objects by context and key.

namespace Torderel.Framework.SettingsModel
{
    public interface ISettingsManager
    {
        T ReadSettings<T>(string context, string key) where T : class;

        T ReadSettings<T>(string context, string key, bool throwOnError, NotPresentBehavior notPresentBehavior) where T : class;

        void WriteSettings(string context, object settings, string key);

        void WriteAllSettings();
    }
}
