namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
    partial class OiConfigurationSmartPart
    {
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo WindowSmartPartInfo;
        private Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
        #region Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider smartPartInfoProvider1;
        private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel extendedTableLayoutPanel1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.FlowLayoutPanel FlowPanel;
        private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel TableReset;
        private System.Windows.Forms.Button ButtonReset;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox GroupBoxAktionen;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.WindowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.smartPartInfoProvider1 = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.extendedTableLayoutPanel1 = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
            this.FlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.TableReset = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
            this.ButtonReset = new System.Windows.Forms.Button();
            this.GroupBoxAktionen = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.extendedTableLayoutPanel1.SuspendLayout();
            this.TableReset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // WindowSmartPartInfo
            // 
            this.WindowSmartPartInfo.AcceptButton = null;
            this.WindowSmartPartInfo.CancelButton = null;
            this.WindowSmartPartInfo.Description = "";
            this.WindowSmartPartInfo.Title = "OI Konfiguration";
            this.infoProvider.Items.Add(this.WindowSmartPartInfo);
            // 
            // extendedTableLayoutPanel1
            // 
            this.extendedTableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.extendedTableLayoutPanel1.ColumnCount = 4;
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 500F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.extendedTableLayoutPanel1.Controls.Add(this.FlowPanel, 1, 1);
            this.extendedTableLayoutPanel1.Controls.Add(this.TableReset, 0, 4);
            this.extendedTableLayoutPanel1.Controls.Add(this.GroupBoxAktionen, 0, 3);
            this.extendedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.extendedTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTableLayoutPanel1.Name = "extendedTableLayoutPanel1";
            this.extendedTableLayoutPanel1.RowCount = 6;
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.extendedTableLayoutPanel1.Size = new System.Drawing.Size(711, 440);
            this.extendedTableLayoutPanel1.TabIndex = 0;
            // 
            // FlowPanel
            // 
            this.FlowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FlowPanel.AutoScroll = true;
            this.FlowPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.FlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.FlowPanel.Location = new System.Drawing.Point(25, 25);
            this.FlowPanel.Margin = new System.Windows.Forms.Padding(0);
            this.FlowPanel.Name = "FlowPanel";
            this.FlowPanel.Size = new System.Drawing.Size(500, 323);
            this.FlowPanel.TabIndex = 0;
            this.FlowPanel.WrapContents = false;
            // 
            // TableReset
            // 
            this.TableReset.ColumnCount = 2;
            this.extendedTableLayoutPanel1.SetColumnSpan(this.TableReset, 4);
            this.TableReset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 172F));
            this.TableReset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableReset.Controls.Add(this.ButtonReset, 0, 0);
            this.TableReset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableReset.Location = new System.Drawing.Point(0, 380);
            this.TableReset.Margin = new System.Windows.Forms.Padding(0);
            this.TableReset.Name = "TableReset";
            this.TableReset.RowCount = 1;
            this.TableReset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableReset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.TableReset.Size = new System.Drawing.Size(711, 40);
            this.TableReset.TabIndex = 5;
            // 
            // ButtonReset
            // 
            this.ButtonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonReset.Location = new System.Drawing.Point(19, 0);
            this.ButtonReset.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonReset.Name = "ButtonReset";
            this.ButtonReset.Size = new System.Drawing.Size(153, 23);
            this.ButtonReset.TabIndex = 0;
            this.ButtonReset.Text = "Auf Standard zurücksetzen";
            this.ButtonReset.UseVisualStyleBackColor = true;
            this.ButtonReset.Click += new System.EventHandler(this.ButtonReset_Click);
            // 
            // GroupBoxAktionen
            // 
            this.GroupBoxAktionen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupBoxAktionen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.GroupBoxAktionen.BackColor = System.Drawing.Color.White;
            this.extendedTableLayoutPanel1.SetColumnSpan(this.GroupBoxAktionen, 4);
            this.GroupBoxAktionen.Location = new System.Drawing.Point(0, 358);
            this.GroupBoxAktionen.Margin = new System.Windows.Forms.Padding(0);
            this.GroupBoxAktionen.Name = "GroupBoxAktionen";
            this.GroupBoxAktionen.Size = new System.Drawing.Size(711, 22);
            this.GroupBoxAktionen.TabIndex = 6;
            this.GroupBoxAktionen.Text = "Aktionen";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // OiConfigurationSmartPart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedTableLayoutPanel1);
            this.Name = "OiConfigurationSmartPart";
            this.Size = new System.Drawing.Size(711, 440);
            this.extendedTableLayoutPanel1.ResumeLayout(false);
            this.TableReset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
