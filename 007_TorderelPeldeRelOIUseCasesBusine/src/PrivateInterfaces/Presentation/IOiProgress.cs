/*
 * A progress bar that reports steps and ends in success or failure.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation
{
    using System;

    public interface IOiProgress<in T> : IProgress<T>, IDisposable
    {
        void SetSuccessStatus();

        void SetFailureState();
    }
}
