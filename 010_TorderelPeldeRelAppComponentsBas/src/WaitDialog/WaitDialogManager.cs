/*
 * Creates the wait dialogs that long runs report to. Each dialog runs its own message loop on a
 * thread of its own, so it keeps drawing while the caller's thread works; it appears only when the
 * run lasts longer than the show delay.
 */
namespace Torderel.PeldeRel.AppComponents.Base.Services.WaitDialog
{
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
    using Torderel.PeldeRel.Shared.Interfaces;

    [DmsService(typeof(IWaitDialogManager))]
    public class WaitDialogManager : IWaitDialogManager
    {
        public IWaitDialog CreateWaitDialogInOwnThread(object owner, bool topMost, bool cancelable, int showDelay, string text, int maximum, bool showSubStatusText)
        {
            return WaitDialogForm.Start(topMost, cancelable, showDelay, null, text, maximum, showSubStatusText);
        }

        public IWaitDialog CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(object owner, bool topMost, bool cancelable, int showDelay, string text, bool showSubStatusTextOnly)
        {
            return WaitDialogForm.Start(topMost, cancelable, showDelay, null, text, 0, true);
        }

        public IWaitDialogInOwnThread CreateWaitDialogInOwnThreadIndeterminateNoDfl(object owner, bool topMost, bool cancelable, string caption, string text, int showDelay)
        {
            return WaitDialogForm.Start(topMost, cancelable, showDelay, caption, text, 0, true);
        }
    }
}
