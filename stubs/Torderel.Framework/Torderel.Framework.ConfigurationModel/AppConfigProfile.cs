// Stand-in for Torderel.Framework (configuration model): the profile of an application configured
// in its .config file; the appSettings entry "PlugIns" lists the plug-ins to load, separated by ';'.
using System.Collections.Generic;
using System.Linq;

namespace Torderel.Framework.ConfigurationModel
{
    public class AppConfigProfile : ConfigurationProfile
    {
        public override IEnumerable<string> PlugIns
        {
            get { return (System.Configuration.ConfigurationManager.AppSettings["PlugIns"] ?? string.Empty).Split(';').Where(p => p.Trim().Length > 0).ToArray(); }
        }
    }
}
