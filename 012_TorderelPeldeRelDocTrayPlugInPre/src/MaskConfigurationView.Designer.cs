namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
	using Torderel.Framework.Windows.Controls;
	using Torderel.Framework.Windows.Forms;

	using Torderel.PeldeRel.DocTrayPlugIn.Business;

	partial class MaskConfigurationView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Button btnSave;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
		private Torderel.Framework.Windows.Controls.ExtendedGrid grdControlConfiguration;
		private System.Windows.Forms.Label lblControlConfiguration;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private ExtendedLabel lblInfo;
		private System.Windows.Forms.Button btnResetToDefault;
		private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
        private System.Windows.Forms.BindingSource bindingSourceControlConfiguration;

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
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnResetToDefault = new System.Windows.Forms.Button();
            this.grdControlConfiguration = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.lblInfo = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblControlConfiguration = new System.Windows.Forms.Label();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.bindingSourceControlConfiguration = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceControlConfiguration)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoScroll = true;
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.btnResetToDefault, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.grdControlConfiguration, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.btnSave, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.btnUp, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.btnDown, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.lblInfo, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.lblControlConfiguration, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new System.Windows.Forms.Padding(20);
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.023483F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 56.94716F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(1078, 581);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // btnResetToDefault
            // 
            this.btnResetToDefault.Location = new System.Drawing.Point(23, 534);
            this.btnResetToDefault.Name = "btnResetToDefault";
            this.btnResetToDefault.Size = new System.Drawing.Size(150, 23);
            this.btnResetToDefault.TabIndex = 6;
            this.btnResetToDefault.Text = "Auf Standard zurücksetzen";
            this.btnResetToDefault.UseVisualStyleBackColor = true;
            this.btnResetToDefault.Visible = false;
            // 
            // grdControlConfiguration
            // 
            this.grdControlConfiguration.ActiveCell = null;
            this.grdControlConfiguration.ActiveRow = null;
            this.grdControlConfiguration.AllowGroupBy = false;
            this.grdControlConfiguration.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.AlphaBeforeNumeric;
            this.grdControlConfiguration.BodyContextMenuKey = null;
            this.grdControlConfiguration.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Realtime;
            this.tableLayoutPanel.SetColumnSpan(this.grdControlConfiguration, 2);
            this.grdControlConfiguration.CommandBarHost = null;
            this.grdControlConfiguration.DefaultSettings = null;
            this.grdControlConfiguration.DefaultSettingsContextKey = null;
            this.grdControlConfiguration.DeferredCalculationsEnabled = false;
            this.grdControlConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdControlConfiguration.GotoSearchStrategy = null;
            this.grdControlConfiguration.GridSettingsChanged = false;
            this.grdControlConfiguration.GroupByRowContextMenuKey = null;
            this.grdControlConfiguration.HeaderContextMenuKey = null;
            this.grdControlConfiguration.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdControlConfiguration.Key = null;
            this.grdControlConfiguration.Location = new System.Drawing.Point(23, 64);
            this.grdControlConfiguration.Margin = new System.Windows.Forms.Padding(3, 3, 20, 20);
            this.grdControlConfiguration.Name = "grdControlConfiguration";
            this.grdControlConfiguration.NoDataPrompt = "Keine Daten vorhanden";
            this.grdControlConfiguration.OwnerWorkItem = null;
            this.grdControlConfiguration.PrintTorderelIcon = false;
            this.grdControlConfiguration.PrintFooter = false;
            this.grdControlConfiguration.PrintHeader = false;
            this.grdControlConfiguration.PrintOrientationLandscape = false;
            this.grdControlConfiguration.ReadOnly = false;
            this.grdControlConfiguration.ResetColumnCaption = true;
            this.tableLayoutPanel.SetRowSpan(this.grdControlConfiguration, 2);
            this.grdControlConfiguration.SelectedValue = null;
            this.grdControlConfiguration.SimpleSearchProvider = null;
            this.grdControlConfiguration.SingleBand = true;
            this.grdControlConfiguration.Size = new System.Drawing.Size(600, 447);
            this.grdControlConfiguration.TabIndex = 3;
            this.grdControlConfiguration.UniversalLayoutGridSettings = null;
            this.grdControlConfiguration.UniversalLayoutGridSettingsContext = null;
            this.grdControlConfiguration.UseCalcManager = false;
            this.grdControlConfiguration.UseDefaultColors = true;
            this.grdControlConfiguration.ValueMember = null;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(565, 534);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Speichern";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Enabled = false;
            this.btnUp.Location = new System.Drawing.Point(646, 324);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(25, 25);
            this.btnUp.TabIndex = 4;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.BtnUpClick);
            // 
            // btnDown
            // 
            this.btnDown.Enabled = false;
            this.btnDown.Location = new System.Drawing.Point(646, 355);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(25, 25);
            this.btnDown.TabIndex = 5;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.BtnDownClick);
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblInfo.Location = new System.Drawing.Point(677, 64);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(378, 285);
            this.lblInfo.TabIndex = 11;
            // 
            // lblControlConfiguration
            // 
            this.lblControlConfiguration.AutoSize = true;
            this.lblControlConfiguration.Location = new System.Drawing.Point(23, 40);
            this.lblControlConfiguration.Margin = new System.Windows.Forms.Padding(3, 20, 3, 0);
            this.lblControlConfiguration.Name = "lblControlConfiguration";
            this.lblControlConfiguration.Size = new System.Drawing.Size(72, 13);
            this.lblControlConfiguration.TabIndex = 8;
            this.lblControlConfiguration.Text = "Konfiguration:";
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.CancelButton = null;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.Title = "Maskensteuerung";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // MaskConfigurationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "MaskConfigurationView";
            this.Size = new System.Drawing.Size(1078, 581);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceControlConfiguration)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
