// Stand-in for Torderel.Framework (WinForms "Extended" controls): the two colours of a gradient.
using System;
using System.Drawing;

namespace Torderel.Framework.Windows.Controls
{
    [Serializable]
    public class GradientColor
    {
        public Color Start { get; set; }

        public Color End { get; set; }
    }
}
