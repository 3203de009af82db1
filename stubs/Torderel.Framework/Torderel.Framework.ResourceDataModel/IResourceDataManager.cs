// Stand-in for Torderel.Framework (resource data): texts and other resources by key, looked up in
// a named resource set.
namespace Torderel.Framework.ResourceDataModel
{
    public interface IResourceDataManager
    {
        T Get<T>(string key);

        T Get<T>(string key, string resourceSetName);

        T GetUsingFallback<T>(string key, string resourceSetName);
    }
}
