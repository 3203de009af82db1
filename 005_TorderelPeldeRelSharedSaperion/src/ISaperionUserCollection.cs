/*
 * User collection that adds by one string and enumerates typed IUser entries.
 */
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface ISaperionUserCollection : ISaperionCollection, IEnumerable
    {
		IUser Add(string parm);
        new SaperionUserEnumerator GetEnumerator();
    }
}
