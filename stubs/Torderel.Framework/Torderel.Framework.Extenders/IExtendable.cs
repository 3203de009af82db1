// Stand-in for Torderel.Framework (extenders): an object that extenders are attached to.
using System.Collections.Generic;

namespace Torderel.Framework.Extenders
{
    public interface IExtendable
    {
        ICollection<IExtender> Extenders { get; }
    }
}
