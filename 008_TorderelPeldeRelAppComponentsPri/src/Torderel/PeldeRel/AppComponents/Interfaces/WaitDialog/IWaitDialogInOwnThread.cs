/*
 * A wait dialog running in a thread of its own whose caller moves the progress bar itself: a
 * status line and a step counter that runs up to MaximumSteps.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog
{
    public interface IWaitDialogInOwnThread : IWaitDialog
    {
        string StatusText { get; set; }

        int MaximumSteps { get; }
    }
}
