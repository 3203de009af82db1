// Stand-in for Torderel.Framework (WinForms "Extended" controls): a check box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedCheckBox : CheckBox
    {
    }
}
