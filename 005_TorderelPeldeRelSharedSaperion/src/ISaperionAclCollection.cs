/*
 * Access list collection that adds by one string and enumerates typed IAcl entries.
 */
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionAclCollection : ISaperionCollection, IEnumerable
    {
        IAcl Add(string parm);
        new SaperionAclEnumerator GetEnumerator();
    }
}
