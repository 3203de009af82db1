// Stand-in for Torderel.Framework (event model): event arguments that carry one value.
using System;

namespace Torderel.Framework.EventModel
{
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data)
        {
            Data = data;
        }

        public TData Data { get; private set; }
    }
}
