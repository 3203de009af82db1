namespace PeldeRel.Custom.Vorgangsmappe
{
  partial class FrmPrint
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.TextBox textBoxOutputPathTif;
    private System.Windows.Forms.Button buttonSelectOutputPathTif;
    private System.Windows.Forms.RadioButton radioButtonTif;
    private System.Windows.Forms.RadioButton radioButtonInstalledPrinter;
    private System.Windows.Forms.RadioButton radioButtonPdf;
    private System.Windows.Forms.CheckBox checkBoxWithPassword;
    private System.Windows.Forms.CheckBox checkBoxSingleDocuments;
    private System.Windows.Forms.CheckBox checkBoxWithNotice;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.RadioButton radioButtonAll;
    private System.Windows.Forms.RadioButton radioButtonSelection;
    private System.Windows.Forms.NumericUpDown printCount;
    private System.Windows.Forms.Label labelPrintCount;
    private System.Windows.Forms.Button buttonPrinterSettings;
    private System.Windows.Forms.ComboBox comboBoxInstalledPrinters;
    private System.Windows.Forms.SaveFileDialog saveFileDialog;
    private System.Windows.Forms.TextBox textBoxOutputPathPdf;
    private System.Windows.Forms.Button buttonSelectOutputPathPdf;
    private System.Windows.Forms.CheckBox checkBoxPdfa;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.CheckBox checkBoxUsePasswordChar;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    private System.Windows.Forms.CheckBox checkBoxBookmarkCreation;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrint));
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.textBoxOutputPathPdf = new System.Windows.Forms.TextBox();
      this.buttonSelectOutputPathPdf = new System.Windows.Forms.Button();
      this.comboBoxInstalledPrinters = new System.Windows.Forms.ComboBox();
      this.buttonPrinterSettings = new System.Windows.Forms.Button();
      this.textBoxOutputPathTif = new System.Windows.Forms.TextBox();
      this.buttonSelectOutputPathTif = new System.Windows.Forms.Button();
      this.radioButtonTif = new System.Windows.Forms.RadioButton();
      this.radioButtonInstalledPrinter = new System.Windows.Forms.RadioButton();
      this.radioButtonPdf = new System.Windows.Forms.RadioButton();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.checkBoxBookmarkCreation = new System.Windows.Forms.CheckBox();
      this.checkBoxUsePasswordChar = new System.Windows.Forms.CheckBox();
      this.checkBoxPdfa = new System.Windows.Forms.CheckBox();
      this.textBoxPassword = new System.Windows.Forms.TextBox();
      this.checkBoxWithPassword = new System.Windows.Forms.CheckBox();
      this.checkBoxSingleDocuments = new System.Windows.Forms.CheckBox();
      this.checkBoxWithNotice = new System.Windows.Forms.CheckBox();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.radioButtonAll = new System.Windows.Forms.RadioButton();
      this.radioButtonSelection = new System.Windows.Forms.RadioButton();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.printCount = new System.Windows.Forms.NumericUpDown();
      this.labelPrintCount = new System.Windows.Forms.Label();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.groupBox4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.printCount)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonOk
      // 
      this.buttonOk.Enabled = false;
      this.buttonOk.Location = new System.Drawing.Point(186, 376);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(75, 23);
      this.buttonOk.TabIndex = 4;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      this.buttonOk.Click += new System.EventHandler(this.ButtonOk_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(267, 376);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 5;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.textBoxOutputPathPdf);
      this.groupBox1.Controls.Add(this.buttonSelectOutputPathPdf);
      this.groupBox1.Controls.Add(this.comboBoxInstalledPrinters);
      this.groupBox1.Controls.Add(this.buttonPrinterSettings);
      this.groupBox1.Controls.Add(this.textBoxOutputPathTif);
      this.groupBox1.Controls.Add(this.buttonSelectOutputPathTif);
      this.groupBox1.Controls.Add(this.radioButtonTif);
      this.groupBox1.Controls.Add(this.radioButtonInstalledPrinter);
      this.groupBox1.Controls.Add(this.radioButtonPdf);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(330, 115);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Drucker";
      // 
      // textBoxOutputPathPdf
      // 
      this.textBoxOutputPathPdf.Location = new System.Drawing.Point(67, 25);
      this.textBoxOutputPathPdf.Name = "textBoxOutputPathPdf";
      this.textBoxOutputPathPdf.Size = new System.Drawing.Size(224, 20);
      this.textBoxOutputPathPdf.TabIndex = 1;
      this.textBoxOutputPathPdf.Leave += new System.EventHandler(this.textBoxOutputPathPdf_Leave);
      this.textBoxOutputPathPdf.MouseLeave += new System.EventHandler(this.textBoxOutputPathPdf_Leave);
      // 
      // buttonSelectOutputPathPdf
      // 
      this.buttonSelectOutputPathPdf.Image = ((System.Drawing.Image)(global::Vorgangsmappe.Properties.Resources.FI_Ordner_16x16));
      this.buttonSelectOutputPathPdf.Location = new System.Drawing.Point(297, 24);
      this.buttonSelectOutputPathPdf.Name = "buttonSelectOutputPathPdf";
      this.buttonSelectOutputPathPdf.Size = new System.Drawing.Size(25, 23);
      this.buttonSelectOutputPathPdf.TabIndex = 2;
      this.buttonSelectOutputPathPdf.UseVisualStyleBackColor = true;
      this.buttonSelectOutputPathPdf.Click += new System.EventHandler(this.ButtonSelectOutputPath_Click);
      // 
      // comboBoxInstalledPrinters
      // 
      this.comboBoxInstalledPrinters.Enabled = false;
      this.comboBoxInstalledPrinters.FormattingEnabled = true;
      this.comboBoxInstalledPrinters.Location = new System.Drawing.Point(37, 76);
      this.comboBoxInstalledPrinters.Name = "comboBoxInstalledPrinters";
      this.comboBoxInstalledPrinters.Size = new System.Drawing.Size(254, 21);
      this.comboBoxInstalledPrinters.TabIndex = 7;
      this.comboBoxInstalledPrinters.SelectedIndexChanged += new System.EventHandler(this.comboBoxInstalledPrinters_SelectedIndexChanged);
      // 
      // buttonPrinterSettings
      // 
      this.buttonPrinterSettings.Enabled = false;
      this.buttonPrinterSettings.Image = ((System.Drawing.Image)(global::Vorgangsmappe.Properties.Resources.FI_Eigenschaften_16x16));
      this.buttonPrinterSettings.Location = new System.Drawing.Point(297, 75);
      this.buttonPrinterSettings.Name = "buttonPrinterSettings";
      this.buttonPrinterSettings.Size = new System.Drawing.Size(25, 23);
      this.buttonPrinterSettings.TabIndex = 8;
      this.buttonPrinterSettings.UseVisualStyleBackColor = true;
      this.buttonPrinterSettings.Click += new System.EventHandler(this.buttonPrinterSettings_Click);
      // 
      // textBoxOutputPathTif
      // 
      this.textBoxOutputPathTif.Location = new System.Drawing.Point(67, 51);
      this.textBoxOutputPathTif.Name = "textBoxOutputPathTif";
      this.textBoxOutputPathTif.Size = new System.Drawing.Size(224, 20);
      this.textBoxOutputPathTif.TabIndex = 4;
      this.textBoxOutputPathTif.Leave += new System.EventHandler(this.textBoxOutputPathTif_Leave);
      this.textBoxOutputPathTif.MouseLeave += new System.EventHandler(this.textBoxOutputPathTif_Leave);
      // 
      // buttonSelectOutputPathTif
      // 
      this.buttonSelectOutputPathTif.Image = ((System.Drawing.Image)(global::Vorgangsmappe.Properties.Resources.FI_Ordner_16x16));
      this.buttonSelectOutputPathTif.Location = new System.Drawing.Point(297, 50);
      this.buttonSelectOutputPathTif.Name = "buttonSelectOutputPathTif";
      this.buttonSelectOutputPathTif.Size = new System.Drawing.Size(25, 23);
      this.buttonSelectOutputPathTif.TabIndex = 5;
      this.buttonSelectOutputPathTif.UseVisualStyleBackColor = true;
      this.buttonSelectOutputPathTif.Click += new System.EventHandler(this.ButtonSelectOutputPath_Click);
      // 
      // radioButtonTif
      // 
      this.radioButtonTif.AutoSize = true;
      this.radioButtonTif.Location = new System.Drawing.Point(17, 52);
      this.radioButtonTif.Name = "radioButtonTif";
      this.radioButtonTif.Size = new System.Drawing.Size(44, 17);
      this.radioButtonTif.TabIndex = 3;
      this.radioButtonTif.TabStop = true;
      this.radioButtonTif.Text = " TIF";
      this.radioButtonTif.UseVisualStyleBackColor = true;
      this.radioButtonTif.CheckedChanged += new System.EventHandler(this.RadioButtonTif_CheckedChanged);
      // 
      // radioButtonInstalledPrinter
      // 
      this.radioButtonInstalledPrinter.AutoSize = true;
      this.radioButtonInstalledPrinter.Location = new System.Drawing.Point(17, 80);
      this.radioButtonInstalledPrinter.Name = "radioButtonInstalledPrinter";
      this.radioButtonInstalledPrinter.Size = new System.Drawing.Size(14, 13);
      this.radioButtonInstalledPrinter.TabIndex = 6;
      this.radioButtonInstalledPrinter.TabStop = true;
      this.radioButtonInstalledPrinter.UseVisualStyleBackColor = true;
      this.radioButtonInstalledPrinter.CheckedChanged += new System.EventHandler(this.RadioButtonInstalledPrinter_CheckedChanged);
      // 
      // radioButtonPdf
      // 
      this.radioButtonPdf.AutoSize = true;
      this.radioButtonPdf.Location = new System.Drawing.Point(17, 25);
      this.radioButtonPdf.Name = "radioButtonPdf";
      this.radioButtonPdf.Size = new System.Drawing.Size(49, 17);
      this.radioButtonPdf.TabIndex = 0;
      this.radioButtonPdf.Text = " PDF";
      this.radioButtonPdf.UseVisualStyleBackColor = true;
      this.radioButtonPdf.CheckedChanged += new System.EventHandler(this.RadioButtonPdf_CheckedChanged);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.checkBoxBookmarkCreation);
      this.groupBox2.Controls.Add(this.checkBoxUsePasswordChar);
      this.groupBox2.Controls.Add(this.checkBoxPdfa);
      this.groupBox2.Controls.Add(this.textBoxPassword);
      this.groupBox2.Controls.Add(this.checkBoxWithPassword);
      this.groupBox2.Controls.Add(this.checkBoxSingleDocuments);
      this.groupBox2.Controls.Add(this.checkBoxWithNotice);
      this.groupBox2.Location = new System.Drawing.Point(12, 133);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(330, 154);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Druckoptionen";
      // 
      // checkBoxBookmarkCreation
      // 
      this.checkBoxBookmarkCreation.AutoSize = true;
      this.checkBoxBookmarkCreation.Location = new System.Drawing.Point(17, 50);
      this.checkBoxBookmarkCreation.Name = "checkBoxBookmarkCreation";
      this.checkBoxBookmarkCreation.Size = new System.Drawing.Size(141, 17);
      this.checkBoxBookmarkCreation.TabIndex = 6;
      this.checkBoxBookmarkCreation.Text = "mit Lesezeichen für PDF";
      this.toolTip.SetToolTip(this.checkBoxBookmarkCreation, resources.GetString("checkBoxBookmarkCreation.ToolTip"));
      this.checkBoxBookmarkCreation.UseVisualStyleBackColor = true;
      this.checkBoxBookmarkCreation.Click += new System.EventHandler(this.checkBoxBookmarkCreation_CheckedChanged);
      // 
      // checkBoxUsePasswordChar
      // 
      this.checkBoxUsePasswordChar.AutoSize = true;
      this.checkBoxUsePasswordChar.Location = new System.Drawing.Point(259, 97);
      this.checkBoxUsePasswordChar.Name = "checkBoxUsePasswordChar";
      this.checkBoxUsePasswordChar.Size = new System.Drawing.Size(65, 17);
      this.checkBoxUsePasswordChar.TabIndex = 4;
      this.checkBoxUsePasswordChar.Text = "Sichtbar";
      this.toolTip.SetToolTip(this.checkBoxUsePasswordChar, "Zeigt das Kennwort im Klartext an");
      this.checkBoxUsePasswordChar.UseVisualStyleBackColor = true;
      this.checkBoxUsePasswordChar.CheckedChanged += new System.EventHandler(this.CheckBoxUsePasswordChar_CheckedChanged);
      // 
      // checkBoxPdfa
      // 
      this.checkBoxPdfa.AutoSize = true;
      this.checkBoxPdfa.Location = new System.Drawing.Point(17, 120);
      this.checkBoxPdfa.Name = "checkBoxPdfa";
      this.checkBoxPdfa.Size = new System.Drawing.Size(120, 17);
      this.checkBoxPdfa.TabIndex = 5;
      this.checkBoxPdfa.Text = "Ausgabe als PDF/A";
      this.toolTip.SetToolTip(this.checkBoxPdfa, "Das Zieldokument wird im PDF/A Format erstellt.");
      this.checkBoxPdfa.UseVisualStyleBackColor = true;
      this.checkBoxPdfa.Click += new System.EventHandler(this.CheckBoxPdfa_CheckedChanged);
      // 
      // textBoxPassword
      // 
      this.textBoxPassword.Enabled = false;
      this.textBoxPassword.Location = new System.Drawing.Point(149, 95);
      this.textBoxPassword.Name = "textBoxPassword";
      this.textBoxPassword.Size = new System.Drawing.Size(102, 20);
      this.textBoxPassword.TabIndex = 3;
      this.textBoxPassword.UseSystemPasswordChar = true;
      // 
      // checkBoxWithPassword
      // 
      this.checkBoxWithPassword.AutoSize = true;
      this.checkBoxWithPassword.Location = new System.Drawing.Point(17, 97);
      this.checkBoxWithPassword.Name = "checkBoxWithPassword";
      this.checkBoxWithPassword.Size = new System.Drawing.Size(126, 17);
      this.checkBoxWithPassword.TabIndex = 2;
      this.checkBoxWithPassword.Text = "mit Kennwort für PDF";
      this.toolTip.SetToolTip(this.checkBoxWithPassword, "Bei aktivieren dieser Option kann dem erzeugten \r\nPDF-Dokument ein Kennwort vergeben werden.");
      this.checkBoxWithPassword.UseVisualStyleBackColor = true;
      this.checkBoxWithPassword.Click += new System.EventHandler(this.CheckBoxWithPassword_CheckedChanged);
      // 
      // checkBoxSingleDocuments
      // 
      this.checkBoxSingleDocuments.AutoSize = true;
      this.checkBoxSingleDocuments.Location = new System.Drawing.Point(17, 74);
      this.checkBoxSingleDocuments.Name = "checkBoxSingleDocuments";
      this.checkBoxSingleDocuments.Size = new System.Drawing.Size(220, 17);
      this.checkBoxSingleDocuments.TabIndex = 1;
      this.checkBoxSingleDocuments.Text = "Ausgabe in Einzeldokumenten (PDF/TIF)";
      this.toolTip.SetToolTip(this.checkBoxSingleDocuments, "Bei aktivieren dieser Option werden die Dokumente \r\nnicht als Gesamt-Dokument sondern als Einzeldokumente \r\nim Zielverzeichnis zur Verfügung gestellt.");
      this.checkBoxSingleDocuments.UseVisualStyleBackColor = true;
      this.checkBoxSingleDocuments.Click += new System.EventHandler(this.checkBoxSingleDocuments_CheckedChanged);
      // 
      // checkBoxWithNotice
      // 
      this.checkBoxWithNotice.AutoSize = true;
      this.checkBoxWithNotice.Location = new System.Drawing.Point(17, 26);
      this.checkBoxWithNotice.Name = "checkBoxWithNotice";
      this.checkBoxWithNotice.Size = new System.Drawing.Size(78, 17);
      this.checkBoxWithNotice.TabIndex = 0;
      this.checkBoxWithNotice.Text = "mit Notizen";
      this.toolTip.SetToolTip(this.checkBoxWithNotice, "Bei aktivieren dieser Option werden die Dokumente \r\ninkl. der am Dokument aufgebrachten Notizen in Form von \r\nStempeln, Schwärzungen, usw. gedruckt.");
      this.checkBoxWithNotice.UseVisualStyleBackColor = true;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.radioButtonAll);
      this.groupBox3.Controls.Add(this.radioButtonSelection);
      this.groupBox3.Location = new System.Drawing.Point(12, 293);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(184, 77);
      this.groupBox3.TabIndex = 2;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Bereich";
      // 
      // radioButtonAll
      // 
      this.radioButtonAll.AutoSize = true;
      this.radioButtonAll.Location = new System.Drawing.Point(17, 26);
      this.radioButtonAll.Name = "radioButtonAll";
      this.radioButtonAll.Size = new System.Drawing.Size(147, 17);
      this.radioButtonAll.TabIndex = 0;
      this.radioButtonAll.TabStop = true;
      this.radioButtonAll.Text = "Gesamte Vorgangsmappe";
      this.radioButtonAll.UseVisualStyleBackColor = true;
      // 
      // radioButtonSelection
      // 
      this.radioButtonSelection.AutoSize = true;
      this.radioButtonSelection.Location = new System.Drawing.Point(17, 49);
      this.radioButtonSelection.Name = "radioButtonSelection";
      this.radioButtonSelection.Size = new System.Drawing.Size(65, 17);
      this.radioButtonSelection.TabIndex = 1;
      this.radioButtonSelection.TabStop = true;
      this.radioButtonSelection.Text = "Auswahl";
      this.radioButtonSelection.UseVisualStyleBackColor = true;
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.printCount);
      this.groupBox4.Controls.Add(this.labelPrintCount);
      this.groupBox4.Location = new System.Drawing.Point(202, 293);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(140, 77);
      this.groupBox4.TabIndex = 3;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Exemplare";
      // 
      // printCount
      // 
      this.printCount.Location = new System.Drawing.Point(75, 37);
      this.printCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.printCount.Name = "printCount";
      this.printCount.Size = new System.Drawing.Size(43, 20);
      this.printCount.TabIndex = 1;
      this.printCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // labelPrintCount
      // 
      this.labelPrintCount.AutoSize = true;
      this.labelPrintCount.Enabled = false;
      this.labelPrintCount.Location = new System.Drawing.Point(10, 39);
      this.labelPrintCount.Name = "labelPrintCount";
      this.labelPrintCount.Size = new System.Drawing.Size(59, 13);
      this.labelPrintCount.TabIndex = 0;
      this.labelPrintCount.Text = "Exemplare:";
      // 
      // FrmPrint
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(354, 412);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.groupBox4);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOk);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(370, 450);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(370, 450);
      this.Name = "FrmPrint";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "Drucken ";
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmPrint_HelpRequested);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.printCount)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
