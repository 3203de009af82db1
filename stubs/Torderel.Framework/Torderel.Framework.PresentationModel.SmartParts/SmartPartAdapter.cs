// Stand-in for Torderel.Framework (smart parts): the adapter around a plain view.

namespace Torderel.Framework.PresentationModel.SmartParts
{
    /// <summary>
    /// Wraps a view that is not an ISmartPart itself.
    /// </summary>
    public sealed class SmartPartAdapter : ISmartPart
    {
        public SmartPartAdapter(object platformObject)
        {
            PlatformObject = platformObject;
        }

        public bool IsAdapter { get { return true; } }

        public object PlatformObject { get; private set; }
    }
}
