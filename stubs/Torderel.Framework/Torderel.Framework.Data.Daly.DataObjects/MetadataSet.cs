// Stand-in for Torderel.Framework (data objects): a DataSet that carries metadata tables.
using System.Data;

namespace Torderel.Framework.Data.Daly.DataObjects
{
    public class MetadataSet : DataSet
    {
    }
}
