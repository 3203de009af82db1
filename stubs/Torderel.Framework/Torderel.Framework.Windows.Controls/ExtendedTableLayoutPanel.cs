// Stand-in for Torderel.Framework (WinForms "Extended" controls): a table layout panel.
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedTableLayoutPanel : TableLayoutPanel
    {
    }
}
