// Stand-in for Torderel.Framework (configuration model): registry of configuration section
// handlers, storage providers and sections.
namespace Torderel.Framework.ConfigurationModel
{
    public interface IConfigurationManager : IConfigurationContextManager
    {
        void AddSectionHandler(string scope, string name, string typeName);
        void AddStorageProvider(string scope, string name, string typeName);
        void AddSection(string scope, string name, string version, string sectionHandlerName, string storageProviderName);
        bool ContainsSection(string name);
        bool TryRead<T>(out T value, IConfigurationContext context);
        bool TryRead<T>(out T value, string sectionName);
    }
}
