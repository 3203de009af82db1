// Stand-in for Torderel.Framework (settings model): the settings manager service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Torderel.Framework.SettingsModel
{
    /// <summary>
    /// Keeps each settings object as an XML file "context/key.xml" under the folder named by
    /// TORDEREL_SETTINGS (default: the user's application data folder, Torderel/Settings).
    /// Settings never written read as a new object.
    /// </summary>
    public class SettingsManager : ISettingsManager
    {
        private readonly Dictionary<string, object> _written = new Dictionary<string, object>();

        public static string Folder
        {
            get
            {
                return System.Environment.GetEnvironmentVariable("TORDEREL_SETTINGS")
                       ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Torderel", "Settings");
            }
        }

        public T ReadSettings<T>(string context, string key) where T : class
        {
            return ReadSettings<T>(context, key, false, NotPresentBehavior.Create);
        }

        public T ReadSettings<T>(string context, string key, bool throwOnError, NotPresentBehavior notPresentBehavior) where T : class
        {
            var path = PathOf(context, key);
            if (File.Exists(path))
            {
                try
                {
                    using (var stream = File.OpenRead(path))
                        return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
                catch (Exception) when (!throwOnError)
                {
                }
            }
            return notPresentBehavior == NotPresentBehavior.ReturnNull ? null : (T)Activator.CreateInstance(typeof(T));
        }

        public void WriteSettings(string context, object settings, string key)
        {
            var path = PathOf(context, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
                new XmlSerializer(settings.GetType()).Serialize(stream, settings);
            _written[path] = settings;
        }

        public void WriteAllSettings()
        {
            foreach (var entry in _written)
                using (var stream = File.Create(entry.Key))
                    new XmlSerializer(entry.Value.GetType()).Serialize(stream, entry.Value);
        }

        private static string PathOf(string context, string key)
        {
            return Path.Combine(Folder, context ?? "Default", key + ".xml");
        }
    }
}
