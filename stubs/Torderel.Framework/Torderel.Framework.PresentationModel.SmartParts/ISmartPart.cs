// Stand-in for Torderel.Framework (smart parts): a view that a workspace shows.

namespace Torderel.Framework.PresentationModel.SmartParts
{
    /// <summary>
    /// A view that a workspace can show. An adapter wraps another object, which PlatformObject
    /// returns; otherwise PlatformObject is the view itself.
    /// </summary>
    public interface ISmartPart
    {
        bool IsAdapter { get; }

        object PlatformObject { get; }
    }
}
