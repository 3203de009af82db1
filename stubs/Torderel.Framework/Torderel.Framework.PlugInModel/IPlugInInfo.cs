// Stand-in for Torderel.Framework (plug-in model): what names a plug-in and where its assembly is.
namespace Torderel.Framework.PlugInModel
{
    public interface IPlugInInfo
    {
        string Name { get; }
        string AssemblyName { get; }
        string Path { get; }
    }
}
