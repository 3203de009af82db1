// Stand-in for Torderel.ConfigDB: one folder of a data category.
namespace Torderel.ConfigDB
{
    public interface IConfigAvailableDirectory
    {
        bool IsAvailable();
        string Path { get; }
        string MachineName { get; }
        void Activate();
    }
}
