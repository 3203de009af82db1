// Stand-in for Torderel.Framework (WinForms "Extended" controls): the images of a control.

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedImageItems
    {
        public object ExtendedImageSet { get; set; }
    }
}
