// Stand-in for Torderel.Framework (WinForms "Extended" controls): the fore- and background colour of a caption text.
using System.Drawing;

namespace Torderel.Framework.Windows.Controls
{
    public class TextColorPair
    {
        public Color Foreground { get; set; }

        public Color Background { get; set; }
    }
}
