// Stand-in for Torderel.Framework (WinForms "Extended" controls): what a column is sized to.
namespace Torderel.Framework.Windows.Controls
{
    public enum PerformAutoSizeType
    {
        Header,
        Data,
        All
    }
}
