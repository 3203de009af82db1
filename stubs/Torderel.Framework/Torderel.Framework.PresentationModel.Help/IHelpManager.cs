// Stand-in for Torderel.Framework (help): hands out help links by key.

namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpManager
    {
        IHelpLink GetHelpLink(string helpKey);
    }
}
