// Stand-in for Microsoft Word (interop): the shapes anchored in a range; a plain-file document has none.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class ShapeRange : IEnumerable
    {
        private readonly List<Shape> _shapes = new List<Shape>();

        public int Count { get { return _shapes.Count; } }

        public IEnumerator GetEnumerator() { return _shapes.GetEnumerator(); }
    }
}
