/*
 * Cache list whose new Item and GetEnumerator hide the untyped base ones, so foreach yields ICache
 * through CacheEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ICacheCollection : ISaperionServerCollection, IEnumerable, IDisposable
    {
        ICache Add(string name, string dir);
        new ICache Item(int index);
        new CacheEnumerator GetEnumerator();
    }
}
