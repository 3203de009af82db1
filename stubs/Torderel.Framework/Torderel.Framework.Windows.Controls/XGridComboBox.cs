// Stand-in for Torderel.Framework (WinForms "Extended" controls): the newer grid combo box; it works like ExtendedGridComboBox.

namespace Torderel.Framework.Windows.Controls
{
    public class XGridComboBox : ExtendedGridComboBox
    {
    }
}
