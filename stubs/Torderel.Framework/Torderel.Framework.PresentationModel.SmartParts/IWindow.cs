// Stand-in for Torderel.Framework (smart parts): a smart part that is a window of the platform.

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface IWindow : ISmartPart
    {
    }
}
