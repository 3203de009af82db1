/*
 * Creates wait dialogs that run in a thread of their own, stepped (with a maximum) or
 * indeterminate with a sub-status line.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog
{
    public interface IWaitDialogManager
    {
        IWaitDialog CreateWaitDialogInOwnThread(object owner, bool topMost, bool cancelable, int showDelay, string text, int maximum, bool showSubStatusText);

        IWaitDialog CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(object owner, bool topMost, bool cancelable, int showDelay, string text, bool showSubStatusTextOnly);

        IWaitDialogInOwnThread CreateWaitDialogInOwnThreadIndeterminateNoDfl(object owner, bool topMost, bool cancelable, string caption, string text, int showDelay);
    }
}
