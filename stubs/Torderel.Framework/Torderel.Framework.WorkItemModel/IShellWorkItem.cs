// Stand-in for Torderel.Framework (work-item model): the work item that owns the application shell.
using Torderel.Framework.PresentationModel;

namespace Torderel.Framework.WorkItemModel
{
    public interface IShellWorkItem
    {
        IShell Shell { get; }
    }
}
