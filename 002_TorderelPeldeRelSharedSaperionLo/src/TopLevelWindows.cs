/*
 * Wraps one late-bound COM object for a client top-level window and exposes its caption and window
 * handle as read-only typed properties, each read by name through the base-class indexer.
 * CreateObject turns a raw proxy, which may be null, into this wrapper.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	/// <summary>
	/// Class to access Saperion-applications' top-level-windows.
	/// </summary>
	public class TopLevelWindows : LateBoundComObject, ITopLevelWindows
	{
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="o">the COM-object saperion returned for this interface</param>
		public TopLevelWindows(object o)
			: base(o)
		{
		}

		/// <summary>
		/// the caption of this top-level-window
		/// </summary>
		public string Caption { get { return (string)this["Caption"]; } }

		/// <summary>
		/// the windows-handle for this top-level-window
		/// </summary>
		public long HWnd
		{
			// This is an unboxing cast, so the COM value must arrive boxed as a 64-bit integer; a
			// boxed 32-bit value would throw InvalidCastException here.
			get { return (long)this["hWnd"]; }
		}

		/// <summary>
		/// Factory-method for early bound casting from base-class-instances.
		/// </summary>
		/// <param name="o">any COM-Proxy representing such a COM-class</param>
		/// <returns>COM-proxy wrapped by corresponding class from this API-assembly</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		public static object CreateObject(object o)
		{
			if (o == null)
			{
				return null;
			}
			return new TopLevelWindows(o);
		}
	}
}
