// Stand-in for Torderel.Framework (configuration model): finds the configuration contexts.
using System;

namespace Torderel.Framework.ConfigurationModel
{
    public interface IConfigurationContextManager
    {
        IConfigurationContext FindConfigurationContext(Func<IConfigurationContext, bool> match);

        IConfigurationContext GetConfigurationContext(string key);
    }
}
