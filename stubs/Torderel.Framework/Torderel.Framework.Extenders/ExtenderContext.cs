// Stand-in for Torderel.Framework (extenders): an extender context: a stack of items handed to the
// extenders it is passed to, the last pushed on top.
using System.Collections.Generic;

namespace Torderel.Framework.Extenders
{
    public class ExtenderContext : IExtenderContext
    {
        private readonly Stack<IExtenderContextItem> _items = new Stack<IExtenderContextItem>();

        public void Push(IExtenderContextItem item)
        {
            _items.Push(item);
        }

        public IEnumerable<IExtenderContextItem> Items
        {
            get { return _items; }
        }
    }
}
