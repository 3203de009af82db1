/*
 * Global pool list. Add takes a pool name and a server pool name, optionally with a condition, and
 * typed Item and GetEnumerator hide the base ones.
 */
using System;
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IGlobalPoolCollection : ISaperionServerCollection, IEnumerable, IDisposable
    {
        IGlobalPool Add(string name, string serverPool);
        IGlobalPool Add(string name, string serverPool, string condition);
        new IGlobalPool Item(int index);
        new GlobalPoolEnumerator GetEnumerator();
    }
}
