/*
 * Implements IDisposable with a Dispose that does nothing, for places where a using block needs an
 * object but nothing has to be released.
 */
using System;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Has the job to have no functionality at all
    /// </summary>
    internal sealed class PlaceboDisposable : IDisposable
    {
        #region Dispose

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
        }

        #endregion Dispose
    } // PlaceboDisposable
}
