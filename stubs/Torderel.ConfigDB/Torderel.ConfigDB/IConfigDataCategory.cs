// Stand-in for Torderel.ConfigDB: a data category of a component with its install and active folders.
namespace Torderel.ConfigDB
{
    public interface IConfigDataCategory
    {
        bool IsAvailable();
        IConfigAvailableDirectory GetInstallDirectory();
        IConfigAvailableDirectory GetActiveDirectory();
    }
}
