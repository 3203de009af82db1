// Stand-in for Torderel.Framework (presentation model): a work item that belongs to a user interface.
// One that supports an asynchronous run does its work in OnRunStartedAsync and then finishes in
// OnRunCompletedAsync when it is run.
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    public class UIWorkItem : WorkItem
    {
        public bool SupportsAsyncRun { get; set; }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            if (SupportsAsyncRun)
            {
                OnRunStartedAsync();
                OnRunCompletedAsync();
            }
        }

        protected virtual void OnRunStartedAsync()
        {
        }

        protected virtual void OnRunCompletedAsync()
        {
        }
    }
}
