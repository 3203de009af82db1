/*
 * Resolves a COM ProgID to the managed class that carries a matching [ProgId] attribute (or whose
 * full name is the ProgID). Mono has no COM activation, so code that activates by ProgID asks here.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Utilities
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;

    public static class ProgIdActivator
    {
        /// <summary>
        /// Returns null instead of throwing when no class is found; a null or empty ProgID also
        /// gives null.
        /// </summary>
        public static Type GetTypeFromProgID(string progId)
        {
            return GetTypeFromProgID(progId, false);
        }

        public static Type GetTypeFromProgID(string progId, bool throwOnError)
        {
            // Loaded assemblies are searched first, so a class already in memory wins over one in
            // a DLL of the base directory.
            Type type = string.IsNullOrEmpty(progId) ? null : Find(progId, AppDomain.CurrentDomain.GetAssemblies());
            if (type == null && !string.IsNullOrEmpty(progId))
            {
                // Falls back to every *.dll in the application's base directory. Each is loaded
                // with LoadFrom, a DLL that can't be loaded is skipped, and the first hit ends the
                // scan; DLLs loaded here stay loaded in the AppDomain even when they held no
                // match.
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    Assembly assembly;
                    try { assembly = Assembly.LoadFrom(file); }
                    catch (Exception) { continue; }
                    type = Find(progId, new[] { assembly });
                    if (type != null)
                        break;
                }
            }
            if (type == null && throwOnError)
                throw new COMException("Class not registered: " + progId, unchecked((int)0x80040154));
            return type;
        }

        public static object CreateInstance(string progId)
        {
            // Always asks with throwOnError set, so a missing class throws COMException before
            // Activator runs; the class found needs a public parameterless constructor.
            return Activator.CreateInstance(GetTypeFromProgID(progId, true));
        }

        private static Type Find(string progId, Assembly[] assemblies)
        {
            foreach (Assembly assembly in assemblies)
            {
                if (assembly.IsDynamic)
                    continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type type in types)
                {
                    if (type == null || !type.IsClass || type.IsAbstract)
                        continue;
                    // With inherit set to false, only a ProgId declared on the class itself
                    // counts, not one on a base class.
                    var attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
                    string name = attribute != null ? attribute.Value : null;
                    // Matching ignores case. A class with a ProgId matches only through that
                    // ProgId, and its full name counts only when it has none: class A.B marked
                    // [ProgId("X.Y")] answers "x.y" but not "A.B".
                    if (string.Equals(name, progId, StringComparison.OrdinalIgnoreCase)
                        || (name == null && string.Equals(type.FullName, progId, StringComparison.OrdinalIgnoreCase)))
                        return type;
                }
            }
            return null;
        }
    }
}
