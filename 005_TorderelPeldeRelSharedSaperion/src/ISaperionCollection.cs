/*
 * Base untyped collection with Count, Remove and Item by index; the enumerators read it one-based.
 */
using System;
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface ISaperionCollection : IEnumerable, IDisposable
    {
		int Count { get; }
		void Remove(int index);
		object Item(int index);
	}
}
