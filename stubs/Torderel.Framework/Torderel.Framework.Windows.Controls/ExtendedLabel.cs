// Stand-in for Torderel.Framework (WinForms "Extended" controls): a label.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedLabel : Label
    {
    }
}
