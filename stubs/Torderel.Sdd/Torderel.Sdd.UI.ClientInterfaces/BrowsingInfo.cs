// Stand-in for Torderel.Sdd (UI client interfaces): a browse request (what to browse, options) and
// the ids the user chose.
using System.Collections.Generic;

namespace Torderel.Sdd.UI.ClientInterfaces
{
    public class BrowsingInfo
    {
        public BrowsingInfo()
        {
            CustomParameters = new Dictionary<string, object>();
        }

        public string BrowsingType { get; set; }

        public bool Multiselect { get; set; }

        public IDictionary<string, object> CustomParameters { get; private set; }

        public object[] Ids { get; set; }
    }
}
