// Stand-in for the Goal framework: metadata kept in memory, in the order the keys were added.
using System.Collections.Generic;

namespace TORDEREL.Framework.Interop.Office.Goal.Common
{
    public class MetaData : IMetaData
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public IEnumerable<string> Keys
        {
            get { return values.Keys; }
        }

        public string Check(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public bool Exists(string key)
        {
            return values.ContainsKey(key);
        }

        public string this[string key]
        {
            get
            {
                if (!values.ContainsKey(key))
                    throw new GoalException("No metadata " + key + ".");
                return values[key];
            }
            set { values[key] = value; }
        }
    }
}
