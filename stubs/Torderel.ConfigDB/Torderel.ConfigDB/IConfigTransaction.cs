// Stand-in for Torderel.ConfigDB: a write transaction on the store.
using System;

namespace Torderel.ConfigDB
{
    public interface IConfigTransaction : IDisposable
    {
        void Commit();
        void Abort();
    }
}
