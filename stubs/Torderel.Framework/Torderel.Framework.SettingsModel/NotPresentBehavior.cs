// Stand-in for Torderel.Framework (settings model): what reading settings that were never written yields.

namespace Torderel.Framework.SettingsModel
{
    public enum NotPresentBehavior
    {
        ReturnNull,
        Create,
        UseDefault
    }
}
