// Stand-in for Torderel.Framework (configuration events): the configuration context an event is
// about.
using System;
using Torderel.Framework.ConfigurationModel;

namespace Torderel.Framework.Events.ConfigurationModel
{
    public class ConfigurationContextEventArgs : EventArgs
    {
        public ConfigurationContextEventArgs(IConfigurationContext configurationContext)
        {
            ConfigurationContext = configurationContext;
        }

        public IConfigurationContext ConfigurationContext { get; private set; }
    }
}
