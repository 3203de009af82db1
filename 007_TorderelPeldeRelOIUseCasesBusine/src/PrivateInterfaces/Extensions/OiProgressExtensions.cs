/*
 * Views a shown progress bar as an IOiProgress.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions
{
    using System;
    using Presentation;

    public static class OiProgressExtensions
    {
        public static IOiProgress<T> AsOiProgress<T>(this IDisposable progressBar)
        {
            return progressBar as IOiProgress<T>;
        }
    }
}
