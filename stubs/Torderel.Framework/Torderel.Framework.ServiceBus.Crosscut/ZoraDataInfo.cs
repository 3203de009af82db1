// Stand-in for Torderel.Framework (service bus, crosscut data): a data-info request: its kind and parameters.
using System.Collections.Generic;

namespace Torderel.Framework.ServiceBus.Crosscut
{
    public class ZoraDataInfo
    {
        public DataInfoType DataInfoType { get; set; }

        public IList<ZoraDataInfoCustomParameter> CustomParameters { get; set; }
    }
}
