/*
 * Read-only base list for server objects, with Count and Item but no Remove.
 */
using System;
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionServerCollection : IEnumerable, IDisposable
    {
        int Count { get; }
        object Item(int index);
    }
}
