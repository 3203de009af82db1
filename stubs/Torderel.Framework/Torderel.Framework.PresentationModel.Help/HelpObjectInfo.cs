// Stand-in for Torderel.Framework (help): the window a help page is opened for.

namespace Torderel.Framework.PresentationModel.Help
{
    public class HelpObjectInfo
    {
        public HelpObjectInfo(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; private set; }
    }
}
