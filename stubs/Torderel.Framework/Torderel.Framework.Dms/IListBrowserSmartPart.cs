// Stand-in for Torderel.Framework (DMS micro parts): a searchable list in a grid.
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;

namespace Torderel.Framework.Dms
{
    public interface IListBrowserSmartPart : ISmartPart
    {
        object PlatformGrid { get; }

        void ChangeFocusControl(ListBrowserFocusableControls control);

        void SetSimpleSearchColumns(ColumnInfo[] columns);

        void SetGotoSearchColumns(ColumnInfo[] columns);
    }
}
