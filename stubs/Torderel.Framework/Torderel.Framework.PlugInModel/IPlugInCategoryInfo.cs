// Stand-in for Torderel.Framework (plug-in model): a plug-in registered in a category, named by
// its reference.
namespace Torderel.Framework.PlugInModel
{
    public interface IPlugInCategoryInfo
    {
        string PlugInRef { get; }
    }
}
