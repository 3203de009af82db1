// Stand-in for the archive server (Saperion): the result of a query on an archive table, a list of rows
// with a current position (First, Next, Prev, Last) whose document is read on demand.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Saperion
{
    public class Cursor
    {
        private readonly string _table;
        private List<Dictionary<string, object>> _rows;
        private int _position = -1;

        internal Cursor(string table, List<Dictionary<string, object>> rows)
        {
            _table = table;
            _rows = rows;
        }

        public int Count => Rows.Count;

        public string Dbname => _rows == null ? string.Empty : _table.ToUpperInvariant();

        public bool First() { return MoveTo(0); }

        public bool Next() { return MoveTo(_position + 1); }

        public bool Prev() { return MoveTo(_position - 1); }

        public bool Last() { return MoveTo(Rows.Count - 1); }

        /// <summary>The document at the current position, null before First.</summary>
        public Document Document => _position >= 0 && _position < Rows.Count ? Document.FromRow(_table, Rows[_position]) : null;

        /// <summary>The values of the current row's index fields, joined by the separator.</summary>
        public string IndexLine(string separator)
        {
            if (_position < 0 || _position >= Rows.Count)
                return string.Empty;
            return string.Join(separator, Rows[_position].Where(c => !c.Key.StartsWith("sys", StringComparison.OrdinalIgnoreCase) && c.Key != "xhdoc")
                .Select(c => Archive.Text(c.Value)));
        }

        public void Close()
        {
            _rows = null;
        }

        /// <summary>The rows of the hits, for the query window's hit list.</summary>
        internal List<Dictionary<string, object>> Hits => Rows;

        private List<Dictionary<string, object>> Rows
        {
            get
            {
                if (_rows == null)
                    throw new InvalidOperationException("The cursor is closed.");
                return _rows;
            }
        }

        internal bool MoveTo(int position)
        {
            if (position < 0 || position >= Rows.Count)
                return false;
            _position = position;
            return true;
        }
    }
}
