// Stand-in for Torderel.Framework (WinForms "Extended" controls): the value format of a text box.

namespace Torderel.Framework.Windows.Controls
{
    public enum FormatType
    {
        None,
        Integer,
        Decimal,
        Date
    }
}
