namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
    partial class ExtendedTracingConfigurationItem
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtendedTracingConfigurationItem));
            this.Table = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
            this.CheckFirstChanceExp = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.ComboTracingLevel = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.LabelName = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.CheckTraceActive = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.LinkLogPath = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.Table.SuspendLayout();
            this.SuspendLayout();
            // 
            // Table
            // 
            this.Table.ColumnCount = 5;
            this.Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.Table.Controls.Add(this.CheckFirstChanceExp, 4, 0);
            this.Table.Controls.Add(this.ComboTracingLevel, 2, 0);
            this.Table.Controls.Add(this.LabelName, 1, 0);
            this.Table.Controls.Add(this.CheckTraceActive, 0, 0);
            this.Table.Controls.Add(this.LinkLogPath, 3, 0);
            this.Table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Table.Location = new System.Drawing.Point(0, 0);
            this.Table.Margin = new System.Windows.Forms.Padding(0);
            this.Table.Name = "Table";
            this.Table.RowCount = 1;
            this.Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.Table.Size = new System.Drawing.Size(1018, 26);
            this.Table.TabIndex = 0;
            // 
            // CheckFirstChanceExp
            // 
            this.CheckFirstChanceExp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckFirstChanceExp.AutoSize = true;
            this.CheckFirstChanceExp.Location = new System.Drawing.Point(821, 3);
            this.CheckFirstChanceExp.Name = "CheckFirstChanceExp";
            this.CheckFirstChanceExp.Size = new System.Drawing.Size(194, 20);
            this.CheckFirstChanceExp.TabIndex = 4;
            this.CheckFirstChanceExp.Text = "FirstChanceException";
            this.CheckFirstChanceExp.UseVisualStyleBackColor = true;
            this.CheckFirstChanceExp.Visible = false;
            this.CheckFirstChanceExp.CheckedChanged += new System.EventHandler(this.CheckFirstChanceExp_CheckedChanged);
            // 
            // ComboTracingLevel
            // 
            this.ComboTracingLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboTracingLevel.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.ComboTracingLevel.Location = new System.Drawing.Point(300, 1);
            this.ComboTracingLevel.Margin = new System.Windows.Forms.Padding(0);
            this.ComboTracingLevel.Name = "ComboTracingLevel";
            this.ComboTracingLevel.Size = new System.Drawing.Size(100, 23);
            this.ComboTracingLevel.TabIndex = 2;
            this.ComboTracingLevel.SelectedItemChanged += new System.EventHandler(this.ComboTracingLevel_SelectedItemChanged);
            // 
            // LabelName
            // 
            this.LabelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.LabelName.Location = new System.Drawing.Point(50, 0);
            this.LabelName.Margin = new System.Windows.Forms.Padding(0);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(250, 26);
            this.LabelName.TabIndex = 1;
            this.LabelName.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // CheckTraceActive
            // 
            this.CheckTraceActive.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckTraceActive.AutoSize = true;
            this.CheckTraceActive.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CheckTraceActive.Location = new System.Drawing.Point(3, 3);
            this.CheckTraceActive.Name = "CheckTraceActive";
            this.CheckTraceActive.Size = new System.Drawing.Size(44, 20);
            this.CheckTraceActive.TabIndex = 0;
            this.CheckTraceActive.UseVisualStyleBackColor = true;
            this.CheckTraceActive.CheckedChanged += new System.EventHandler(this.CheckTraceActive_CheckedChanged);
            // 
            // LinkLogPath
            // 
            this.LinkLogPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LinkLogPath.HintContent = null;
            this.LinkLogPath.ImageContent = ((System.Drawing.Image)(resources.GetObject("LinkLogPath.ImageContent")));
            this.LinkLogPath.Location = new System.Drawing.Point(410, 0);
            this.LinkLogPath.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.LinkLogPath.Name = "LinkLogPath";
            this.LinkLogPath.Size = new System.Drawing.Size(408, 26);
            this.LinkLogPath.TabIndex = 3;
            this.LinkLogPath.TextContent = "Link";
            this.LinkLogPath.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LinkLogPath.TextContentForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.LinkLogPath.TextContentHoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.LinkLogPath.LinkClicked += new System.EventHandler(this.LinkLogPath_LinkClicked);
            // 
            // ExtendedTracingConfigurationItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Table);
            this.Name = "ExtendedTracingConfigurationItem";
            this.Size = new System.Drawing.Size(1018, 26);
            this.Table.ResumeLayout(false);
            this.Table.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel Table;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox CheckTraceActive;
        private Torderel.Framework.Windows.Controls.ExtendedLabel LabelName;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox ComboTracingLevel;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel LinkLogPath;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox CheckFirstChanceExp;
    }
}
