// Stand-in for Torderel.Framework (workspaces): the smart part a workspace event concerns.
using System;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(object smartPart)
        {
            SmartPart = smartPart;
        }

        public object SmartPart { get; private set; }
    }
}
