/*
 * Shows a continuous progress bar; disposing the result closes it.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation
{
    using System;

    public interface IOiContinousProgress
    {
        IDisposable ShowContinousProgressBar(string text, int mode);
    }
}
