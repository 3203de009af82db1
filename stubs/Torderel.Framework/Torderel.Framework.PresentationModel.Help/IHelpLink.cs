// Stand-in for Torderel.Framework (help): a link to a help page.

namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpLink
    {
        void Execute(HelpObjectInfo helpObjectInfo);
    }
}
