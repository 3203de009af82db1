// Stand-in for Torderel.Framework (WinForms "Extended" controls): a control that works in the context of a UI work item.
using Torderel.Framework.PresentationModel;

namespace Torderel.Framework.Windows.Controls
{
    public interface IExtendedDflContext
    {
        UIWorkItem OwnerWorkItem { get; set; }
    }
}
