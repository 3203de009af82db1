// Stand-in for Torderel.Framework (plug-in model): a plug-in that is an assembly in a folder.
namespace Torderel.Framework.PlugInModel
{
    public class AssemblyPlugIn : IPlugInInfo
    {
        public AssemblyPlugIn(string name, string assemblyName, string path)
        {
            Name = name;
            AssemblyName = assemblyName;
            Path = path;
        }

        public string Name { get; private set; }
        public string AssemblyName { get; private set; }
        public string Path { get; private set; }
    }
}
