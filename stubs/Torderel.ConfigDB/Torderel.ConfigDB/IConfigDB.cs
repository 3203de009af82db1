// Stand-in for Torderel.ConfigDB: the configuration database with its components.
namespace Torderel.ConfigDB
{
    public interface IConfigDB
    {
        string SystemPath { get; }
        IConfigComponent GetComponent(string componentId);
        IConfigComponent GetComponent(string componentId, string version);
        IConfigTransaction BeginTransaction();
    }
}
