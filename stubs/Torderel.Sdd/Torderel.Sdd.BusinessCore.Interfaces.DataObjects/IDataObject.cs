// Stand-in for Torderel.Sdd (business core): a node of a tree of generated data objects that
// knows its parent and the typed collections registered below it.
using System.Collections;

namespace Torderel.Sdd.BusinessCore.Interfaces.DataObjects
{
    public interface IDataObject
    {
        IDataObject Parent { get; set; }

        IList GetCollection(string key);

        void AddCollection(string key, IList collection);
    }
}
