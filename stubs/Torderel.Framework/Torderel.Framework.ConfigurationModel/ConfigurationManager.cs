// Stand-in for Torderel.Framework (configuration model): keeps the registered handlers, providers
// and sections by name; a section may only name a handler and a provider registered before it.
using System;
using System.Collections.Generic;

namespace Torderel.Framework.ConfigurationModel
{
    public class ConfigurationManager : IConfigurationManager
    {
        private readonly Dictionary<string, string> _sectionHandlers = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _storageProviders = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _sections = new Dictionary<string, string>();
        private readonly Dictionary<string, IConfigurationContext> _contexts = new Dictionary<string, IConfigurationContext>(StringComparer.OrdinalIgnoreCase);

        public void AddSectionHandler(string scope, string name, string typeName)
        {
            _sectionHandlers[name] = typeName;
        }

        public void AddStorageProvider(string scope, string name, string typeName)
        {
            _storageProviders[name] = typeName;
        }

        public void AddSection(string scope, string name, string version, string sectionHandlerName, string storageProviderName)
        {
            if (!_sectionHandlers.ContainsKey(sectionHandlerName))
                throw new InvalidOperationException("Unknown section handler " + sectionHandlerName);
            if (!_storageProviders.ContainsKey(storageProviderName))
                throw new InvalidOperationException("Unknown storage provider " + storageProviderName);
            _sections[name] = version;
        }

        public bool ContainsSection(string name)
        {
            return _sections.ContainsKey(name);
        }

        // A context is known once something asked for it by key.
        public IConfigurationContext GetConfigurationContext(string key)
        {
            IConfigurationContext context;
            if (!_contexts.TryGetValue(key, out context))
                _contexts[key] = context = new ConfigurationContext(key);
            return context;
        }

        public IConfigurationContext FindConfigurationContext(Func<IConfigurationContext, bool> match)
        {
            foreach (var context in _contexts.Values)
                if (match(context))
                    return context;
            return null;
        }

        public bool TryRead<T>(out T value, IConfigurationContext context)
        {
            return TryRead(out value, context.Key);
        }

        // A context's or section's configuration is the file <name>.config beside the program: the
        // XML form of the type that T's ConfigurationSerializable attribute names (T built from
        // it), else of T itself. No file, nothing read.
        public bool TryRead<T>(out T value, string sectionName)
        {
            value = default(T);
            var file = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sectionName + ".config");
            if (!System.IO.File.Exists(file))
                return false;
            var serializable = (ConfigurationSerializableAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ConfigurationSerializableAttribute));
            using (var reader = System.IO.File.OpenRead(file))
            {
                var data = new System.Xml.Serialization.XmlSerializer(serializable == null ? typeof(T) : serializable.SerializableType).Deserialize(reader);
                value = serializable == null ? (T)data : (T)Activator.CreateInstance(typeof(T), data);
            }
            return true;
        }
    }
}
