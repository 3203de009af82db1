// Stand-in for Torderel.Framework (configuration model): names the plug-ins an application loads
// at its start.
using System.Collections.Generic;

namespace Torderel.Framework.ConfigurationModel
{
    public abstract class ConfigurationProfile
    {
        public virtual IEnumerable<string> PlugIns
        {
            get { return new string[0]; }
        }
    }
}
