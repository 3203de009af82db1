/*
 * Profile collection that adds by one string and enumerates typed IProfile entries.
 */
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface ISaperionProfileCollection : ISaperionCollection, IEnumerable
	{
		IProfile Add(string parm);
		new SaperionProfilesEnumerator GetEnumerator();
	}
}
