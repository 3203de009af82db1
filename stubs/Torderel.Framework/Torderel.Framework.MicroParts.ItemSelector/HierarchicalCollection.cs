// Stand-in for Torderel.Framework (item selector micro part): a list of selector entries with the
// columns it shows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.Collections;

namespace Torderel.Framework.MicroParts.ItemSelector
{
    public class HierarchicalCollection : BindingList<HierarchicalCollectionItem>
    {
        private int _updates;

        public HierarchicalCollection()
        {
            Columns = new List<KeyValuePair<string, string>>();
        }

        public IList<KeyValuePair<string, string>> Columns { get; private set; }

        public void AddColumn(Type dataType, string member, string header, bool visibleOnly)
        {
            Columns.Add(new KeyValuePair<string, string>(member, header));
        }

        public void AddItemRange(IEnumerable<HierarchicalCollectionItem> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void BeginUpdate()
        {
            _updates++;
        }

        public void EndUpdate()
        {
            if (_updates > 0 && --_updates == 0)
                ResetBindings();
        }
    }
}
