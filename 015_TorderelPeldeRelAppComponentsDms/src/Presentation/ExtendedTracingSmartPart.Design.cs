/*
 * Builds the fixed layout of the logging settings control: a header group box, a content area with
 * a 30-pixel title strip above a top-down scrolling panel that gets the per-component rows at run
 * time, an actions group box, and a 40-pixel row holding the reset button. It also hands the
 * window title to the host through a provider. It declares the controller and the row lookup that
 * the other half of the class uses.
 */
namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
	using Torderel.Framework.ObjectBuilder;
	using Torderel.Framework.PresentationModel.SmartParts;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Diese Klasse stellt dem SmartPart die Funktion für die erweiterte Protokollierung zur Verfügung.
	/// </summary>
	[SmartPart("Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.ExtendedTracingsSmartPart")]
	public partial class ExtendedTracingSmartPart : UserControl, ISmartPartInfoProvider
	{
		#region Auto-generated

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it stays null here and the null
			// check is what keeps this call from failing.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Design-Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TableMain = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
			this.GroupBoxLog = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
			this.GroupBoxAktionen = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
			this.TableContent = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
			this.FlowMain = new System.Windows.Forms.FlowLayoutPanel();
			this.extendedTableLayoutPanel1 = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
			this.extendedLabel4 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.TableReset = new Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel();
			this.ButtonReset = new System.Windows.Forms.Button();
			this.WindowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
			this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
			this.TableMain.SuspendLayout();
			this.TableContent.SuspendLayout();
			this.extendedTableLayoutPanel1.SuspendLayout();
			this.TableReset.SuspendLayout();
			this.SuspendLayout();
			// 
			// TableMain
			// 
			this.TableMain.BackColor = System.Drawing.Color.White;
			this.TableMain.ColumnCount = 1;
			this.TableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.TableMain.Controls.Add(this.GroupBoxLog, 0, 0);
			this.TableMain.Controls.Add(this.GroupBoxAktionen, 0, 2);
			this.TableMain.Controls.Add(this.TableContent, 0, 1);
			this.TableMain.Controls.Add(this.TableReset, 0, 3);
			this.TableMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableMain.Location = new System.Drawing.Point(0, 0);
			this.TableMain.Margin = new System.Windows.Forms.Padding(0);
			this.TableMain.Name = "TableMain";
			this.TableMain.RowCount = 5;
			this.TableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.TableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.TableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.TableMain.Size = new System.Drawing.Size(980, 544);
			this.TableMain.TabIndex = 0;
			// 
			// GroupBoxLog
			// 
			this.GroupBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxLog.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.GroupBoxLog.BackColor = System.Drawing.Color.White;
			this.GroupBoxLog.Location = new System.Drawing.Point(0, 10);
			this.GroupBoxLog.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.GroupBoxLog.Name = "GroupBoxLog";
			this.GroupBoxLog.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.GroupBoxLog.Size = new System.Drawing.Size(980, 22);
			this.GroupBoxLog.TabIndex = 1;
			this.GroupBoxLog.Text = "Log-Einträge";
			// 
			// GroupBoxAktionen
			// 
			this.GroupBoxAktionen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxAktionen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.GroupBoxAktionen.BackColor = System.Drawing.Color.White;
			this.GroupBoxAktionen.Location = new System.Drawing.Point(0, 462);
			this.GroupBoxAktionen.Margin = new System.Windows.Forms.Padding(0);
			this.GroupBoxAktionen.Name = "GroupBoxAktionen";
			this.GroupBoxAktionen.Size = new System.Drawing.Size(980, 22);
			this.GroupBoxAktionen.TabIndex = 0;
			this.GroupBoxAktionen.Text = "Aktionen";
			//
			// TableContent
			// 
			this.TableContent.ColumnCount = 1;
			this.TableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.TableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.TableContent.Controls.Add(this.FlowMain, 0, 1);
			this.TableContent.Controls.Add(this.extendedTableLayoutPanel1, 0, 0);
			this.TableContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableContent.Location = new System.Drawing.Point(0, 32);
			this.TableContent.Margin = new System.Windows.Forms.Padding(0);
			this.TableContent.Name = "TableContent";
			this.TableContent.RowCount = 2;
			this.TableContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.TableContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.TableContent.Size = new System.Drawing.Size(980, 430);
			this.TableContent.TabIndex = 3;
			// 
			// FlowMain
			// 
			this.FlowMain.AutoScroll = true;
			this.FlowMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FlowMain.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.FlowMain.Location = new System.Drawing.Point(0, 30);
			this.FlowMain.Margin = new System.Windows.Forms.Padding(0);
			this.FlowMain.Name = "FlowMain";
			this.FlowMain.Size = new System.Drawing.Size(980, 400);
			this.FlowMain.TabIndex = 2;
			// 
			// extendedTableLayoutPanel1
			// 
			this.extendedTableLayoutPanel1.ColumnCount = 4;
			this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
			this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.extendedTableLayoutPanel1.Controls.Add(this.extendedLabel4, 3, 0);
			this.extendedTableLayoutPanel1.Controls.Add(this.extendedLabel3, 2, 0);
			this.extendedTableLayoutPanel1.Controls.Add(this.extendedLabel2, 1, 0);
			this.extendedTableLayoutPanel1.Controls.Add(this.extendedLabel1, 0, 0);
			this.extendedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.extendedTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.extendedTableLayoutPanel1.Name = "extendedTableLayoutPanel1";
			this.extendedTableLayoutPanel1.RowCount = 1;
			this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.extendedTableLayoutPanel1.Size = new System.Drawing.Size(980, 30);
			this.extendedTableLayoutPanel1.TabIndex = 3;
			// 
			// extendedLabel4
			// 
			this.extendedLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.extendedLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel4.Location = new System.Drawing.Point(410, 7);
			this.extendedLabel4.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.extendedLabel4.Name = "extendedLabel4";
			this.extendedLabel4.Size = new System.Drawing.Size(570, 16);
			this.extendedLabel4.TabIndex = 3;
			this.extendedLabel4.Text = "Quelle";
			// 
			// extendedLabel3
			// 
			this.extendedLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel3.Location = new System.Drawing.Point(300, 7);
			this.extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
			this.extendedLabel3.Name = "extendedLabel3";
			this.extendedLabel3.Size = new System.Drawing.Size(100, 16);
			this.extendedLabel3.TabIndex = 2;
			this.extendedLabel3.Text = "Level:";
			// 
			// extendedLabel2
			// 
			this.extendedLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel2.Location = new System.Drawing.Point(50, 7);
			this.extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
			this.extendedLabel2.Name = "extendedLabel2";
			this.extendedLabel2.Size = new System.Drawing.Size(250, 16);
			this.extendedLabel2.TabIndex = 1;
			this.extendedLabel2.Text = "Anwendung";
			// 
			// extendedLabel1
			// 
			this.extendedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel1.Location = new System.Drawing.Point(0, 7);
			this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
			this.extendedLabel1.Name = "extendedLabel1";
			this.extendedLabel1.Size = new System.Drawing.Size(50, 16);
			this.extendedLabel1.TabIndex = 0;
			this.extendedLabel1.Text = "Aktiviert";
			this.extendedLabel1.TextAlign = Torderel.Framework.Windows.Controls.Alignment.TopCenter;
			// 
			// TableReset
			// 
			this.TableReset.ColumnCount = 2;
			this.TableReset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 172F));
			this.TableReset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.TableReset.Controls.Add(this.ButtonReset, 0, 0);
			this.TableReset.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableReset.Location = new System.Drawing.Point(0, 484);
			this.TableReset.Margin = new System.Windows.Forms.Padding(0);
			this.TableReset.Name = "TableReset";
			this.TableReset.RowCount = 1;
			this.TableReset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.TableReset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.TableReset.Size = new System.Drawing.Size(980, 40);
			this.TableReset.TabIndex = 4;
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
			// WindowSmartPartInfo
			// 
			this.WindowSmartPartInfo.AcceptButton = null;
			this.WindowSmartPartInfo.CancelButton = null;
			this.WindowSmartPartInfo.Description = "";
			this.WindowSmartPartInfo.Title = "erweiterte Protokollierung";
			// 
			// infoProvider
			// 
			this.infoProvider.Items.Add(this.WindowSmartPartInfo);
			// 
			// ExtendedTracingSmartPart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TableMain);
			this.Name = "ExtendedTracingSmartPart";
			this.Size = new System.Drawing.Size(980, 544);
			this.TableMain.ResumeLayout(false);
			this.TableContent.ResumeLayout(false);
			this.extendedTableLayoutPanel1.ResumeLayout(false);
			this.TableReset.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel TableMain;
		private Torderel.Framework.Windows.Controls.ExtendedGroupBox GroupBoxAktionen;
		private Torderel.Framework.Windows.Controls.ExtendedGroupBox GroupBoxLog;
		/// <summary>
		/// Empty after InitializeComponent; CreateDynamicGrid adds one configuration row per
		/// component at load, and AutoScroll lets a long list scroll inside the 400-pixel area.
		/// </summary>
		private System.Windows.Forms.FlowLayoutPanel FlowMain;
		private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel TableContent;
		/// <summary>
		/// Column titles sit in fixed widths of 50, 250 and 100 pixels, and the fourth column takes
		/// the remaining width.
		/// </summary>
		private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel extendedTableLayoutPanel1;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel4;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
		private Torderel.Framework.Windows.Controls.ExtendedTableLayoutPanel TableReset;
		private System.Windows.Forms.Button ButtonReset;
		private Torderel.Framework.Windows.Forms.WindowSmartPartInfo WindowSmartPartInfo;

		#endregion Designer generated code

		/// <summary>
		/// Controller class.
		/// </summary>
		[CreateNew]
		public ExtendedTracingController Controller { get; set; }

		/// <summary>
		/// SmartPartInfo Provider.
		/// </summary>
		private SmartPartInfoProvider infoProvider;

		/// <summary>
		/// Dichtionary Instanz, die für die spätere Suche nach den generieten Einträgen zuständig ist.
		/// </summary>
		private IDictionary<string, ExtendedTracingConfigurationItem> _tracingConfigurationItems;

		/// <inheritdoc />
		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			// The provider only holds WindowSmartPartInfo, so a request for that type returns the
			// title set in InitializeComponent.
			return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
		}

		/// <inheritdoc />
		public event System.EventHandler RefreshSmartPartInfo;
	}
}
