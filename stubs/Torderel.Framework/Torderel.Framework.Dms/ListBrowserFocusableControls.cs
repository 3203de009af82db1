// Stand-in for Torderel.Framework (DMS micro parts): the parts of a list browser that can take the focus.

namespace Torderel.Framework.Dms
{
    public enum ListBrowserFocusableControls
    {
        Grid,
        SimpleSearch
    }
}
