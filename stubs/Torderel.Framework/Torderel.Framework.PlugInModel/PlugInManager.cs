// Stand-in for Torderel.Framework (plug-in model): a plug-in is an assembly of that name, or a
// namespace of an already loaded assembly; loading one that can't be found throws.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torderel.Framework.PlugInModel
{
    public class PlugInManager : IPlugInManager
    {
        private readonly List<string> _loaded = new List<string>();
        private readonly List<string> _active = new List<string>();

        public void LoadPlugIn(string plugInName)
        {
            if (string.IsNullOrEmpty(plugInName))
                throw new ArgumentNullException("plugInName");
            if (IsPlugInLoaded(plugInName))
                return;
            bool known = AppDomain.CurrentDomain.GetAssemblies().Any(a => string.Equals(a.GetName().Name, plugInName, StringComparison.OrdinalIgnoreCase))
                         || typeof(PlugInManager).Assembly.GetTypes().Any(t => t.Namespace == plugInName);
            if (!known)
                Assembly.Load(plugInName);
            _loaded.Add(plugInName);
        }

        public PlugInInfoCollection PlugIns { get; } = new PlugInInfoCollection();

        /// <summary>
        /// Loads a registered plug-in from its folder (or from path), then activates when asked.
        /// </summary>
        public void LoadPlugIn(string path, string plugInName, bool activate)
        {
            var info = PlugIns[plugInName];
            var folder = path ?? (info == null ? null : info.Path);
            if (!IsPlugInLoaded(plugInName) && folder != null)
            {
                Assembly.LoadFrom(System.IO.Path.Combine(folder, (info == null ? plugInName : info.AssemblyName) + ".dll"));
                _loaded.Add(plugInName);
            }
            LoadPlugIn(plugInName);
            if (activate)
                ActivatePlugIns();
        }

        public bool IsPlugInLoaded(string plugInName)
        {
            return _loaded.Contains(plugInName, StringComparer.OrdinalIgnoreCase);
        }

        public void ActivatePlugIns()
        {
            foreach (var name in _loaded.Where(n => !_active.Contains(n)).ToList())
                _active.Add(name);
        }
    }
}
