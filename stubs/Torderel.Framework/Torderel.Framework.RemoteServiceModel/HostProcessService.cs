// Stand-in for Torderel.Framework (remote services): a "host" is an instance, in this process, of
// the class that implements the contract, found among the loaded assemblies and the DLLs of the
// program folder; it lives under its host id until it is stopped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Torderel.Framework.RemoteServiceModel
{
    public class HostProcessService : IHostProcessService
    {
        internal static readonly Dictionary<string, object> Hosts = new Dictionary<string, object>();

        public string CreateNewHost<TContract>(string templateKey, IDictionary<string, string> parameters)
        {
            Type implementation = FindImplementation(typeof(TContract));
            if (implementation == null)
                throw new InvalidOperationException("No host serves " + typeof(TContract).FullName + ".");
            string hostId = Guid.NewGuid().ToString();
            lock (Hosts)
                Hosts.Add(hostId, Activator.CreateInstance(implementation));
            return hostId;
        }

        public void StopProcess(string hostId)
        {
            object host;
            lock (Hosts)
            {
                if (hostId == null || !Hosts.TryGetValue(hostId, out host))
                    return;
                Hosts.Remove(hostId);
            }
            (host as IDisposable)?.Dispose();
        }

        private static Type FindImplementation(Type contract)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    AssemblyName name = AssemblyName.GetAssemblyName(file);
                    if (!AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == name.Name))
                        Assembly.LoadFrom(file);
                }
                catch (Exception)
                {
                }
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                Type found = types.FirstOrDefault(t => t.IsClass && !t.IsAbstract && contract.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
