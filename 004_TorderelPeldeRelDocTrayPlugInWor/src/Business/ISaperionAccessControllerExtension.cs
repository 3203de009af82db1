/*
 * The outcome of the archive login that LogInAsyncWorkItem runs, kept per access controller, so
 * that a later step can wait for the login and tell the user when it failed (DKO10004).
 */
using System.Runtime.CompilerServices;
using System.Threading;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public static class ISaperionAccessControllerExtension
    {
        private sealed class LogInState
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public bool Succeeded;
        }

        private static readonly ConditionalWeakTable<ISaperionAccessController, LogInState> States = new ConditionalWeakTable<ISaperionAccessController, LogInState>();

        public static void SetLogInFailed(ISaperionAccessController controller)
        {
            SetLogInResult(controller, false);
        }

        public static void SetLogInSucceeded(ISaperionAccessController controller)
        {
            SetLogInResult(controller, true);
        }

        /// <summary>
        /// Waits for the running login; true when the user is logged in, else DKO10004 is shown.
        /// </summary>
        public static bool WaitForLogInAndShowMessage(this ISaperionAccessController controller, IMessageManager messageManager, UIWorkItem workItem)
        {
            LogInState state;
            bool loggedIn = controller.IsUserLogged;
            if (!loggedIn && States.TryGetValue(controller, out state))
            {
                state.Done.WaitOne();
                loggedIn = state.Succeeded && controller.IsUserLogged;
            }

            if (!loggedIn)
                messageManager.Show(workItem, MessageKey.DmsLoginFailed);
            return loggedIn;
        }

        private static void SetLogInResult(ISaperionAccessController controller, bool succeeded)
        {
            var state = States.GetValue(controller, c => new LogInState());
            state.Succeeded = succeeded;
            state.Done.Set();
        }
    }
}
