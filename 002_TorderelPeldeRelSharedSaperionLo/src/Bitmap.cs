/*
 * Wraps a late-bound COM bitmap object so callers can read its compression value as an int through
 * the base-class indexer. CreateObject is the null-aware factory that other code uses to produce
 * instances.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    /// <summary>
	///     The <see cref="Bitmap" /> object gives access to the bitmap information. Among other things, you can use
	///     this one to find out which compression procedure was used with the bitmap.
	///     <para>
	///         More information about this one you can also find in the ObserVer documentation under
	///         message routines (PC) /user interface routines/
	///     </para>
	/// </summary>
    public class Bitmap : LateBoundComObject, IBitmap
    {
        /// <summary>
		///     Constructor
		/// </summary>
		/// <param name="o">LateBoundComObject as instance of this one</param>
        public Bitmap(object o)
            : base(o)
        {
        }

        // --- properties ---

        /// <summary>
		///     Returns the used compression process.
		/// </summary>
        /// <seealso cref="BitmapCompressionType" />
        public int Compression => (int)this["Compression"];

        #region CreateObject

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
        internal static IBitmap CreateObject(object o)
        {
            // A null COM reference yields null instead of a wrapper around nothing, so callers
            // must null-check the result.
            if (o == null)
                return null;

            // Every call builds a fresh wrapper, and disposing it is left to the caller.
            return new Bitmap(o);
        }

        #endregion
    }
}
