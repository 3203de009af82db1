// Stand-in for Torderel.Framework (application model): Run creates the root work item, gives it
// the framework's core services (configuration, plug-ins, environment), loads the profile's
// plug-ins and calls Start.
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.ApplicationModel
{
    public abstract class Application<TWorkItem> where TWorkItem : WorkItem, new()
    {
        public ConfigurationProfile ConfigurationProfile { get; set; }

        public TWorkItem RootWorkItem { get; private set; }

        public void Run()
        {
            RootWorkItem = new TWorkItem();
            RootWorkItem.Services.Add<IConfigurationManager>(new ConfigurationManager());
            var plugInManager = new PlugInManager();
            RootWorkItem.Services.Add<IPlugInManager>(plugInManager);
            RootWorkItem.Services.Add<IEnvironmentManager>(new EnvironmentManager());
            RootWorkItem.Services.Add<Torderel.Framework.RemoteServiceModel.IHostProcessService>(new Torderel.Framework.RemoteServiceModel.HostProcessService());
            if (ConfigurationProfile != null)
            {
                foreach (var plugIn in ConfigurationProfile.PlugIns)
                    plugInManager.LoadPlugIn(plugIn);
                plugInManager.ActivatePlugIns();
            }
            Start();
        }

        protected abstract void Start();
    }
}
