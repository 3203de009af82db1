// Stand-in for Torderel.Framework (work-item model): the key and new value of a changed state entry.
using System;

namespace Torderel.Framework.StateModel
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(string key, object newValue)
        {
            Key = key;
            NewValue = newValue;
        }

        public string Key { get; private set; }

        public object NewValue { get; private set; }
    }
}
