/*
 * Error form: a message with its code and icon, followed by link lines that open a folder or a
 * web page; closed with OK.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Fehler- und Hinweisdialog mit Verweisen.
	/// </summary>
	public class FrmError : Form
	{
		/// <summary>
		/// Builds the whole dialog in code. With no links, params passes an empty array, so only
		/// the icon, the message and OK are shown.
		/// </summary>
		public FrmError(string message, string title, string code, ErrorViewIcon icon, params LinkLabelMessage[] links)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 360);

			PictureBox picture = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32) };
			// Any icon value other than Error or Warning, an undefined one included, shows the
			// Information icon.
			picture.Image = (icon == ErrorViewIcon.Error ? SystemIcons.Error
				: icon == ErrorViewIcon.Warning ? SystemIcons.Warning : SystemIcons.Information).ToBitmap();
			// The box shows "#" and the code, then a blank line, then the message. A null message
			// leaves the body empty, and each "\n" becomes "\r\n" so the multiline TextBox breaks
			// the line there.
			TextBox textMessage = new TextBox
			{
				Location = new Point(56, 12), Size = new Size(492, 220), Multiline = true, ReadOnly = true,
				ScrollBars = ScrollBars.Vertical, Text = "#" + code + "\r\n\r\n" + (message ?? string.Empty).Replace("\n", "\r\n")
			};
			Controls.Add(picture);
			Controls.Add(textMessage);

			// Link lines start just below the text box, which ends at 12 + 220 = 232, and are 24
			// px apart. For example, the third link sits at 240 + 48 = 288.
			int top = 240;
			foreach (LinkLabelMessage link in links)
			{
				LinkLabel linkLabel = new LinkLabel { Location = new Point(56, top), Size = new Size(492, 20), Text = link.Label };
				// Only the characters from LinkStart for LinkLength in Label are clickable, and
				// only they start the handler.
				linkLabel.LinkArea = new LinkArea(link.LinkStart, link.LinkLength);
				linkLabel.Tag = link.Link;
				// The target is read back from the clicked label's Tag, so each handler opens its
				// own link. Process.Start hands the string to the shell, which opens a folder or a
				// web page.
				linkLabel.LinkClicked += (sender, e) => Process.Start((string)((LinkLabel)sender).Tag);
				Controls.Add(linkLabel);
				top += 24;
			}

			// DialogResult.OK makes the button close the modal form, and AcceptButton lets Enter
			// press it.
			Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(460, 324), Size = new Size(88, 24) };
			Controls.Add(btnOK);
			AcceptButton = btnOK;
		}
	}
}
