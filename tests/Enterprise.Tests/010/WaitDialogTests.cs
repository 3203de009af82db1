using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Base.Services.WaitDialog;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Xunit;

namespace Enterprise.Tests.P010
{
    /// <summary>
    /// The wait dialog that the mass-letter extension opens is a window of its own thread, so the caller's
    /// thread (which shows the extension's message) hands every change to it instead of touching it.
    /// </summary>
    public class WaitDialogTests
    {
        [Fact]
        public void TheWaitDialogBelongsToTheThreadThatRunsIt()
        {
            IWaitDialogInOwnThread dialog = new WaitDialogManager().CreateWaitDialogInOwnThreadIndeterminateNoDfl(null, false, true, null, "Die Dokumente für Mandanten werden ermittelt.", 60000);
            var form = (Form)dialog;

            bool ownedByAnotherThread = form.InvokeRequired;
            dialog.StatusText = "Prüfung der Indexdaten beendet";
            dialog.Close();

            Assert.True(ownedByAnotherThread);
        }
    }
}
