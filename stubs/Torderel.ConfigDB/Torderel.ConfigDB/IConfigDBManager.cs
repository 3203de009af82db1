// Stand-in for Torderel.ConfigDB: the manager handed to a ConfigDBApplication.Run action.
namespace Torderel.ConfigDB
{
    public interface IConfigDBManager
    {
        IConfigDB ConfigDB { get; }
    }
}
