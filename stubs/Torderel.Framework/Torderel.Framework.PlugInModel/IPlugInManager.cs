// Stand-in for Torderel.Framework (plug-in model): loads plug-ins by name and activates them.
namespace Torderel.Framework.PlugInModel
{
    public interface IPlugInManager
    {
        void LoadPlugIn(string plugInName);
        bool IsPlugInLoaded(string plugInName);
        void ActivatePlugIns();
        PlugInInfoCollection PlugIns { get; }
        void LoadPlugIn(string path, string plugInName, bool activate);
        void LoadPlugIn(Torderel.Framework.ConfigurationModel.IConfigurationContext context, string plugInName);
    }
}
