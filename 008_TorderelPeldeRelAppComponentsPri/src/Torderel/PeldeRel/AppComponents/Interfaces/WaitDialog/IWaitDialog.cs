/*
 * A progress dialog that a long run reports to: a sub-status line, a step counter and the token
 * that tells the run the user has cancelled.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog
{
    using System.Threading;

    public interface IWaitDialog
    {
        string SubStatusText { get; set; }

        int CurrentStep { get; set; }

        CancellationToken CancellationToken { get; }

        void Close();
    }
}
