// Stand-in for Torderel.Framework (settings model): a settings object.

namespace Torderel.Framework.SettingsModel
{
    public interface ISettings
    {
        bool IsDirty { get; set; }
    }
}
