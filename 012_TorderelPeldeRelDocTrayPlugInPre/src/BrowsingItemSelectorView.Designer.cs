namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    partial class BrowsingItemSelectorView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowsingItemSelectorView));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.helpButtonItemSelector = new Torderel.Framework.Windows.Controls.HelpButton();
            this.deckWorkspaceItemSelector = new Torderel.Framework.Windows.Forms.DeckWorkspace();
            this.btnOk = new System.Windows.Forms.Button();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel.Controls.Add(this.btnCancel, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.helpButtonItemSelector, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.deckWorkspaceItemSelector, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.btnOk, 1, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(759, 474);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(661, 438);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // helpButtonItemSelector
            // 
            this.helpButtonItemSelector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpButtonItemSelector.HelpManager = null;
            this.helpButtonItemSelector.Image = ((System.Drawing.Image)(resources.GetObject("helpButtonItemSelector.Image")));
            this.helpButtonItemSelector.Location = new System.Drawing.Point(13, 438);
            this.helpButtonItemSelector.Name = "helpButtonItemSelector";
            this.helpButtonItemSelector.Size = new System.Drawing.Size(24, 23);
            this.helpButtonItemSelector.TabIndex = 2;
            // 
            // deckWorkspaceItemSelector
            // 
            this.tableLayoutPanel.SetColumnSpan(this.deckWorkspaceItemSelector, 4);
            this.deckWorkspaceItemSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceItemSelector.Location = new System.Drawing.Point(13, 13);
            this.deckWorkspaceItemSelector.Name = "deckWorkspaceItemSelector";
            this.deckWorkspaceItemSelector.Size = new System.Drawing.Size(733, 419);
            this.deckWorkspaceItemSelector.TabIndex = 1;
            this.deckWorkspaceItemSelector.TabStop = false;
            this.deckWorkspaceItemSelector.Text = "deckWorkspaceItemSelector";
            this.deckWorkspaceItemSelector.WorkItem = null;
            this.deckWorkspaceItemSelector.WorkspaceManager = null;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(561, 438);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = this.btnOk;
            this.windowSmartPartInfo.CancelButton = this.btnCancel;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.MinimumSize = new System.Drawing.Size(800, 600);
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.ShowInTaskbar = false;
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // BrowsingItemSelectorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "BrowsingItemSelectorView";
            this.Size = new System.Drawing.Size(759, 474);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private Torderel.Framework.Windows.Controls.HelpButton helpButtonItemSelector;
        private System.Windows.Forms.Button btnCancel;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceItemSelector;
        private System.Windows.Forms.Button btnOk;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
    }
}
