/*
 * Declares an internal static holder for one native import, and a public interface for types that
 * bind to the client's local frame and expose an integer window type and the window text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	/// <summary>
	/// Internal helper-class for any Api-class
	/// </summary>
	static class DllImportSap
	{
		/// <summary>
		/// No MarshalAs is set, so the bool result is marshalled as a 4-byte Win32 BOOL, and each
		/// StringBuilder is passed as a UTF-16 buffer whose size comes from its Capacity.
		/// </summary>
		[SuppressMessage("Microsoft.Interoperability", "CA1414:MarkBooleanPInvokeArgumentsWithMarshalAs", Justification = "Saperion has specified this design/implementation -> we don't change it")]
		[SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "Saperion has specified this design/implementation -> we don't change it")]
		[DllImport("TORDEREL.DMS.UserHandler.dll", EntryPoint = "A", CharSet = CharSet.Unicode)]
		public extern static bool A(StringBuilder a, StringBuilder b, StringBuilder c);
	}

	/// <summary>
	/// Interface for all classes capable to bind to Saperion's local frame, like its client-application.
	/// </summary>
	public interface IFrame
	{
		/// <summary>
		/// Window-class
		/// </summary>
		int Type { get; }

		/// <summary>
		/// Window-text
		/// </summary>
		string Text { get; }
	}
}
