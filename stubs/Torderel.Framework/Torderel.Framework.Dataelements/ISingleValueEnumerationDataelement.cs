// Stand-in for Torderel.Framework (data elements): a data element with a fixed list of values.
using System.Collections.Generic;

namespace Torderel.Framework.Dataelements
{
    public interface ISingleValueEnumerationDataelement
    {
        IEnumerable<SingleValue> SingleValues { get; }
    }
}
