/*
 * Opens topics of a compiled HTML help file through the Windows HtmlHelp function in hhctrl.ocx.
 * HelpTopics holds context IDs passed as id. Show opens the topic in the file's default window,
 * ShowDirect addresses the window named DVDirekt inside the file. The overload taking
 * HelpEventArgs also marks the help request as handled.
 */
using System;
using System.Runtime.InteropServices;

namespace PeldeRel.Custom.Vorgangsmappe
{

	/// <summary>
	/// Each value opens a topic only if the help file maps that context ID.
	/// </summary>
	public class HelpTopics
	{
		public const int HLP_VMA_VORGEHEN_EINSTELLUNGEN_BENUTZER_VORNEHMEN = 30000;
		public const int HLP_VMA_VORGEHEN_EINSTELLUNGEN_ADMINISTRATOR_VORNEHMEN = 30001;
		public const int HLP_VMA_VORGEHEN_VORGANGSMAPPE_AUFRUFEN = 30002;
		public const int HLP_VMA_VORGEHEN_VORGANGSMAPPE_BEARBEITEN = 30003;
		public const int HLP_VMA_VORGEHEN_VORGANGSMAPPE_ARCHIVIEREN = 30004;
		public const int HLP_VMA_VORGEHEN_VORGANGSMAPPE_DRUCKEN = 30005;
		public const int HLP_VMA_VORGEHEN_DOKUMENTINFORMATIONEN_ANZEIGEN = 30006;
		public const int HLP_VMA_BESCHREIBUNG_VORGANGSMAPPE_UEBERBLICK = 41000;
	}

	public class Help
	{
		/// <summary>
		/// HelpTopics tells HtmlHelp to read the data argument as a numeric context ID.
		/// </summary>
		private const uint HH_HELP_CONTEXT = 0xf;

		#region DLL-Import
		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode)]
		private static extern int HtmlHelp(
			int handle,
			string helpFile,
			uint command,
			int data);
		#endregion

		#region Help contexts
		public static void Show(IntPtr handle, string filename, int id)
		{
			HtmlHelp(handle.ToInt32(), filename, HH_HELP_CONTEXT, id);
		}

		public static void ShowDirect(IntPtr handle, string filename, int id)
		{
			// Uses the "file>window" syntax of HtmlHelp, so "x.chm" becomes "x.chm>DVDirekt".
			HtmlHelp(handle.ToInt32(), string.Format("{0}>DVDirekt", filename), HH_HELP_CONTEXT, id);
		}

		public static void ShowDirect(IntPtr handle, string filename, int id, ref System.Windows.Forms.HelpEventArgs e)
		{
			ShowDirect(handle, filename, id);
			// Handled set to true stops the default help processing of the control.
			e.Handled = true;
		}
		#endregion
	}
}
