// Stand-in for Torderel.Framework (plug-in model): the entry class of a plug-in, connected by the
// host after the plug-in's services are registered.
namespace Torderel.Framework.PlugInModel
{
    public interface IPlugIn
    {
        void Connect();

        void Disconnect();
    }
}
