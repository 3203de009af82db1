// Stand-in for Torderel.Framework (extender providers): a view that owns a marker provider.

namespace Torderel.Framework.Windows.Controls.ExtenderProviders
{
    public interface IMarkerProviderOwner
    {
        MarkerProvider MarkerProvider { get; }
    }
}
