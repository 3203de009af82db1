/*
 * Logs the session out, then reads UserName twice; each read raises the "DMS Login" dialog, and a
 * WinForms timer on the UI thread acts as the person at the screen and cancels it. A cancelled
 * login must refuse the read with DmsPresentationException after one dialog, and the next read
 * must ask again. The finally block logs the earlier user back in, or leaves the session logged
 * out if nobody was logged in, so the shared archive session is as it was.
 */
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Xunit;

namespace Enterprise.Tests.P002
{
    /// <summary>
    /// Without an archive session the guarded application asks for a DMS login.
    /// </summary>
    [Collection("Archive session")]
    public class DmsLoginCancelTests
    {
        [Fact]
        public void CancelledDmsLogin_AsksOnceAndRefusesTheAction_ALaterActionAsksAgain()
        {
            // the context a WinForms UI thread has, as in the Office host
            var uiThread = new UiThreadContext();
            var session = new SaperionApplication();
            string previousUser;
            using (DisableGuardNativeObject.Guard(session))
            {
                previousUser = session.UserName;
                // The earlier user name is kept so the finally block can log the same user back
                // in.
                session.Logout();
            }
            int asked = 0;
            // A WinForms timer ticks on the UI thread's message loop, so it fires while the modal
            // dialog runs its own loop.
            var person = new System.Windows.Forms.Timer { Interval = 100 };
            person.Tick += (sender, e) =>
            {
                // ToArray takes a snapshot because clicking a button closes the form and changes
                // OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Text == "DMS Login").ToArray())
                {
                    // Cancel; should the dialog keep coming back, ADMIN ends the loop
                    form.Controls["userNameTextBox"].Text = "ADMIN";
                    ((Button)form.Controls[++asked <= 3 ? "cancelButton" : "okButton"]).PerformClick();
                }
            };
            person.Start();
            try
            {
                // One dialog, cancelled once, is enough to refuse the action; it is not shown
                // again within the same read.
                Assert.Throws<DmsPresentationException>(() => SaperionComApi.Application.UserName);
                Assert.Equal(1, asked);

                Application.DoEvents();
                // The second read counts as a new action, so the dialog appears again and the
                // count reaches 2.
                Assert.Throws<DmsPresentationException>(() => SaperionComApi.Application.UserName);
                Assert.Equal(2, asked);
            }
            finally
            {
                // The timer is disposed first so no later tick clicks a dialog, and pending
                // messages are processed before the session is restored.
                person.Dispose();
                Application.DoEvents();
                using (DisableGuardNativeObject.Guard(session))
                {
                    if (previousUser.Length > 0) { session.Login(previousUser, ""); } else { session.Logout(); }
                }
                session.Dispose();
                uiThread.Dispose();
            }
        }
    }
}
