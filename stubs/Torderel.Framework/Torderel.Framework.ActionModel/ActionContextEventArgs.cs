// Stand-in for Torderel.Framework (action model): an action context that a work item publishes to
// the action manager or removes from it.
using System;

namespace Torderel.Framework.ActionModel
{
    public class ActionContextEventArgs : EventArgs
    {
        public ActionContextEventArgs(object actionContext, bool activate, bool updateStatus)
        {
            ActionContext = actionContext;
            Activate = activate;
            UpdateStatus = updateStatus;
        }

        public object ActionContext { get; private set; }

        public bool Activate { get; private set; }

        public bool UpdateStatus { get; private set; }
    }
}
