// Stand-in for Torderel.Framework (WinForms "Extended" controls): whether the cells of a column can be edited.
namespace Torderel.Framework.Windows.Controls
{
    public enum Activation
    {
        AllowEdit,
        NoEdit,
        Disabled
    }
}
