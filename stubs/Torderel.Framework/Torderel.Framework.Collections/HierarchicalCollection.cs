// Stand-in for Torderel.Framework (collections): a list of tree entries that a view can bind to;
// each entry holds its own child list.
using System.ComponentModel;

namespace Torderel.Framework.Collections
{
    public class HierarchicalCollection : BindingList<HierarchicalCollectionItem>
    {
    }
}
