using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Info-Dialog
	/// </summary>
	public class FrmInfo : Form
	{
		private GroupBox groupBox;
    private PictureBox pictureBox;
		private Label labelTitle;
		private Label label1;
		private ListBox listBox;
		private Button btnOK;

    // Der Designer benötigt diese private Variable.
    private Container components = null;

    // Konstruktor
    public FrmInfo()
    {
      // The icon is loaded after InitializeComponent because the PictureBox must exist first; a
      // failed resource load is swallowed and the box stays empty.
      InitializeComponent();
      try
      {
        pictureBox.Image = global::Vorgangsmappe.Properties.Resources.Ordner.ToBitmap();
      }
      catch { }
    }

    // Die verwendeten Ressourcen bereinigen.
    protected override void Dispose( bool disposing )
    {
      if ( disposing )
      {
        if ( components != null )
        {
          components.Dispose();
        }
      }

      base.Dispose( disposing );
    }


    //*******************************************************************
    // WINDOWS-Formulardesigner generierter Code
    //*******************************************************************

    private void InitializeComponent()
    {
      this.pictureBox = new PictureBox();
      this.groupBox = new GroupBox();
      this.listBox = new ListBox();
      this.labelTitle = new Label();
      this.label1 = new Label();
      this.btnOK = new Button();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      this.groupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // pictureBox
      // 
      this.pictureBox.Location = new Point(16, 19);
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.Size = new Size(32, 32);
      this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
      this.pictureBox.TabIndex = 0;
      this.pictureBox.TabStop = false;
      // 
      // groupBox
      // 
      this.groupBox.Controls.Add(this.listBox);
      this.groupBox.Location = new Point(8, 72);
      this.groupBox.Name = "groupBox";
      this.groupBox.Size = new Size(368, 122);
      this.groupBox.TabIndex = 1;
      this.groupBox.TabStop = false;
      this.groupBox.Text = "Komponenten";
      // 
      // listBox
      // 
      this.listBox.BackColor = SystemColors.Control;
      this.listBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.listBox.Items.AddRange(new object[] {
      "TORDEREL DMS Vorgangsmappe V.8.0 (Basiskomponente)"});
      this.listBox.Location = new Point(8, 20);
      this.listBox.Name = "listBox";
      this.listBox.Size = new Size(352, 95);
      this.listBox.TabIndex = 0;
      // 
      // labelTitle
      // 
      this.labelTitle.Location = new Point(64, 16);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new Size(192, 16);
      this.labelTitle.TabIndex = 2;
      this.labelTitle.Text = "Vorgangsmappe V.8.0";
      // 
      // label1
      // 
      this.label1.Location = new Point(64, 40);
      this.label1.Name = "label1";
      this.label1.Size = new Size(184, 16);
      this.label1.TabIndex = 3;
      this.label1.Text = "Copyright © TORDEREL eG, 2006-2017";
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = DialogResult.OK;
      this.btnOK.Location = new Point(280, 9);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(96, 24);
      this.btnOK.TabIndex = 4;
      this.btnOK.Text = "OK";
      // 
      // FrmInfo
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleBaseSize = new Size(5, 13);
      this.ClientSize = new Size(384, 200);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.labelTitle);
      this.Controls.Add(this.groupBox);
      this.Controls.Add(this.pictureBox);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmInfo";
      this.ShowInTaskbar = false;
      this.Text = "Info";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      this.groupBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
