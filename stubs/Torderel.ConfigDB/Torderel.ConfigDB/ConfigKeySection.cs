// Stand-in for Torderel.ConfigDB: the application sections of a component.
namespace Torderel.ConfigDB
{
    public enum ConfigKeySection
    {
        cksApplication,
        Settings
    }
}
