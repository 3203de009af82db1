// Stand-in for the Goal framework: loads an extension by name: the assembly of that name beside
// the host, and the class in it that implements IExtensionInternal.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace TORDEREL.Framework.Interop.Office.Goal.ComponentInterface
{
    public class Extensions : IExtensions
    {
        public IExtensionInternal Load(string name)
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll");
            if (!File.Exists(file))
                return null;
            var type = Assembly.LoadFrom(file).GetTypes()
                .FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(IExtensionInternal).IsAssignableFrom(t));
            return type == null ? null : (IExtensionInternal)Activator.CreateInstance(type);
        }
    }
}
