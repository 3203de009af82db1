/*
 * Query subset of ISaperionApplication: table and SQL queries return cursors, and SelectDoc
 * returns a string.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionQueries : IDisposable
    {
        ICursor SelectQuery(string table);
        ICursor SelectQuery(string table, string condition);
        ICursor SelectSql(string table, string statement);
        string SelectDoc(string table, string mask);
		string SelectDoc(string table, string mask, string condition);
	}
}
