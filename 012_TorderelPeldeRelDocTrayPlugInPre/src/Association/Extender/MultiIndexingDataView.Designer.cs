using System.Windows.Forms;
using Torderel.Framework.Windows.Controls;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender
{
    partial class MultiIndexingDataView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.panelPersons = new System.Windows.Forms.Panel();
            this.tableLayoutPersons = new System.Windows.Forms.TableLayoutPanel();
            this.btnDeletePersons = new System.Windows.Forms.Button();
            this.txtPersons = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblPersons = new System.Windows.Forms.Label();
            this.btnBrowsePersons = new System.Windows.Forms.Button();
            this.panelCourseOfLectures = new System.Windows.Forms.Panel();
            this.tableLayoutCourseOfLectures = new System.Windows.Forms.TableLayoutPanel();
            this.btnDeleteCourseOfLectures = new System.Windows.Forms.Button();
            this.txtCourseOfLectures = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblCourseOfLectures = new System.Windows.Forms.Label();
            this.btnBrowseCourseOfLecture = new System.Windows.Forms.Button();
            this.flowLayoutMultiIndexingData = new System.Windows.Forms.FlowLayoutPanel();
            this.panelMultiIndexingOptions = new System.Windows.Forms.Panel();
            this.tableLayoutMultiIndexArchiveType = new System.Windows.Forms.TableLayoutPanel();
            this.optMultiIndexArchiveType = new Torderel.Framework.Windows.Controls.ExtendedOptionSet();
            this.lblMultiIndexArchiveType = new System.Windows.Forms.Label();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelPersons.SuspendLayout();
            this.tableLayoutPersons.SuspendLayout();
            this.panelCourseOfLectures.SuspendLayout();
            this.tableLayoutCourseOfLectures.SuspendLayout();
            this.flowLayoutMultiIndexingData.SuspendLayout();
            this.panelMultiIndexingOptions.SuspendLayout();
            this.tableLayoutMultiIndexArchiveType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panelPersons
            // 
            this.panelPersons.Controls.Add(this.tableLayoutPersons);
            this.panelPersons.Location = new System.Drawing.Point(0, 98);
            this.panelPersons.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelPersons.Name = "panelPersons";
            this.presentationProvider.SetPresentationKey(this.panelPersons, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelPersons, null);
            this.panelPersons.Size = new System.Drawing.Size(480, 50);
            this.panelPersons.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.panelPersons, true);
            this.presentationProvider.SetUseText(this.panelPersons, true);
            this.presentationProvider.SetUseToolTip(this.panelPersons, true);
            // 
            // tableLayoutPersons
            // 
            this.tableLayoutPersons.AutoSize = true;
            this.tableLayoutPersons.ColumnCount = 4;
            this.tableLayoutPersons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutPersons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPersons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPersons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPersons.Controls.Add(this.btnDeletePersons, 0, 1);
            this.tableLayoutPersons.Controls.Add(this.txtPersons, 0, 0);
            this.tableLayoutPersons.Controls.Add(this.btnBrowsePersons, 2, 0);
            this.tableLayoutPersons.Controls.Add(this.lblPersons, 0, 0);
            this.tableLayoutPersons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPersons.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPersons.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPersons.Name = "tableLayoutPersons";
            this.presentationProvider.SetPresentationKey(this.tableLayoutPersons, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.tableLayoutPersons, null);
            this.tableLayoutPersons.RowCount = 2;
            this.tableLayoutPersons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPersons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPersons.Size = new System.Drawing.Size(480, 50);
            this.tableLayoutPersons.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.tableLayoutPersons, true);
            this.presentationProvider.SetUseText(this.tableLayoutPersons, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutPersons, true);
            // 
            // btnDeletePersons
            // 
            this.btnDeletePersons.Image = global::Torderel.PeldeRel.DocTrayPlugIn.Presentation.Properties.Resources.Edit_Delete_Image;
            this.btnDeletePersons.Location = new System.Drawing.Point(448, 27);
            this.btnDeletePersons.Margin = new System.Windows.Forms.Padding(5, 2, 0, 0);
            this.btnDeletePersons.Name = "btnDeletePersons";
            this.markerProvider.SetNoteLinkText(this.btnDeletePersons, "");
            this.markerProvider.SetNoteText(this.btnDeletePersons, "");
            this.presentationProvider.SetPresentationKey(this.btnDeletePersons, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnDeletePersons, null);
            this.btnDeletePersons.Size = new System.Drawing.Size(22, 22);
            this.btnDeletePersons.TabIndex = 3;
            this.toolTip.SetToolTip(this.btnDeletePersons, "Zugeordnete Personen entfernen");
            this.btnDeletePersons.UseVisualStyleBackColor = true;
            this.btnDeletePersons.Click += new System.EventHandler(this.btnDeletePersons_Click);
            // 
            // txtPersons
            // 
            this.txtPersons.AutoScroll = true;
            this.txtPersons.AutoSetCaption = false;
            this.txtPersons.AutoSetTextAlign = false;
            this.txtPersons.Caption = "Weitere Personen:";
            this.txtPersons.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtPersons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPersons.Location = new System.Drawing.Point(125, 0);
            this.txtPersons.Margin = new System.Windows.Forms.Padding(0);
            this.txtPersons.MaxLength = 0;
            this.txtPersons.MinimumSize = new System.Drawing.Size(300, 35);
            this.txtPersons.Multiline = true;
            this.txtPersons.Name = "txtPersons";
            this.markerProvider.SetNoteLinkText(this.txtPersons, "");
            this.markerProvider.SetNoteText(this.txtPersons, "");
            this.presentationProvider.SetPresentationFormat(this.txtPersons, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtPersons, "MultiIndexingDataView.Persons");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtPersons, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtPersons.ReadOnly = true;
            this.tableLayoutPersons.SetRowSpan(this.txtPersons, 2);
            this.txtPersons.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPersons.SeparateCaptionLabel = this.lblPersons;
            this.txtPersons.Size = new System.Drawing.Size(318, 50);
            this.txtPersons.TabIndex = 2;
            this.txtPersons.TabStop = false;
            this.presentationProvider.SetUseImage(this.txtPersons, true);
            this.presentationProvider.SetUseText(this.txtPersons, true);
            this.presentationProvider.SetUseToolTip(this.txtPersons, true);
            // 
            // lblPersons
            // 
            this.lblPersons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPersons.AutoSize = true;
            this.lblPersons.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblPersons.Location = new System.Drawing.Point(3, 5);
            this.lblPersons.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblPersons.MinimumSize = new System.Drawing.Size(125, 13);
            this.lblPersons.Name = "lblPersons";
            this.presentationProvider.SetPresentationFormat(this.lblPersons, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblPersons, "MultiIndexingDataView.Persons");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblPersons, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.tableLayoutPersons.SetRowSpan(this.lblPersons, 2);
            this.lblPersons.Size = new System.Drawing.Size(125, 13);
            this.lblPersons.TabIndex = 0;
            this.lblPersons.Text = "Weitere Personen:";
            this.presentationProvider.SetUseImage(this.lblPersons, true);
            this.presentationProvider.SetUseToolTip(this.lblPersons, true);
            // 
            // btnBrowsePersons
            // 
            this.btnBrowsePersons.Location = new System.Drawing.Point(448, 0);
            this.btnBrowsePersons.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowsePersons.Name = "btnBrowsePersons";
            this.markerProvider.SetNoteLinkText(this.btnBrowsePersons, "");
            this.markerProvider.SetNoteText(this.btnBrowsePersons, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowsePersons, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowsePersons, null);
            this.btnBrowsePersons.Size = new System.Drawing.Size(22, 22);
            this.btnBrowsePersons.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnBrowsePersons, "Weitere Personen auswählen");
            this.presentationProvider.SetUseImage(this.btnBrowsePersons, true);
            this.btnBrowsePersons.UseVisualStyleBackColor = true;
            this.btnBrowsePersons.Click += new System.EventHandler(this.btnBrowsePerson_Click);
            // 
            // panelCourseOfLectures
            // 
            this.panelCourseOfLectures.Controls.Add(this.tableLayoutCourseOfLectures);
            this.panelCourseOfLectures.Location = new System.Drawing.Point(0, 43);
            this.panelCourseOfLectures.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelCourseOfLectures.Name = "panelCourseOfLectures";
            this.presentationProvider.SetPresentationKey(this.panelCourseOfLectures, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelCourseOfLectures, null);
            this.panelCourseOfLectures.Size = new System.Drawing.Size(480, 50);
            this.panelCourseOfLectures.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.panelCourseOfLectures, true);
            this.presentationProvider.SetUseText(this.panelCourseOfLectures, true);
            this.presentationProvider.SetUseToolTip(this.panelCourseOfLectures, true);
            // 
            // tableLayoutCourseOfLectures
            // 
            this.tableLayoutCourseOfLectures.AutoSize = true;
            this.tableLayoutCourseOfLectures.ColumnCount = 4;
            this.tableLayoutCourseOfLectures.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutCourseOfLectures.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutCourseOfLectures.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutCourseOfLectures.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutCourseOfLectures.Controls.Add(this.btnDeleteCourseOfLectures, 0, 1);
            this.tableLayoutCourseOfLectures.Controls.Add(this.txtCourseOfLectures, 0, 0);
            this.tableLayoutCourseOfLectures.Controls.Add(this.btnBrowseCourseOfLecture, 2, 0);
            this.tableLayoutCourseOfLectures.Controls.Add(this.lblCourseOfLectures, 0, 0);
            this.tableLayoutCourseOfLectures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutCourseOfLectures.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutCourseOfLectures.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutCourseOfLectures.Name = "tableLayoutCourseOfLectures";
            this.presentationProvider.SetPresentationKey(this.tableLayoutCourseOfLectures, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.tableLayoutCourseOfLectures, null);
            this.tableLayoutCourseOfLectures.RowCount = 2;
            this.tableLayoutCourseOfLectures.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutCourseOfLectures.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutCourseOfLectures.Size = new System.Drawing.Size(480, 50);
            this.tableLayoutCourseOfLectures.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.tableLayoutCourseOfLectures, true);
            this.presentationProvider.SetUseText(this.tableLayoutCourseOfLectures, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutCourseOfLectures, true);
            // 
            // btnDeleteCourseOfLectures
            // 
            this.btnDeleteCourseOfLectures.Image = global::Torderel.PeldeRel.DocTrayPlugIn.Presentation.Properties.Resources.Edit_Delete_Image;
            this.btnDeleteCourseOfLectures.Location = new System.Drawing.Point(448, 27);
            this.btnDeleteCourseOfLectures.Margin = new System.Windows.Forms.Padding(5, 2, 0, 0);
            this.btnDeleteCourseOfLectures.Name = "btnDeleteCourseOfLectures";
            this.markerProvider.SetNoteLinkText(this.btnDeleteCourseOfLectures, "");
            this.markerProvider.SetNoteText(this.btnDeleteCourseOfLectures, "");
            this.presentationProvider.SetPresentationKey(this.btnDeleteCourseOfLectures, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnDeleteCourseOfLectures, null);
            this.btnDeleteCourseOfLectures.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteCourseOfLectures.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnDeleteCourseOfLectures, "Zugeordnete Lehrgänge entfernen");
            this.btnDeleteCourseOfLectures.UseVisualStyleBackColor = true;
            this.btnDeleteCourseOfLectures.Click += new System.EventHandler(this.btnDeleteCourseOfLecture_Click);
            // 
            // txtCourseOfLectures
            // 
            this.txtCourseOfLectures.AutoSetCaption = false;
            this.txtCourseOfLectures.AutoSetTextAlign = false;
            this.txtCourseOfLectures.Caption = "Weitere Lehrgänge:";
            this.txtCourseOfLectures.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtCourseOfLectures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCourseOfLectures.Location = new System.Drawing.Point(125, 0);
            this.txtCourseOfLectures.Margin = new System.Windows.Forms.Padding(0);
            this.txtCourseOfLectures.MaxLength = 0;
            this.txtCourseOfLectures.MinimumSize = new System.Drawing.Size(300, 35);
            this.txtCourseOfLectures.Multiline = true;
            this.txtCourseOfLectures.Name = "txtCourseOfLectures";
            this.markerProvider.SetNoteLinkText(this.txtCourseOfLectures, "");
            this.markerProvider.SetNoteText(this.txtCourseOfLectures, "");
            this.presentationProvider.SetPresentationFormat(this.txtCourseOfLectures, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtCourseOfLectures, "MultiIndexingDataView.CourseOfLectures_Text");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtCourseOfLectures, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtCourseOfLectures.ReadOnly = true;
            this.tableLayoutCourseOfLectures.SetRowSpan(this.txtCourseOfLectures, 2);
            this.txtCourseOfLectures.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCourseOfLectures.SeparateCaptionLabel = this.lblCourseOfLectures;
            this.txtCourseOfLectures.Size = new System.Drawing.Size(318, 50);
            this.txtCourseOfLectures.TabIndex = 1;
            this.txtCourseOfLectures.TabStop = false;
            this.presentationProvider.SetUseImage(this.txtCourseOfLectures, true);
            this.presentationProvider.SetUseText(this.txtCourseOfLectures, true);
            this.presentationProvider.SetUseToolTip(this.txtCourseOfLectures, true);
            // 
            // lblCourseOfLectures
            // 
            this.lblCourseOfLectures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCourseOfLectures.AutoSize = true;
            this.lblCourseOfLectures.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblCourseOfLectures.Location = new System.Drawing.Point(3, 5);
            this.lblCourseOfLectures.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblCourseOfLectures.MinimumSize = new System.Drawing.Size(125, 13);
            this.lblCourseOfLectures.Name = "lblCourseOfLectures";
            this.presentationProvider.SetPresentationFormat(this.lblCourseOfLectures, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblCourseOfLectures, "MultiIndexingDataView.CourseOfLectures_Text");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblCourseOfLectures, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.tableLayoutCourseOfLectures.SetRowSpan(this.lblCourseOfLectures, 2);
            this.lblCourseOfLectures.Size = new System.Drawing.Size(125, 13);
            this.lblCourseOfLectures.TabIndex = 0;
            this.lblCourseOfLectures.Text = "Weitere Lehrgänge:";
            this.presentationProvider.SetUseImage(this.lblCourseOfLectures, true);
            this.presentationProvider.SetUseToolTip(this.lblCourseOfLectures, true);
            // 
            // btnBrowseCourseOfLecture
            // 
            this.btnBrowseCourseOfLecture.Location = new System.Drawing.Point(448, 0);
            this.btnBrowseCourseOfLecture.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowseCourseOfLecture.Name = "btnBrowseCourseOfLecture";
            this.markerProvider.SetNoteLinkText(this.btnBrowseCourseOfLecture, "");
            this.markerProvider.SetNoteText(this.btnBrowseCourseOfLecture, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseCourseOfLecture, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseCourseOfLecture, null);
            this.btnBrowseCourseOfLecture.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseCourseOfLecture.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnBrowseCourseOfLecture, "Weitere Lehrgänge auswählen");
            this.presentationProvider.SetUseImage(this.btnBrowseCourseOfLecture, true);
            this.btnBrowseCourseOfLecture.UseVisualStyleBackColor = true;
            this.btnBrowseCourseOfLecture.Click += new System.EventHandler(this.btnBrowseCourseOfLecture_Click);
            // 
            // flowLayoutMultiIndexingData
            // 
            this.flowLayoutMultiIndexingData.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutMultiIndexingData.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutMultiIndexingData.Controls.Add(this.panelMultiIndexingOptions);
            this.flowLayoutMultiIndexingData.Controls.Add(this.panelCourseOfLectures);
            this.flowLayoutMultiIndexingData.Controls.Add(this.panelPersons);
            this.flowLayoutMultiIndexingData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutMultiIndexingData.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutMultiIndexingData.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutMultiIndexingData.MaximumSize = new System.Drawing.Size(500, 0);
            this.flowLayoutMultiIndexingData.Name = "flowLayoutMultiIndexingData";
            this.flowLayoutMultiIndexingData.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.presentationProvider.SetPresentationKey(this.flowLayoutMultiIndexingData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutMultiIndexingData, null);
            this.flowLayoutMultiIndexingData.Size = new System.Drawing.Size(480, 151);
            this.flowLayoutMultiIndexingData.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.flowLayoutMultiIndexingData, true);
            this.presentationProvider.SetUseText(this.flowLayoutMultiIndexingData, true);
            this.presentationProvider.SetUseToolTip(this.flowLayoutMultiIndexingData, true);
            // 
            // panelMultiIndexingOptions
            // 
            this.panelMultiIndexingOptions.Controls.Add(this.tableLayoutMultiIndexArchiveType);
            this.panelMultiIndexingOptions.Location = new System.Drawing.Point(0, 10);
            this.panelMultiIndexingOptions.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelMultiIndexingOptions.Name = "panelMultiIndexingOptions";
            this.panelMultiIndexingOptions.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelMultiIndexingOptions, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelMultiIndexingOptions, null);
            this.panelMultiIndexingOptions.Size = new System.Drawing.Size(480, 28);
            this.panelMultiIndexingOptions.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.panelMultiIndexingOptions, true);
            this.presentationProvider.SetUseText(this.panelMultiIndexingOptions, true);
            this.presentationProvider.SetUseToolTip(this.panelMultiIndexingOptions, true);
            this.panelMultiIndexingOptions.Visible = false;
            // 
            // tableLayoutMultiIndexArchiveType
            // 
            this.tableLayoutMultiIndexArchiveType.AutoSize = true;
            this.tableLayoutMultiIndexArchiveType.ColumnCount = 3;
            this.tableLayoutMultiIndexArchiveType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 122F));
            this.tableLayoutMultiIndexArchiveType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutMultiIndexArchiveType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 145F));
            this.tableLayoutMultiIndexArchiveType.Controls.Add(this.optMultiIndexArchiveType, 1, 0);
            this.tableLayoutMultiIndexArchiveType.Controls.Add(this.lblMultiIndexArchiveType, 0, 0);
            this.tableLayoutMultiIndexArchiveType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutMultiIndexArchiveType.Location = new System.Drawing.Point(2, 0);
            this.tableLayoutMultiIndexArchiveType.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutMultiIndexArchiveType.Name = "tableLayoutMultiIndexArchiveType";
            this.presentationProvider.SetPresentationKey(this.tableLayoutMultiIndexArchiveType, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.tableLayoutMultiIndexArchiveType, null);
            this.tableLayoutMultiIndexArchiveType.RowCount = 1;
            this.tableLayoutMultiIndexArchiveType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutMultiIndexArchiveType.Size = new System.Drawing.Size(468, 28);
            this.tableLayoutMultiIndexArchiveType.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.tableLayoutMultiIndexArchiveType, true);
            this.presentationProvider.SetUseText(this.tableLayoutMultiIndexArchiveType, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutMultiIndexArchiveType, true);
            // 
            // optMultiIndexArchiveType
            // 
            this.optMultiIndexArchiveType.AutoSetCaption = false;
            this.optMultiIndexArchiveType.AutoSetTextAlign = false;
            this.optMultiIndexArchiveType.Caption = "Zusätzlich als: ";
            this.optMultiIndexArchiveType.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.optMultiIndexArchiveType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optMultiIndexArchiveType.Location = new System.Drawing.Point(122, 0);
            this.optMultiIndexArchiveType.Margin = new System.Windows.Forms.Padding(0);
            this.optMultiIndexArchiveType.Name = "optMultiIndexArchiveType";
            this.presentationProvider.SetPresentationKey(this.optMultiIndexArchiveType, "MultiIndexingDataView.MultiIndexArchiveType");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.optMultiIndexArchiveType, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.optMultiIndexArchiveType.SeparateCaptionLabel = this.lblMultiIndexArchiveType;
            this.optMultiIndexArchiveType.Size = new System.Drawing.Size(201, 28);
            this.optMultiIndexArchiveType.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.optMultiIndexArchiveType, true);
            this.presentationProvider.SetUseText(this.optMultiIndexArchiveType, true);
            this.presentationProvider.SetUseToolTip(this.optMultiIndexArchiveType, true);
            this.optMultiIndexArchiveType.WordWrap = true;
            // 
            // lblMultiIndexArchiveType
            // 
            this.lblMultiIndexArchiveType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMultiIndexArchiveType.AutoSize = true;
            this.lblMultiIndexArchiveType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblMultiIndexArchiveType.Location = new System.Drawing.Point(3, 5);
            this.lblMultiIndexArchiveType.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblMultiIndexArchiveType.MinimumSize = new System.Drawing.Size(125, 13);
            this.lblMultiIndexArchiveType.Name = "lblMultiIndexArchiveType";
            this.presentationProvider.SetPresentationFormat(this.lblMultiIndexArchiveType, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblMultiIndexArchiveType, "MultiIndexingDataView.MultiIndexArchiveType");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblMultiIndexArchiveType, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblMultiIndexArchiveType.Size = new System.Drawing.Size(125, 13);
            this.lblMultiIndexArchiveType.TabIndex = 0;
            this.lblMultiIndexArchiveType.Text = "Zusätzlich als: ";
            this.presentationProvider.SetUseImage(this.lblMultiIndexArchiveType, true);
            this.presentationProvider.SetUseToolTip(this.lblMultiIndexArchiveType, true);
            // 
            // MultiIndexingDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutMultiIndexingData);
            this.MinimumSize = new System.Drawing.Size(480, 0);
            this.Name = "MultiIndexingDataView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(480, 151);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelPersons.ResumeLayout(false);
            this.panelPersons.PerformLayout();
            this.tableLayoutPersons.ResumeLayout(false);
            this.tableLayoutPersons.PerformLayout();
            this.panelCourseOfLectures.ResumeLayout(false);
            this.panelCourseOfLectures.PerformLayout();
            this.tableLayoutCourseOfLectures.ResumeLayout(false);
            this.tableLayoutCourseOfLectures.PerformLayout();
            this.flowLayoutMultiIndexingData.ResumeLayout(false);
            this.panelMultiIndexingOptions.ResumeLayout(false);
            this.panelMultiIndexingOptions.PerformLayout();
            this.tableLayoutMultiIndexArchiveType.ResumeLayout(false);
            this.tableLayoutMultiIndexArchiveType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource;
        private Panel panelPersons;
        private Panel panelCourseOfLectures;
        private FlowLayoutPanel flowLayoutMultiIndexingData;
        private Panel panelMultiIndexingOptions;
        private TableLayoutPanel tableLayoutPersons;
        private Button btnBrowsePersons;
        private Label lblPersons;
        private TableLayoutPanel tableLayoutCourseOfLectures;
        private ExtendedTextBox txtCourseOfLectures;
        private Button btnBrowseCourseOfLecture;
        private Label lblCourseOfLectures;
        private TableLayoutPanel tableLayoutMultiIndexArchiveType;
        private Label lblMultiIndexArchiveType;
        private ExtendedOptionSet optMultiIndexArchiveType;
        private ExtendedTextBox txtPersons;
        private Button btnDeleteCourseOfLectures;
        private Button btnDeletePersons;
        private ToolTip toolTip;
    }
}
