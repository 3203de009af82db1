/*
 * Walks any ISaperionCollection with a one-based cursor. Reset puts the cursor at 0, and each
 * MoveNext advances it by one, returning true while the new position is at most Count. Current
 * reads Item(cursor). Typed subclasses read the same protected fields.
 */
using System;
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public class SaperionCollectionEnumerator : IEnumerator
    {
        protected ISaperionCollection _collection;
        protected int _cursor;

        public SaperionCollectionEnumerator(ISaperionCollection coll)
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
                // Only positions 1 to Count are readable. With Count 2, position 0 before the
                // first MoveNext and position 3 after the last both throw.
                if (_cursor > _collection.Count || _cursor <= 0)
                {
                    throw new InvalidOperationException(string.Format("{0}: Index {1} out of bounds: Must be in [1,{2}]", GetType().FullName, _cursor, _collection.Count));
                }
                return _collection.Item(_cursor);
            }
        }

        public void Reset()
        {
            _cursor = 0;
        }
    }
}
