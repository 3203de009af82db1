namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.DmsExtendedTooltip
{
    partial class DmsExtendedTooltip
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel mainLayoutPanel;
        private System.Windows.Forms.PictureBox buttonTooltipClose;
        private System.Windows.Forms.FlowLayoutPanel contentFlowPanel;
        private System.Windows.Forms.ToolTip toolTipClose;

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DmsExtendedTooltip));
            this.mainLayoutPanel = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
            this.buttonTooltipClose = new System.Windows.Forms.PictureBox();
            this.contentFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.toolTipClose = new System.Windows.Forms.ToolTip(this.components);
            this.mainLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonTooltipClose)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayoutPanel
            // 
            this.mainLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainLayoutPanel.ColumnCount = 2;
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainLayoutPanel.Controls.Add(this.contentFlowPanel, 0, 0);
            this.mainLayoutPanel.Controls.Add(this.buttonTooltipClose, 1, 0);
            this.mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayoutPanel.Name = "mainLayoutPanel";
            this.mainLayoutPanel.RowCount = 1;
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.Size = new System.Drawing.Size(300, 150);
            this.mainLayoutPanel.TabIndex = 0;
            // 
            // buttonTooltipClose
            // 
            this.buttonTooltipClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonTooltipClose.Image")));
            this.buttonTooltipClose.Location = new System.Drawing.Point(282, 3);
            this.buttonTooltipClose.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.buttonTooltipClose.Name = "buttonTooltipClose";
            this.buttonTooltipClose.Size = new System.Drawing.Size(16, 16);
            this.buttonTooltipClose.TabIndex = 0;
            this.buttonTooltipClose.TabStop = false;
            this.buttonTooltipClose.Click += new System.EventHandler(this.OnButtonTooltipCloseClick);
            // 
            // contentFlowPanel
            // 
            this.contentFlowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contentFlowPanel.Location = new System.Drawing.Point(11, 9);
            this.contentFlowPanel.Margin = new System.Windows.Forms.Padding(11, 9, 0, 10);
            this.contentFlowPanel.Name = "contentFlowPanel";
            this.contentFlowPanel.Size = new System.Drawing.Size(268, 131);
            this.contentFlowPanel.TabIndex = 1;
            // 
            // toolTipClose
            // 
            this.toolTipClose.AutomaticDelay = 100;
            this.toolTipClose.AutoPopDelay = 2000;
            this.toolTipClose.InitialDelay = 100;
            this.toolTipClose.ReshowDelay = 20;
            // 
            // DmsExtendedTooltip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(192)))));
            this.Controls.Add(this.mainLayoutPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DmsExtendedTooltip";
            this.Size = new System.Drawing.Size(300, 150);
            this.mainLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonTooltipClose)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
