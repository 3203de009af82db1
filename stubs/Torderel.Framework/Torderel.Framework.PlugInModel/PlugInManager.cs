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
            {
                try
                {
                    Assembly.Load(plugInName);
                }
                catch (System.IO.IOException ex)
                {
                    throw new PlugInException("Plug-in " + plugInName + " could not be loaded.", ex);
                }
            }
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

        /// <summary>
        /// Loads a plug-in named within a configuration context: an assembly of that name, a
        /// plug-in described by its configuration file (name.config beside the program) whose
        /// classes are loaded, or a part of the product (a namespace segment run such as
        /// AppComponents.Workflow) that a loaded assembly already holds.
        /// </summary>
        public void LoadPlugIn(Torderel.Framework.ConfigurationModel.IConfigurationContext context, string plugInName)
        {
            if (!IsPlugInLoaded(plugInName) && (System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, plugInName + ".config"))
                || AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Any(a => HoldsPart(a, plugInName))))
                _loaded.Add(plugInName);
            LoadPlugIn(plugInName);
        }

        private static bool HoldsPart(Assembly assembly, string plugInName)
        {
            try
            {
                return assembly.GetTypes().Any(t => t.Namespace != null && ("." + t.Namespace + ".").Contains("." + plugInName + "."));
            }
            catch (ReflectionTypeLoadException)
            {
                return false;
            }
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
