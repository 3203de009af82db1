// Stand-in for Torderel.Framework (collections): an object that carries its own key.
namespace Torderel.Framework.Collections
{
    public interface IKeyedObject
    {
        string Key { get; }
    }
}
