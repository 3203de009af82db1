// Stand-in for Torderel.Framework (WinForms "Extended" controls): the display style of a grid column.

namespace Torderel.Framework.Windows.Controls
{
    public enum GridColumnStyle
    {
        Default,
        Date,
        Currency
    }
}
