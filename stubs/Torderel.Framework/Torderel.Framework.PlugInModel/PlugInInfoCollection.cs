// Stand-in for Torderel.Framework (plug-in model): the plug-ins registered with the plug-in
// manager, by name.
using System;
using System.Collections.Generic;
using Torderel.Framework.ObjectBuilder;

namespace Torderel.Framework.PlugInModel
{
    public class PlugInInfoCollection
    {
        private readonly Dictionary<string, IPlugInInfo> _plugIns = new Dictionary<string, IPlugInInfo>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(string name)
        {
            return _plugIns.ContainsKey(name);
        }

        public void Add(IPlugInInfo plugIn)
        {
            _plugIns.Add(plugIn.Name, plugIn);
        }

        public void Add(IPlugInInfo plugIn, PolicyList[] policies)
        {
            Add(plugIn);
        }

        public IPlugInInfo this[string name]
        {
            get { IPlugInInfo plugIn; return _plugIns.TryGetValue(name, out plugIn) ? plugIn : null; }
        }
    }
}
