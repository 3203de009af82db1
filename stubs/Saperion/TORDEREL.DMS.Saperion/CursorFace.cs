// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): hands on to a Saperion.Cursor,
// or walks a given list of documents; a new cursor stands on its first record.
using System.Collections.Generic;

namespace TORDEREL.DMS.Saperion
{
    internal class CursorFace : ICursor
    {
        private readonly global::Saperion.Cursor _cursor;
        private readonly List<IDocument> _documents;
        private int _position;

        /// <summary>
        /// Like the archive's own cursors, a new cursor stands on its first record.
        /// </summary>
        public CursorFace(global::Saperion.Cursor cursor)
        {
            _cursor = cursor;
            _cursor.First();
        }

        public CursorFace(params IDocument[] documents)
        {
            _documents = new List<IDocument>(documents);
        }

        public int Count { get { return _cursor != null ? _cursor.Count : _documents.Count; } }

        public bool First()
        {
            _position = 0;
            return _cursor != null ? _cursor.First() : _documents.Count > 0;
        }

        public bool Next()
        {
            _position++;
            return _cursor != null ? _cursor.Next() : _position < _documents.Count;
        }

        public IDocument Document
        {
            get
            {
                if (_cursor == null)
                    return _position < _documents.Count ? _documents[_position] : null;
                var document = _cursor.Document;
                return document == null ? null : new DocumentFace(document);
            }
        }
    }
}
