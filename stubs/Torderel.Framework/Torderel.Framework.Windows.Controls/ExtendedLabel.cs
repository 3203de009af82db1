// Stand-in for Torderel.Framework (WinForms "Extended" controls): a label; TextAlign and
// VerticalAlign place its text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedLabel : Label
    {
        public new Alignment TextAlign
        {
            get { return (Alignment)Enum.Parse(typeof(Alignment), base.TextAlign.ToString()); }
            set { base.TextAlign = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), value.ToString()); }
        }

        public VerticalAlignment VerticalAlign
        {
            get { return (VerticalAlignment)((int)TextAlign / 3); }
            set { TextAlign = (Alignment)((int)value * 3 + (int)TextAlign % 3); }
        }
    }
}
