// Stand-in for Torderel.Framework (plug-in model): the plug-ins registered in one category, as a
// configuration section lists them.
using System.Collections.Generic;

namespace Torderel.Framework.PlugInModel
{
    public class PlugInCategoryInfoCollection : List<PlugInCategoryInfo>
    {
    }
}
