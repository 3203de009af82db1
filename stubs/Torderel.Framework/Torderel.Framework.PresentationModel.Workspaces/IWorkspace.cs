// Stand-in for Torderel.Framework (workspaces): a place in the user interface where smart parts
// are shown.
using System;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface IWorkspace
    {
        event EventHandler<WorkspaceEventArgs> SmartPartClosed;

        object ActiveSmartPart { get; }

        void Show(object smartPart);

        void Close(object smartPart);
    }
}
