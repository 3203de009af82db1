// Stand-in for the archive server (Saperion): a collection object of its COM model, one-based
// (Count, Item, Add, Remove), listing its items afresh from the archive on each call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Saperion
{
    public class Collection
    {
        private readonly Func<IList<object>> _items;
        private readonly Func<object[], object> _add;
        private readonly Action<object> _remove;

        internal Collection(Func<IList<object>> items, Func<object[], object> add = null, Action<object> remove = null)
        {
            _items = items;
            _add = add;
            _remove = remove;
        }

        internal static Collection Of<T>(Func<IEnumerable<T>> items, Func<object[], object> add = null, Action<object> remove = null)
        {
            return new Collection(() => items().Cast<object>().ToList(), add, remove);
        }

        public int Count => _items().Count;

        public object Item(int index)
        {
            var items = _items();
            return index >= 1 && index <= items.Count ? items[index - 1] : null;
        }

        public object Add(object a) { return DoAdd(a); }

        public object Add(object a, object b) { return DoAdd(a, b); }

        public object Add(object a, object b, object c) { return DoAdd(a, b, c); }

        public object Add(object a, object b, object c, object d) { return DoAdd(a, b, c, d); }

        public void Remove(int index)
        {
            object item = Item(index);
            if (item == null || _remove == null)
                throw new ArgumentOutOfRangeException("index", index, "No such item.");
            _remove(item);
        }

        private object DoAdd(params object[] args)
        {
            if (_add == null)
                throw new NotSupportedException("This collection cannot be added to.");
            return _add(args);
        }
    }
}
