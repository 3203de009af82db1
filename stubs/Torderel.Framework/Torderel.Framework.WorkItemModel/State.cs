// Stand-in for Torderel.Framework (work-item model): the named values a work item keeps.
using System;
using Torderel.Framework.StateModel;
using System.Collections.Generic;

namespace Torderel.Framework.WorkItemModel
{
    public class State
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public object this[string key]
        {
            get
            {
                object value;
                lock (_values)
                    return _values.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                lock (_values)
                    _values[key] = value;
                StateChanged?.Invoke(this, new StateChangedEventArgs(key, value));
            }
        }

        public ICollection<string> Keys
        {
            get { lock (_values) return new List<string>(_values.Keys); }
        }

        public int Count
        {
            get { lock (_values) return _values.Count; }
        }

        public bool Contains(string key)
        {
            lock (_values)
                return _values.ContainsKey(key);
        }

        public void Remove(string key)
        {
            lock (_values)
                _values.Remove(key);
        }
    }
}
