/*
 * Group collection that adds by one string and enumerates typed IGroup entries.
 */
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface ISaperionGroupCollection : ISaperionCollection, IEnumerable
	{
		IGroup Add(string parm);
		new SaperionGroupEnumerator GetEnumerator();
	}
}
