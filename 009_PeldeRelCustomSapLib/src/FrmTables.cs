/*
 * Lets the user pick one of three fixed archive tables, either as the target for saving a case
 * folder or as the source for inserting documents. The constructor pairs each uppercase table name
 * with a display name read from the application settings, and keeps both collections in the same
 * order. ShowDlg refills the list with the display names of the tables that exist and preselects
 * the stored default. It only shows the dialog when there is a real choice. GetTableName then maps
 * the selected display name back to its table name, so it is meant to be called after ShowDlg.
 */
using System;
using System.Windows.Forms;
using TORDEREL.DMS.Saperion;

namespace PeldeRel.Custom.SapLib
{
	public class FrmTables : Form 
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ListBox lstTables;
		private System.Windows.Forms.GroupBox groupBox;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Table names and display names are parallel lists: entry i of one belongs to entry i of
		/// the other, which GetTableName relies on.
		/// </summary>
		private System.Collections.Specialized.StringCollection strTables;
		private System.Collections.Specialized.StringCollection strFriendlyNames;

		public FrmTables()
		{
			InitializeComponent();

			strTables = new System.Collections.Specialized.StringCollection();

			//ACHTUNG: Die Tabellen sind case-sensitiv, d.h. alle Interaktionen mit
			//der Tabelle müssen in Groß-Buchstaben erfolgen. 
			strTables.Add("I_ARCHIV");
			strTables.Add("I_BELEG");
			strTables.Add("I_KAMMER");

			IApplication application = DMS.Application;

			strFriendlyNames = new System.Collections.Specialized.StringCollection();

			foreach(string strItem in strTables)
			{
				String strName = application.ReadString(strItem, "Name", strItem);
				strFriendlyNames.Add(strName);
			}
		}
		protected override void Dispose(bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.lstTables = new System.Windows.Forms.ListBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(264, 14);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 44);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "A&bbrechen";
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.lstTables);
			this.groupBox.Location = new System.Drawing.Point(16, 14);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(232, 146);
			this.groupBox.TabIndex = 3;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Quelle ausw\u00E4hlen";
			// 
			// lstTables
			// 
			this.lstTables.Items.AddRange(new object[] {
														   "I_ARCHIV",
														   "I_BELEG",
														   "I_KAMMER"});
			this.lstTables.Location = new System.Drawing.Point(16, 32);
			this.lstTables.Name = "lstTables";
			this.lstTables.Size = new System.Drawing.Size(192, 95);
			this.lstTables.TabIndex = 0;
			// 
			// FrmTables
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 182);
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmTables";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Dokument einf\u00FCgen";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmTables_HelpRequested);
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public string GetTableName()
		{
			// Maps back through the display name rather than the list position, because ShowDlg
			// drops tables that don't exist and the positions then stop matching strTables.
			// Example: if I_BELEG is missing, list index 1 holds I_KAMMER's display name, IndexOf
			// finds 2, and I_KAMMER is returned. If two tables share a display name, the first one
			// wins.
			string strSelectedName = (string)this.lstTables.Items[this.lstTables.SelectedIndex];
			int iIdx = strFriendlyNames.IndexOf(strSelectedName);
			return strTables[iIdx];
		}
		public DialogResult ShowDlg(DialogType type)
		{
			if(type == DialogType.Archivierung)
			{
				this.Text = "Vorgangsmappe speichern";
				groupBox.Text = "Ziel ausw\u00E4hlen";
			}
			else
			{
				this.Text = "Dokument einf\u00FCgen";
				groupBox.Text = "Quelle ausw\u00E4hlen";
			}
			//Zunächst alle vorhandene Tabellen einfügen
			//ACHTUNG: Die Tabellen sind case-sensitiv, d.h. alle Interaktionen mit
			//der Tabelle müssen in Groß-Buchstaben erfolgen.
			this.lstTables.Items.Clear();
			// Counts the listed tables; only with two or more is there a choice worth showing.
			int iNum = 0;
			for (int i=0; i < strTables.Count; i++)
			{
				if (SapApi.TableExists(strTables[i]))
				{
					this.lstTables.Items.Add(strFriendlyNames[i]);
					iNum++;
				}
			}
			if (iNum == 0)
				return DialogResult.Cancel;
			this.lstTables.SelectedIndex = 0;

			//Bestimmen, ob Defaulttable schon gesetzt ist
			//wenn ja , diese in der Listbox makieren
			string strDefaultTable = SettingsSapLib.GetDefaultTable(type);
			// The stored default is compared with the display names in the list. If it is not
			// found, the first entry stays selected.
			if(strDefaultTable != string.Empty)
			{
				int index = this.lstTables.Items.IndexOf(strDefaultTable); 
				if(index >= 0)
					this.lstTables.SelectedIndex = index;
			}

			// With a single table, or when the setting is not variable, the dialog is skipped and
			// OK is returned, so the caller's GetTableName reads the preselected entry. For
			// example, if only I_ARCHIV exists, the result is OK and the table is I_ARCHIV.
			if(iNum > 1 && SettingsSapLib.IsVariable(type))
			{	
				return this.ShowDialog();
			}
			else
				return DialogResult.OK;
		}

		private void FrmTables_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			try
			{
				// The help file lives in the configuration path. Any failure, including reading
				// that path, falls through to the catch and shows the fallback notice instead.
				String strHelp = KonfigDB.ConfigPath + @"\VorgangsmappeDEU.chm";
				//Default ist der Administratoren-Bereich
				Help.Show(this.Handle, strHelp, HelpTopics.HLP_VMA_VORGEHEN_VORGANGSMAPPE_ARCHIVIEREN );
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(Help.FallbackNotification, "Hilfe anzeigen", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
