// Stand-in for Torderel.Framework (WinForms "Extended" controls): a group box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedGroupBox : GroupBox
    {
    }
}
