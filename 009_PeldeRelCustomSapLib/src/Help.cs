/*
 * Opens topics of a compiled HTML help file through HtmlHelpW in hhctrl.ocx, addressing each topic
 * by a numeric context id. HelpTopics holds the ids that callers pass. ShowDirect targets a named
 * window of the help file, and its overload also marks the help event as handled so Windows Forms
 * does no further help processing.
 */
using System;
using System.Runtime.InteropServices;

namespace PeldeRel.Custom.SapLib
{
	public class HelpTopics
	{
		public const int HLP_VMA_VORGEHEN_EINSTELLUNGEN_ADMINISTRATOR_VORNEHMEN = 30001;
		public const int HLP_VMA_VORGEHEN_VORGANGSMAPPE_ARCHIVIEREN = 30004;
	}

	public class Help 
	{
		public const string FallbackNotification = "Weiterführende Informationen erhalten Sie in der Vorgangsmappe unter 'Hilfe' > 'Hilfethemen ...' ";
		/// <summary>
		/// HtmlHelp command that opens the topic mapped to the context id given as the data
		/// argument.
		/// </summary>
		private const uint HH_HELP_CONTEXT = 0x000F;

		//ACHTUNG: CHM: Wenn der String \ enthält, wird ein Steuerzeichen nach aussen gelassen,
		//Um das zu verhindern, deklarieren wir bei Strings ein @ vor den String.
		[System.Runtime.InteropServices.DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
		
		static extern int HtmlHelp(int handle, string helpFile, uint command, int data);

		public static void Show(IntPtr handle, string filename, int id) 
		{
			HtmlHelp(handle.ToInt32(), filename,  HH_HELP_CONTEXT, id);
		}

		public static void ShowDirect(IntPtr handle, string filename, int id) 
		{
			HtmlHelp(handle.ToInt32(), String.Format("{0}>DVDirekt", filename),  HH_HELP_CONTEXT, id);
		}

		public static void ShowDirect(System.IntPtr handle, string filename, int id, ref System.Windows.Forms.HelpEventArgs e) 
		{
			ShowDirect(handle, filename, id);
			e.Handled = true;
		}
	}
}
