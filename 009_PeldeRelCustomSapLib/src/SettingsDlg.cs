/*
 * Shows a two-tab options dialog for the archive table used when saving (target) and when
 * inserting (source), plus the index mask names per table, and writes the choices back through
 * SettingsSapLib. On Load, InitDlgLayout first fills both combo boxes with the display names of
 * the existing tables and packs the visible mask rows. The stored masks, variable or fixed modes,
 * default tables and the show-on-revision flag are then copied into the controls. The radio
 * handlers enable each combo only in fixed mode. Closing with OK checks the fixed selections,
 * writes every value and saves the user settings once; any other close writes nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORDEREL.DMS.Saperion;
using PeldeRel.Custom.Vorgangsmappe.TreeLib;

namespace PeldeRel.Custom.SapLib
{
	/// <summary>
	/// Optionen-Dialog.
	/// </summary>
	public class SettingsDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage tabArchivierung;
		private System.Windows.Forms.TabPage tabEinfuegen;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ComboBox cmbZielFest;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.RadioButton radZielVariabel;
		private System.Windows.Forms.RadioButton radZielFest;
		private System.Windows.Forms.GroupBox grpArchivierungZiel;
		private System.Windows.Forms.GroupBox grpArchivierungMasken;
		private System.Windows.Forms.CheckBox chkArchivierungMaskeImmerAnzeigen;
		private System.Windows.Forms.Label labArchivierungIArchiv;
		private System.Windows.Forms.Label labArchivierungIBeleg;
		private System.Windows.Forms.Label labArchivierungIKammer;
		private System.Windows.Forms.TextBox txtArchivierungIArchiv;
		private System.Windows.Forms.TextBox txtArchivierungIBeleg;
		private System.Windows.Forms.TextBox txtArchivierungIKammer;
		private System.Windows.Forms.TextBox txtEinfuegenIKammer;
		private System.Windows.Forms.TextBox txtEinfuegenIBeleg;
		private System.Windows.Forms.TextBox txtEinfuegenIArchiv;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radQuelleFest;
		private System.Windows.Forms.RadioButton radQuelleVariabel;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.ComboBox cmbQuelleFest;
		private System.Windows.Forms.Label labEinfuegenIBeleg;
		private System.Windows.Forms.Label labEinfuegenIArchiv;
		private System.Windows.Forms.Label labEinfuegenIKammer;
		private System.Windows.Forms.GroupBox grpEinfuegenMasken;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SettingsDlg()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabArchivierung = new System.Windows.Forms.TabPage();
			this.grpArchivierungMasken = new System.Windows.Forms.GroupBox();
			this.txtArchivierungIKammer = new System.Windows.Forms.TextBox();
			this.txtArchivierungIBeleg = new System.Windows.Forms.TextBox();
			this.txtArchivierungIArchiv = new System.Windows.Forms.TextBox();
			this.chkArchivierungMaskeImmerAnzeigen = new System.Windows.Forms.CheckBox();
			this.labArchivierungIBeleg = new System.Windows.Forms.Label();
			this.labArchivierungIArchiv = new System.Windows.Forms.Label();
			this.labArchivierungIKammer = new System.Windows.Forms.Label();
			this.grpArchivierungZiel = new System.Windows.Forms.GroupBox();
			this.cmbZielFest = new System.Windows.Forms.ComboBox();
			this.radZielFest = new System.Windows.Forms.RadioButton();
			this.radZielVariabel = new System.Windows.Forms.RadioButton();
			this.tabEinfuegen = new System.Windows.Forms.TabPage();
			this.grpEinfuegenMasken = new System.Windows.Forms.GroupBox();
			this.txtEinfuegenIKammer = new System.Windows.Forms.TextBox();
			this.txtEinfuegenIBeleg = new System.Windows.Forms.TextBox();
			this.txtEinfuegenIArchiv = new System.Windows.Forms.TextBox();
			this.labEinfuegenIBeleg = new System.Windows.Forms.Label();
			this.labEinfuegenIArchiv = new System.Windows.Forms.Label();
			this.labEinfuegenIKammer = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cmbQuelleFest = new System.Windows.Forms.ComboBox();
			this.radQuelleFest = new System.Windows.Forms.RadioButton();
			this.radQuelleVariabel = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabArchivierung.SuspendLayout();
			this.grpArchivierungMasken.SuspendLayout();
			this.grpArchivierungZiel.SuspendLayout();
			this.tabEinfuegen.SuspendLayout();
			this.grpEinfuegenMasken.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabArchivierung);
			this.tabControl.Controls.Add(this.tabEinfuegen);
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(375, 289);
			this.tabControl.TabIndex = 0;
			// 
			// tabArchivierung
			// 
			this.tabArchivierung.Controls.Add(this.grpArchivierungMasken);
			this.tabArchivierung.Controls.Add(this.grpArchivierungZiel);
			this.tabArchivierung.Location = new System.Drawing.Point(4, 22);
			this.tabArchivierung.Name = "tabArchivierung";
			this.tabArchivierung.Size = new System.Drawing.Size(367, 263);
			this.tabArchivierung.TabIndex = 0;
			this.tabArchivierung.Text = "Archivierung";
			// 
			// grpArchivierungMasken
			// 
			this.grpArchivierungMasken.Controls.Add(this.txtArchivierungIKammer);
			this.grpArchivierungMasken.Controls.Add(this.txtArchivierungIBeleg);
			this.grpArchivierungMasken.Controls.Add(this.txtArchivierungIArchiv);
			this.grpArchivierungMasken.Controls.Add(this.chkArchivierungMaskeImmerAnzeigen);
			this.grpArchivierungMasken.Controls.Add(this.labArchivierungIBeleg);
			this.grpArchivierungMasken.Controls.Add(this.labArchivierungIArchiv);
			this.grpArchivierungMasken.Controls.Add(this.labArchivierungIKammer);
			this.grpArchivierungMasken.Location = new System.Drawing.Point(12, 104);
			this.grpArchivierungMasken.Name = "grpArchivierungMasken";
			this.grpArchivierungMasken.Size = new System.Drawing.Size(352, 152);
			this.grpArchivierungMasken.TabIndex = 1;
			this.grpArchivierungMasken.TabStop = false;
			this.grpArchivierungMasken.Text = "Masken";
			// 
			// txtArchivierungIKammer
			// 
			this.txtArchivierungIKammer.Location = new System.Drawing.Point(104, 88);
			this.txtArchivierungIKammer.Name = "txtArchivierungIKammer";
			this.txtArchivierungIKammer.Size = new System.Drawing.Size(232, 20);
			this.txtArchivierungIKammer.TabIndex = 13;
			this.txtArchivierungIKammer.Text = "";
			// 
			// txtArchivierungIBeleg
			// 
			this.txtArchivierungIBeleg.Location = new System.Drawing.Point(104, 56);
			this.txtArchivierungIBeleg.Name = "txtArchivierungIBeleg";
			this.txtArchivierungIBeleg.Size = new System.Drawing.Size(232, 20);
			this.txtArchivierungIBeleg.TabIndex = 12;
			this.txtArchivierungIBeleg.Text = "";
			// 
			// txtArchivierungIArchiv
			// 
			this.txtArchivierungIArchiv.Location = new System.Drawing.Point(104, 24);
			this.txtArchivierungIArchiv.Name = "txtArchivierungIArchiv";
			this.txtArchivierungIArchiv.Size = new System.Drawing.Size(232, 20);
			this.txtArchivierungIArchiv.TabIndex = 11;
			this.txtArchivierungIArchiv.Text = "";
			// 
			// chkArchivierungMaskeImmerAnzeigen
			// 
			this.chkArchivierungMaskeImmerAnzeigen.Location = new System.Drawing.Point(16, 120);
			this.chkArchivierungMaskeImmerAnzeigen.Name = "chkArchivierungMaskeImmerAnzeigen";
			this.chkArchivierungMaskeImmerAnzeigen.Size = new System.Drawing.Size(208, 24);
			this.chkArchivierungMaskeImmerAnzeigen.TabIndex = 10;
			this.chkArchivierungMaskeImmerAnzeigen.Text = "Maske bei Revisionierung anzeigen";
			// 
			// labArchivierungIBeleg
			// 
			this.labArchivierungIBeleg.Location = new System.Drawing.Point(16, 56);
			this.labArchivierungIBeleg.Name = "labArchivierungIBeleg";
			this.labArchivierungIBeleg.Size = new System.Drawing.Size(80, 24);
			this.labArchivierungIBeleg.TabIndex = 7;
			this.labArchivierungIBeleg.Text = "I_BELEG";
			this.labArchivierungIBeleg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labArchivierungIArchiv
			// 
			this.labArchivierungIArchiv.Location = new System.Drawing.Point(16, 24);
			this.labArchivierungIArchiv.Name = "labArchivierungIArchiv";
			this.labArchivierungIArchiv.Size = new System.Drawing.Size(80, 24);
			this.labArchivierungIArchiv.TabIndex = 5;
			this.labArchivierungIArchiv.Text = "I_ARCHIV";
			this.labArchivierungIArchiv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labArchivierungIKammer
			// 
			this.labArchivierungIKammer.Location = new System.Drawing.Point(16, 88);
			this.labArchivierungIKammer.Name = "labArchivierungIKammer";
			this.labArchivierungIKammer.Size = new System.Drawing.Size(80, 24);
			this.labArchivierungIKammer.TabIndex = 9;
			this.labArchivierungIKammer.Text = "I_KAMMER";
			this.labArchivierungIKammer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpArchivierungZiel
			// 
			this.grpArchivierungZiel.Controls.Add(this.cmbZielFest);
			this.grpArchivierungZiel.Controls.Add(this.radZielFest);
			this.grpArchivierungZiel.Controls.Add(this.radZielVariabel);
			this.grpArchivierungZiel.Location = new System.Drawing.Point(12, 12);
			this.grpArchivierungZiel.Name = "grpArchivierungZiel";
			this.grpArchivierungZiel.Size = new System.Drawing.Size(352, 88);
			this.grpArchivierungZiel.TabIndex = 0;
			this.grpArchivierungZiel.TabStop = false;
			this.grpArchivierungZiel.Text = "Archiv";
			// 
			// cmbZielFest
			// 
			this.cmbZielFest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbZielFest.Enabled = false;
			this.cmbZielFest.Location = new System.Drawing.Point(216, 48);
			this.cmbZielFest.Name = "cmbZielFest";
			this.cmbZielFest.Size = new System.Drawing.Size(120, 21);
			this.cmbZielFest.TabIndex = 3;
			// 
			// radZielFest
			// 
			this.radZielFest.Location = new System.Drawing.Point(16, 48);
			this.radZielFest.Name = "radZielFest";
			this.radZielFest.Size = new System.Drawing.Size(200, 24);
			this.radZielFest.TabIndex = 2;
			this.radZielFest.Text = "Beim Speichern immer verwenden";
			this.radZielFest.CheckedChanged += new System.EventHandler(this.radZielFest_CheckedChanged);
			// 
			// radZielVariabel
			// 
			this.radZielVariabel.Checked = true;
			this.radZielVariabel.Location = new System.Drawing.Point(16, 24);
			this.radZielVariabel.Name = "radZielVariabel";
			this.radZielVariabel.Size = new System.Drawing.Size(136, 24);
			this.radZielVariabel.TabIndex = 1;
			this.radZielVariabel.TabStop = true;
			this.radZielVariabel.Text = "Auswahl des Archivs";
			this.radZielVariabel.CheckedChanged += new System.EventHandler(this.radZielVariabel_CheckedChanged);
			// 
			// tabEinfuegen
			// 
			this.tabEinfuegen.Controls.Add(this.grpEinfuegenMasken);
			this.tabEinfuegen.Controls.Add(this.groupBox2);
			this.tabEinfuegen.Location = new System.Drawing.Point(4, 22);
			this.tabEinfuegen.Name = "tabEinfuegen";
			this.tabEinfuegen.Size = new System.Drawing.Size(367, 263);
			this.tabEinfuegen.TabIndex = 1;
			this.tabEinfuegen.Text = "Einfügen";
			// 
			// grpEinfuegenMasken
			// 
			this.grpEinfuegenMasken.Controls.Add(this.txtEinfuegenIKammer);
			this.grpEinfuegenMasken.Controls.Add(this.txtEinfuegenIBeleg);
			this.grpEinfuegenMasken.Controls.Add(this.txtEinfuegenIArchiv);
			this.grpEinfuegenMasken.Controls.Add(this.labEinfuegenIBeleg);
			this.grpEinfuegenMasken.Controls.Add(this.labEinfuegenIArchiv);
			this.grpEinfuegenMasken.Controls.Add(this.labEinfuegenIKammer);
			this.grpEinfuegenMasken.Location = new System.Drawing.Point(12, 104);
			this.grpEinfuegenMasken.Name = "grpEinfuegenMasken";
			this.grpEinfuegenMasken.Size = new System.Drawing.Size(352, 152);
			this.grpEinfuegenMasken.TabIndex = 3;
			this.grpEinfuegenMasken.TabStop = false;
			this.grpEinfuegenMasken.Text = "Masken";
			// 
			// txtEinfuegenIKammer
			// 
			this.txtEinfuegenIKammer.Location = new System.Drawing.Point(104, 88);
			this.txtEinfuegenIKammer.Name = "txtEinfuegenIKammer";
			this.txtEinfuegenIKammer.Size = new System.Drawing.Size(232, 20);
			this.txtEinfuegenIKammer.TabIndex = 13;
			this.txtEinfuegenIKammer.Text = "";
			// 
			// txtEinfuegenIBeleg
			// 
			this.txtEinfuegenIBeleg.Location = new System.Drawing.Point(104, 56);
			this.txtEinfuegenIBeleg.Name = "txtEinfuegenIBeleg";
			this.txtEinfuegenIBeleg.Size = new System.Drawing.Size(232, 20);
			this.txtEinfuegenIBeleg.TabIndex = 12;
			this.txtEinfuegenIBeleg.Text = "";
			// 
			// txtEinfuegenIArchiv
			// 
			this.txtEinfuegenIArchiv.Location = new System.Drawing.Point(104, 24);
			this.txtEinfuegenIArchiv.Name = "txtEinfuegenIArchiv";
			this.txtEinfuegenIArchiv.Size = new System.Drawing.Size(232, 20);
			this.txtEinfuegenIArchiv.TabIndex = 11;
			this.txtEinfuegenIArchiv.Text = "";
			// 
			// labEinfuegenIBeleg
			// 
			this.labEinfuegenIBeleg.Location = new System.Drawing.Point(16, 56);
			this.labEinfuegenIBeleg.Name = "labEinfuegenIBeleg";
			this.labEinfuegenIBeleg.Size = new System.Drawing.Size(80, 24);
			this.labEinfuegenIBeleg.TabIndex = 7;
			this.labEinfuegenIBeleg.Text = "I_BELEG";
			this.labEinfuegenIBeleg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labEinfuegenIArchiv
			// 
			this.labEinfuegenIArchiv.Location = new System.Drawing.Point(16, 24);
			this.labEinfuegenIArchiv.Name = "labEinfuegenIArchiv";
			this.labEinfuegenIArchiv.Size = new System.Drawing.Size(80, 24);
			this.labEinfuegenIArchiv.TabIndex = 5;
			this.labEinfuegenIArchiv.Text = "I_ARCHIV";
			this.labEinfuegenIArchiv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labEinfuegenIKammer
			// 
			this.labEinfuegenIKammer.Location = new System.Drawing.Point(16, 88);
			this.labEinfuegenIKammer.Name = "labEinfuegenIKammer";
			this.labEinfuegenIKammer.Size = new System.Drawing.Size(80, 24);
			this.labEinfuegenIKammer.TabIndex = 9;
			this.labEinfuegenIKammer.Text = "I_KAMMER";
			this.labEinfuegenIKammer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cmbQuelleFest);
			this.groupBox2.Controls.Add(this.radQuelleFest);
			this.groupBox2.Controls.Add(this.radQuelleVariabel);
			this.groupBox2.Location = new System.Drawing.Point(12, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(352, 88);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Quell-Archiv";
			// 
			// cmbQuelleFest
			// 
			this.cmbQuelleFest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbQuelleFest.Enabled = false;
			this.cmbQuelleFest.Location = new System.Drawing.Point(216, 48);
			this.cmbQuelleFest.Name = "cmbQuelleFest";
			this.cmbQuelleFest.Size = new System.Drawing.Size(120, 21);
			this.cmbQuelleFest.TabIndex = 3;
			// 
			// radQuelleFest
			// 
			this.radQuelleFest.Location = new System.Drawing.Point(16, 48);
			this.radQuelleFest.Name = "radQuelleFest";
			this.radQuelleFest.Size = new System.Drawing.Size(192, 24);
			this.radQuelleFest.TabIndex = 2;
			this.radQuelleFest.Text = "Beim Einfügen immer verwenden";
			this.radQuelleFest.CheckedChanged += new System.EventHandler(this.radQuelleFest_CheckedChanged);
			// 
			// radQuelleVariabel
			// 
			this.radQuelleVariabel.Checked = true;
			this.radQuelleVariabel.Location = new System.Drawing.Point(16, 24);
			this.radQuelleVariabel.Name = "radQuelleVariabel";
			this.radQuelleVariabel.Size = new System.Drawing.Size(128, 24);
			this.radQuelleVariabel.TabIndex = 1;
			this.radQuelleVariabel.TabStop = true;
			this.radQuelleVariabel.Text = "Auswahl des Archivs";
			this.radQuelleVariabel.CheckedChanged += new System.EventHandler(this.radQuelleVariabel_CheckedChanged);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(8, 312);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(96, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "A&bbrechen";
			// 
			// SettingsDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(395, 344);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsDlg";
			this.ShowInTaskbar = false;
			this.Text = "Optionen";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingsDlg_Closing);
			this.Load += new System.EventHandler(this.SettingsDlg_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SettingsDlg_HelpRequested);
			this.tabControl.ResumeLayout(false);
			this.tabArchivierung.ResumeLayout(false);
			this.grpArchivierungMasken.ResumeLayout(false);
			this.grpArchivierungZiel.ResumeLayout(false);
			this.tabEinfuegen.ResumeLayout(false);
			this.grpEinfuegenMasken.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds the table lists and the mask layout from the archive configuration. For each of
		/// the three keys that SapApi.TableExists accepts, the display name is read from
		/// DMS.Application under the key's "Name" entry, with the key itself as fallback. That name
		/// is added to both combos, so both hold the same items in the same order. Each mask row on
		/// both tabs is shown only if its display name is in that list. Shown rows are stacked from
		/// y = 24 in steps of 32, and hidden rows do not use a step.
		/// </summary>
		private void InitDlgLayout()
		{
			// Saperion-Root besorgen
			IApplication saperion = DMS.Application;

			// Combo-Boxen initialisieren
			string[] arrayTabKeys = {"I_ARCHIV", "I_BELEG", "I_KAMMER"};
			string tableName;
			foreach (string strKey in arrayTabKeys)
			{
				if (SapApi.TableExists(strKey))
				{
					tableName = saperion.ReadString(strKey, "Name", strKey);
					cmbZielFest.Items.Add(tableName);
					cmbQuelleFest.Items.Add(tableName);
				}
			}

			// Maskenfelder gemäß Konfiguration anordnen
			int nY = 24;

			// I_ARCHIV
			tableName = saperion.ReadString("I_ARCHIV", "Name", "I_ARCHIV");
			// Membership is tested against cmbZielFest only, which is enough because both combos
			// were filled with the same items.
			if (cmbZielFest.Items.IndexOf(tableName) >= 0)
			{
				labArchivierungIArchiv.Visible = true;
				txtArchivierungIArchiv.Visible = true;
				labEinfuegenIArchiv.Visible = true;
				txtEinfuegenIArchiv.Visible = true;
				labArchivierungIArchiv.Text = tableName;
				labEinfuegenIArchiv.Text = tableName;
				nY += 32;
			}
			else
			{
				labArchivierungIArchiv.Visible = false;
				txtArchivierungIArchiv.Visible = false;
				labEinfuegenIArchiv.Visible = false;
				txtEinfuegenIArchiv.Visible = false;
			}

			// I_BELEG
			labArchivierungIBeleg.Location = new System.Drawing.Point(labArchivierungIBeleg.Location.X, nY);
			txtArchivierungIBeleg.Location = new System.Drawing.Point(txtArchivierungIBeleg.Location.X, nY);
			labEinfuegenIBeleg.Location = new System.Drawing.Point(labEinfuegenIBeleg.Location.X, nY);
			txtEinfuegenIBeleg.Location = new System.Drawing.Point(txtEinfuegenIBeleg.Location.X, nY);
			tableName = saperion.ReadString("I_BELEG", "Name", "I_BELEG");
			if (cmbZielFest.Items.IndexOf(tableName) >= 0)
			{
				labArchivierungIBeleg.Visible = true;
				txtArchivierungIBeleg.Visible = true;
				labEinfuegenIBeleg.Visible = true;
				txtEinfuegenIBeleg.Visible = true;
				labArchivierungIBeleg.Text = tableName;
				labEinfuegenIBeleg.Text = tableName;
				nY += 32;
			}
			else
			{
				labArchivierungIBeleg.Visible = false;
				txtArchivierungIBeleg.Visible = false;
				labEinfuegenIBeleg.Visible = false;
				txtEinfuegenIBeleg.Visible = false;
			}

			// I_KAMMER
			labArchivierungIKammer.Location = new System.Drawing.Point(labArchivierungIKammer.Location.X, nY);
			txtArchivierungIKammer.Location = new System.Drawing.Point(txtArchivierungIKammer.Location.X, nY);
			labEinfuegenIKammer.Location = new System.Drawing.Point(labEinfuegenIKammer.Location.X, nY);
			txtEinfuegenIKammer.Location = new System.Drawing.Point(txtEinfuegenIKammer.Location.X, nY);
			tableName = saperion.ReadString("I_KAMMER", "Name", "I_KAMMER");
			if (cmbZielFest.Items.IndexOf(tableName) >= 0)
			{
				labArchivierungIKammer.Visible = true;
				txtArchivierungIKammer.Visible = true;
				labEinfuegenIKammer.Visible = true;
				txtEinfuegenIKammer.Visible = true;
				labArchivierungIKammer.Text = tableName;
				labEinfuegenIKammer.Text = tableName;
				nY += 32;
			}
			else
			{
				labArchivierungIKammer.Visible = false;
				txtArchivierungIKammer.Visible = false;
				labEinfuegenIKammer.Visible = false;
				txtEinfuegenIKammer.Visible = false;
			}

			// sonstige Controls an neue Maskenfelderposition anpassen
			chkArchivierungMaskeImmerAnzeigen.Location = new System.Drawing.Point(chkArchivierungMaskeImmerAnzeigen.Location.X, nY);
			// Worked with all three rows shown: nY = 120, so the checkbox sits at 120 and the
			// archiving group is 152 high, one extra row for the checkbox. The insert group has no
			// checkbox and is 120 high. The tab control becomes 104 + 152 + 40 = 296, the buttons
			// move to 8 + 296 + 8 = 312 and the form height becomes 312 + 23 + 42 = 377.
			grpArchivierungMasken.Height = nY + 32;
			grpEinfuegenMasken.Height    = nY;
			tabControl.Height            = grpArchivierungMasken.Top + grpArchivierungMasken.Height + 40;
			btnOK.Top                    = tabControl.Top + tabControl.Height + 8;
			btnCancel.Top                = tabControl.Top + tabControl.Height + 8;
			this.Height                  = btnOK.Top + btnOK.Height + 42;
		}

		/// <summary>
		/// InitDlgLayout must run first, because selecting a default table looks up its display
		/// name among the combo items it adds. All six mask fields are filled even when their rows
		/// are hidden, so hidden values are written back unchanged on OK.
		/// </summary>
		private void SettingsDlg_Load(object sender, System.EventArgs e)
		{
			InitDlgLayout();

			// Maskennamen
			txtArchivierungIArchiv.Text = SettingsSapLib.GetMask("I_ARCHIV", MaskType.Archivierung);
			txtArchivierungIBeleg.Text  = SettingsSapLib.GetMask("I_BELEG", MaskType.Archivierung);
			txtArchivierungIKammer.Text = SettingsSapLib.GetMask("I_KAMMER", MaskType.Archivierung);
			txtEinfuegenIArchiv.Text    = SettingsSapLib.GetMask("I_ARCHIV", MaskType.Suche);
			txtEinfuegenIBeleg.Text     = SettingsSapLib.GetMask("I_BELEG", MaskType.Suche);
			txtEinfuegenIKammer.Text    = SettingsSapLib.GetMask("I_KAMMER", MaskType.Suche);

			// Zielseite
			if (SettingsSapLib.IsVariable(DialogType.Archivierung))
			{
				radZielVariabel.Checked = true;
			}
			else
			{
				// Checking this button raises its CheckedChanged handler, which enables the combo.
				radZielFest.Checked = true;

				// Standard-Archiv selektieren
				string defaultTable = SettingsSapLib.GetDefaultTable(DialogType.Archivierung);
				// The stored default table is turned into a display name the same way as in
				// InitDlgLayout; if no item matches, the combo stays unselected and OK is refused
				// until the user picks one.
				string defaultTableName = DMS.Application.ReadString(defaultTable, "Name", defaultTable);
				int index = cmbZielFest.Items.IndexOf(defaultTableName);
				if (index >= 0)
				{
					cmbZielFest.SelectedIndex = index;
				}
			}
			chkArchivierungMaskeImmerAnzeigen.Checked = SettingsSapLib.ShowAlwaysIndexMask();

			// Quell-Seite
			if (SettingsSapLib.IsVariable(DialogType.Einfuegen))
			{
				radQuelleVariabel.Checked = true;
			}
			else
			{
				radQuelleFest.Checked = true;

				// Standard-Archiv selektieren
				string defaultTable = SettingsSapLib.GetDefaultTable(DialogType.Einfuegen);
				string defaultTableName = DMS.Application.ReadString(defaultTable, "Name", defaultTable);
				int index = cmbQuelleFest.Items.IndexOf(defaultTableName);
				if (index >= 0)
				{
					cmbQuelleFest.SelectedIndex = index;
				}
			}
		}

		/// <summary>
		/// Runs on every change of this button, in either direction; the guard reads the Enabled
		/// state of radZielFest, not any Checked state.
		/// </summary>
		private void radZielVariabel_CheckedChanged(object sender, System.EventArgs e)
		{
			// die Combobox deaktivieren
			if (radZielFest.Enabled == true)
				cmbZielFest.Enabled = false;
		}

		private void radZielFest_CheckedChanged(object sender, System.EventArgs e)
		{
			// die Combobox aktivieren
			if (radZielFest.Enabled == true)
				cmbZielFest.Enabled = true;
		}

		private void radQuelleVariabel_CheckedChanged(object sender, System.EventArgs e)
		{
			// die Combobox deaktivieren
			if (radQuelleFest.Enabled == true)
				cmbQuelleFest.Enabled = false;
		}

		private void radQuelleFest_CheckedChanged(object sender, System.EventArgs e)
		{
			// die Combobox aktivieren
			if (radQuelleFest.Enabled == true)
				cmbQuelleFest.Enabled = true;
		}

		/// <summary>
		/// The help file is looked up under KonfigDB.ConfigPath and shown with the number 30001;
		/// any exception while showing it is caught and replaced by an information box that points
		/// to the application's own help menu.
		/// </summary>
		private void SettingsDlg_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			try
			{
				string helpFile = KonfigDB.ConfigPath + @"\VorgangsmappeDEU.chm";

				Help.Show(this.Handle, helpFile, 30001);
			}
			catch
			{
				MessageBox.Show("Weiterführende Informationen erhalten Sie in der Vorgangsmappe unter 'Hilfe' > 'Hilfethemen ...' ", "Hilfe anzeigen", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Only an OK result is processed, so Cancel or closing the window leaves the stored
		/// settings untouched. Both fixed-mode checks run before anything is written, so a refused
		/// close via e.Cancel keeps the dialog open with nothing saved. The source side is checked
		/// first and reports message 1, the target side message 0.
		/// </summary>
		private void SettingsDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK)
				return;

			// Selektion der Combo-Boxen prüfen
			if ((radQuelleFest.Checked == true) &&
				(cmbQuelleFest.SelectedIndex == -1) )
			{
				Messages.ShowErrorMessage(1);
				e.Cancel = true;
				return;
			}
			if ((radZielFest.Checked == true) &&
				(cmbZielFest.SelectedIndex == -1) )
			{
				Messages.ShowErrorMessage(0);
				e.Cancel = true;
				return;
			}

			// Maskenfelder
			SettingsSapLib.SetMask("I_ARCHIV",  MaskType.Archivierung, txtArchivierungIArchiv.Text);
			SettingsSapLib.SetMask("I_BELEG",   MaskType.Archivierung, txtArchivierungIBeleg.Text);
			SettingsSapLib.SetMask("I_KAMMER",  MaskType.Archivierung, txtArchivierungIKammer.Text);
			SettingsSapLib.SetMask("I_ARCHIV",  MaskType.Suche, txtEinfuegenIArchiv.Text);
			SettingsSapLib.SetMask("I_BELEG",   MaskType.Suche, txtEinfuegenIBeleg.Text);
			SettingsSapLib.SetMask("I_KAMMER",  MaskType.Suche, txtEinfuegenIKammer.Text);

			// Zielseite
			SettingsSapLib.SetVariable(DialogType.Archivierung, radZielVariabel.Checked);
			if (radZielVariabel.Checked == false)
			{
				// Target-Archiv setzen
				SettingsSapLib.SetDefaultTable(DialogType.Archivierung, (string)cmbZielFest.Items[cmbZielFest.SelectedIndex]);
			}
			SettingsSapLib.SetShowAlwaysIndexMask(chkArchivierungMaskeImmerAnzeigen.Checked);

			// Quell-Seite
			SettingsSapLib.SetVariable(DialogType.Einfuegen, radQuelleVariabel.Checked);
			if (radQuelleVariabel.Checked == false)
			{
				// Source-Archiv setzen
				SettingsSapLib.SetDefaultTable(DialogType.Einfuegen, (string)cmbQuelleFest.Items[cmbQuelleFest.SelectedIndex]);
			}

			// Einstellungen persistieren
			SettingsSapLib.SaveSettings(TORDEREL.DMS.Saperion.IniType.User, false);
		}
	}

	/// <summary>
	/// Zielanwendung des Optionen-Dialogs.
	/// </summary>
	public enum DialogType
	{
		/// <summary>
		/// Selects whether a setting belongs to the insert (source) side or the archiving (target)
		/// side of the dialog.
		/// </summary>
		Einfuegen,
		Archivierung
	}
}
