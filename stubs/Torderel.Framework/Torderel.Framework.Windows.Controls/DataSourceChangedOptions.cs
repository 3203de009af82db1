// Stand-in for Torderel.Framework (WinForms "Extended" controls): what a grid selects after new data.
namespace Torderel.Framework.Windows.Controls
{
    public enum DataSourceChangedOptions
    {
        None,
        SelectFirstRow
    }
}
