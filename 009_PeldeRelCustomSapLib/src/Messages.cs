/*
 * Keeps the user-facing messages in one array and shows them in message boxes titled with the
 * product name. Every method takes an index into that array, not the number printed in the text:
 * index 0 is #VMA90100 and index 4 is #VMA90104. The text goes through String.Format with the
 * given arguments, so a {0} in an entry is filled from args[0]. The methods differ only in buttons
 * and icon, and the two question variants return the button the user clicked.
 */
using System;
using System.Windows.Forms;
namespace PeldeRel.Custom.SapLib
{
	public class Messages
	{

		/// <summary>
		/// A message's position is its id, so new entries go at the end to keep existing ids valid.
		/// Entries 4 and 9 contain {0} and need one argument; for example, GetContentFromId(4,
		/// userName) places that name after "Es wird von".
		/// </summary>
		static string[] messages = 
			{
				"#VMA90100\n\nSie haben kein festes Ziel zum Speichern von Vorgangsmappen ausgewählt.",
				"#VMA90101\n\nSie haben keine feste Quelle zum Einfügen von Dokumenten ausgewählt.",
				"#VMA90102\n\nFür diesen Vorgang müssen Sie in TORDEREL-DMS als Administrator angemeldet sein.",
				"#VMA90103\n\nBeim Einlesen der Konfigurationsdatei ist ein Fehler aufgetreten.",
				"#VMA90104\n\nDas Dokument kann momentan nicht gespeichert werden.\nEs wird von {0} bearbeitet.", 
				"#VMA90105\n\nDas Dokument kann momentan nicht gespeichert werden.\nEs wird bereits bearbeitet.",
                "#VMA90106\n\nDie Vorgangsmappe kann nicht verarbeitet werden, da TORDEREL-DMS nicht das zugehörige DMS-Dokument ermitteln konnte.\n\n1) Starten Sie die Anwendung Vorgangsmappe neu. \nACHTUNG: Alle Änderungen gehen seit Anwendungsstart verloren!\n\n\t\t\tODER\n\n2) Archivieren Sie mit \"Speichern unter TORDEREL-DMS\" die Änderungen in einer neuen Vorgangsmappe.\n\nBei mehrmaligem Auftreten, wenden Sie sich an Ihren Administrator.",
                "#VMA90107\n\nDas Dokument konnte nicht eindeutig im TORDEREL-DMS identifiziert werden.\nWenden Sie sich an den TORDEREL Support mit dem Problemstichwort \"Doppelte UNIQUE_DOK_IDs im TORDEREL-DMS\".",
                "#VMA90108\n\nFür das Dokument konnte keine Revision erstellt werden.\nWenden Sie sich umgehend an den TORDEREL Support mit dem Problemstichwort \"Leere Revisionen bei Vorgangsmappen\".",
                "#VMA90109\n\nDie von Ihnen archivierte Vorgangsmappe (Dokument-Nr: {0}) enthält einen Zugriffsschutz, durch welchen Sie keine weiteren Änderungsrechte an dieser Vorgangsmappe besitzen.\n\nFür weitere Änderungen legen Sie die Vorgangsmappe neu als Duplikat ab oder wenden Sie sich an Ihren Administrator.",
                "#VMA90110\n\nDie von Ihnen archivierte Vorgangsmappe enthält einen Zugriffsschutz, dadurch konnten keine Änderungen an der aktuellen Vorgangsmappe vorgenommen werden.\n\nFür weitere Änderungen legen Sie die Vorgangsmappe neu als Duplikat ab oder wenden Sie sich an Ihren Administrator."
			};



		protected Messages() { }

		public static string GetContentFromId(int nMsgId, params object[] args)
		{
			// An id outside 0 to 10 throws IndexOutOfRangeException. A {0} entry called without
			// arguments throws FormatException, while extra arguments for entries without
			// placeholders are ignored.
			return String.Format( messages[nMsgId], args);
		}
		
		public static void ShowErrorMessage(int nMsgId, params object[] args)
		{
			MessageBox.Show(
				String.Format( messages[nMsgId], args), 
				Application.ProductName, 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Hand);
		}

		public static DialogResult YesNoCancelMessage(int nMsgId, params object[] args)
		{
			return MessageBox.Show(
				String.Format( messages[nMsgId], args), 
				Application.ProductName, 
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question);
		}

		public static DialogResult YesNoMessage(int nMsgId, params object[] args)
		{
			return MessageBox.Show(
				String.Format( messages[nMsgId], args), 
				Application.ProductName, 
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);
		}


		public static void ShowInfoMessage(int nMsgId, params object[] args)
		{
			MessageBox.Show(
				String.Format( messages[nMsgId], args), 
				Application.ProductName, 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Information);
		}

	}
}
