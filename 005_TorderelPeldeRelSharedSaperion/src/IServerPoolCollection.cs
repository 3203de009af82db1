/*
 * Server pool list. Add takes a name and media, then optionally a maximum use and whether that
 * maximum is a percentage; Item and the enumerator are typed.
 */
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IServerPoolCollection : ISaperionServerCollection, IEnumerable
    {
        IServerPool Add(string name, string media);
        IServerPool Add(string name, string media, int max);
        IServerPool Add(string name, string media, int max, bool inPercent);
        new IServerPool Item(int index);
        new ServerPoolEnumerator GetEnumerator();
    }
}
