// Stand-in for Torderel.Framework (WinForms "Extended" controls): the band numbers of a grid (this grid has one band).

namespace Torderel.Framework.Windows.Controls
{
    public static class GridBands
    {
        public const int Default = 0;
    }
}
