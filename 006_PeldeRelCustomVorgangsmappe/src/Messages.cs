/*
 * Shows the tool's fixed message texts in standard message boxes titled with the product name. The
 * message ID is the zero-based index into the table, so ID 8 selects the text beginning
 * "#VMA90008". The arguments fill its {0} placeholder through string.Format. Error and info boxes
 * only offer OK, while the two question variants return the button the user chose.
 */
using System.Windows.Forms;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Summary description for Message.
	/// </summary>

	public class Messages
	{
		/// <summary>
		/// The position in this array is the ID callers pass, so inserting a text shifts every
		/// later ID.
		/// </summary>
		private static string[] messages =
			//#Preview,#VMA9000x
			{
		 	  "#VMA90000\n\nDie Datei \"{0}\" kann nicht geladen werden. Bitte überprüfen Sie, ob die Datei existiert.",
		 	  "#VMA90001\n\nDie Datei \"{0}\" ist bereits geöffnet.",
		 	  "#VMA90002\n\nDie Datei \"{0}\" kann nicht geöffnet werden.",
		 	  "#VMA90003\n\nDie Datei \"{0}\" kann nicht gespeichert werden.",
		 	  "#VMA90004\n\nMöchten Sie die Änderungen in \"{0}\" speichern?",
		 	  "#VMA90005\n\nDie ausgewählte Datei kann nicht angezeigt werden.",
		 	  "#VMA90006\n\nDie Datei \"{0}\" existiert nicht und kann deshalb nicht geöffnet werden.",
		 	  "#VMA90007\n\nSoll der Ordner \"{0}\" und alle darunterliegenden Dokumente wirklich gelöscht werden?",
		 	  "#VMA90008\n\nDie Konfigurationsdatei \"{0}\" kann nicht geöffnet werden. Die Anwendung wird beendet.",
		 	  "#VMA90009\n\nEs ist ein allgemeiner Fehler aufgetreten.\nUrsache: {0}",
		 	  "#VMA90010\n\nBeim Öffnen der Datei \"{0}\" ist ein Fehler aufgetreten.",
		 	  "#VMA90011\n\nEs liegt keine gültige Lizenz vor. Das Programm wird beendet.",
		 	  "#VMA90012\n\nEin Ordner mit der Bezeichnung \"{0}\" existiert bereits.",
		 	  "#VMA90013\n\nWarten Sie bis der vorausgehende Speichervorgang abgeschlossen ist."
			  };

		/// <summary>
		/// Protected, so the class is used through its static methods and not created directly.
		/// </summary>
		protected Messages()
		{
		}

		public static void ShowErrorMessage(int nMsgId, params object[] args)
		{
			// An ID outside 0 to 13 throws IndexOutOfRangeException, and a text with {0} but no
			// argument throws FormatException.
			MessageBox.Show(string.Format(messages[nMsgId], args), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void ShowInfoMessage(int nMsgId, params object[] args)
		{
			MessageBox.Show(string.Format(messages[nMsgId], args), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult YesNoCancelMessage(int nMsgId, params object[] args)
		{
			return MessageBox.Show(string.Format(messages[nMsgId], args), Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

		public static DialogResult YesNoMessage(int nMsgId, params object[] args)
		{
			return MessageBox.Show(string.Format(messages[nMsgId], args), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}
}
