// Stand-in for Torderel.Framework (plug-in model): a plug-in registered in a category.
using System.Xml.Serialization;

namespace Torderel.Framework.PlugInModel
{
    public class PlugInCategoryInfo : IPlugInCategoryInfo
    {
        public PlugInCategoryInfo()
        {
        }

        public PlugInCategoryInfo(string plugInRef)
        {
            PlugInRef = plugInRef;
        }

        [XmlAttribute("plugInRef")]
        public string PlugInRef { get; set; }
    }
}
