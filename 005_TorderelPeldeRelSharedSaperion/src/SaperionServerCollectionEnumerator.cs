/*
 * Performs the same one-based walk over ISaperionServerCollection, which has Count and Item but no
 * Remove. The cursor starts at 0, and MoveNext advances it, returning true while it stays within
 * Count. The drive, cache and pool enumerators derive from it.
 */
using System;
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public class SaperionServerCollectionEnumerator : IEnumerator
    {
        protected ISaperionServerCollection _collection;
        protected int _cursor;

        public SaperionServerCollectionEnumerator(ISaperionServerCollection coll)
        {
            _collection = coll;
            Reset();
        }

        public bool MoveNext()
        {
            if (_cursor < _collection.Count)
            {
                _cursor++;
                return true;
            }
            _cursor++;
            return false;
        }

        public object Current
        {
            get
            {
                // Reads only positions 1 to Count. Position 0 before the first MoveNext, or Count
                // plus one after the end, throws.
                if (_cursor <= _collection.Count && _cursor > 0)
                {
                    return _collection.Item(_cursor);
                }
                throw new InvalidOperationException(string.Format("{0}: Index {1} out of bounds: Must be in [1,{2}]", GetType().FullName, _cursor, _collection.Count));
            }
        }

        public void Reset()
        {
            _cursor = 0;
        }
    }
}
