namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{

    [global::Torderel.Framework.PresentationModel.SmartParts.SmartPart("PeldeRel.Dokumentekorb.Presentation.ArchiveDataView")]
    public partial class ArchiveDataView : IndexMaskBaseView
    {

        /// <summary>
        /// Creates all contained controls during design-time with the required properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbTaxClient = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblTaxClient = new System.Windows.Forms.Label();
            this.btnBrowseTaxClient = new System.Windows.Forms.Button();
            this.panelClient = new System.Windows.Forms.TableLayoutPanel();
            this.btnChangeTaxClient = new System.Windows.Forms.Button();
            this.flowLayoutArchiveData = new System.Windows.Forms.FlowLayoutPanel();
            this.panelArchiveOptions = new System.Windows.Forms.Panel();
            this.optArchiveDataType = new Torderel.Framework.Windows.Controls.ExtendedOptionSet();
            this.panelLawFile = new System.Windows.Forms.Panel();
            this.lblLawfile = new System.Windows.Forms.Label();
            this.cmbLawfile = new global::Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.btnBrowseLawfile = new System.Windows.Forms.Button();
            this.panelAssignment = new System.Windows.Forms.Panel();
            this.lblAssignment = new System.Windows.Forms.Label();
            this.cmbAssignment = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelYearOfAssessment = new System.Windows.Forms.Panel();
            this.txtYearOfAssessment = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelMonthOfAssessment = new System.Windows.Forms.Panel();
            this.cmbMonthOfAssessment = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblMonthOfAssessment = new System.Windows.Forms.Label();
            this.panelTopicRules = new System.Windows.Forms.Panel();
            this.txtTopicExtension = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblTopicDescription = new System.Windows.Forms.Label();
            this.cmbTopicDescription = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelYearOfAssessmentList = new System.Windows.Forms.Panel();
            this.txtYearOfAssessmentList = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelArea = new System.Windows.Forms.Panel();
            this.cmbArea = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblAreaFolderRegister = new System.Windows.Forms.Label();
            this.panelFolder = new System.Windows.Forms.Panel();
            this.cmbFolder = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelRegister = new System.Windows.Forms.Panel();
            this.cmbRegister = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelDocumentDate = new System.Windows.Forms.Panel();
            this.dtDocumentDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelReminderDate = new System.Windows.Forms.Panel();
            this.dtReminderDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelTopic = new System.Windows.Forms.Panel();
            this.txtTopic = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.cmbTopic = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblTopic = new System.Windows.Forms.Label();
            this.panelDocumentState = new System.Windows.Forms.Panel();
            this.cmbDocumentState = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblDocumentState = new System.Windows.Forms.Label();
            this.panelRecordState = new System.Windows.Forms.Panel();
            this.cmbRecordState = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblRecordState = new System.Windows.Forms.Label();
            this.panelResponsible = new System.Windows.Forms.Panel();
            this.btnBrowseEmployee = new System.Windows.Forms.Button();
            this.cmbResponsible = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblResponsible = new System.Windows.Forms.Label();
            this.panelNoticeEmployees = new System.Windows.Forms.Panel();
            this.txtNoticeEmployee = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.btnBrowseNoticeEmployee = new System.Windows.Forms.Button();
            this.panelZugferd = new System.Windows.Forms.Panel();
            this.extendedGroupBoxZugferd = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.txtInvoiceDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.txtInvoiceNumber = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.txtInvoiceAmount = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelNote = new System.Windows.Forms.Panel();
            this.txtNote = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.chkShowNote = new System.Windows.Forms.CheckBox();
            this.panelReferenceFile = new System.Windows.Forms.Panel();
            this.chkReferenceFile = new System.Windows.Forms.CheckBox();
            this.panelCreateTask = new System.Windows.Forms.Panel();
            this.chkCreateTaskLinks = new System.Windows.Forms.CheckBox();
            this.panelAccessControlList = new System.Windows.Forms.Panel();
            this.cmbAccessControlList = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblAccessControlList = new System.Windows.Forms.Label();
            this.panelWorker = new System.Windows.Forms.Panel();
            this.lblWorker = new System.Windows.Forms.Label();
            this.cmbWorker = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelInboundOutboundOptions = new System.Windows.Forms.Panel();
            this.optMailType = new Torderel.Framework.Windows.Controls.ExtendedOptionSet();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTipTayClient = new System.Windows.Forms.ToolTip(this.components);
            this.bindingSourceComboTopicDescription = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboTopic = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboRecordState = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboDocumentState = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboArea = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboFolder = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboRegister = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboTaxClients = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboLawfiles = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboMonthOfAssessment = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboEmployees = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboAccessControlList = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboWorkers = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboAssignment = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelClient.SuspendLayout();
            this.flowLayoutArchiveData.SuspendLayout();
            this.panelArchiveOptions.SuspendLayout();
            this.panelLawFile.SuspendLayout();
            this.panelAssignment.SuspendLayout();
            this.panelYearOfAssessment.SuspendLayout();
            this.panelMonthOfAssessment.SuspendLayout();
            this.panelTopicRules.SuspendLayout();
            this.panelYearOfAssessmentList.SuspendLayout();
            this.panelArea.SuspendLayout();
            this.panelFolder.SuspendLayout();
            this.panelRegister.SuspendLayout();
            this.panelDocumentDate.SuspendLayout();
            this.panelReminderDate.SuspendLayout();
            this.panelTopic.SuspendLayout();
            this.panelDocumentState.SuspendLayout();
            this.panelRecordState.SuspendLayout();
            this.panelResponsible.SuspendLayout();
            this.panelNoticeEmployees.SuspendLayout();
            this.panelZugferd.SuspendLayout();
            this.extendedGroupBoxZugferd.SuspendLayout();
            this.panelNote.SuspendLayout();
            this.txtNote.SuspendLayout();
            this.panelReferenceFile.SuspendLayout();
            this.panelCreateTask.SuspendLayout();
            this.panelAccessControlList.SuspendLayout();
            this.panelWorker.SuspendLayout();
            this.panelInboundOutboundOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopicDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboRecordState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboDocumentState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboRegister)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTaxClients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboLawfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboMonthOfAssessment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboEmployees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboAccessControlList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboWorkers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboAssignment)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbTaxClient
            // 
            this.cmbTaxClient.AccessibleName = "ExtendedGridComboBox";
            this.cmbTaxClient.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbTaxClient.AutoComplete = false;
            this.cmbTaxClient.ColumnHeadersVisible = true;
            this.cmbTaxClient.DisplayMember = null;
            this.cmbTaxClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbTaxClient.Location = new System.Drawing.Point(125, 1);
            this.cmbTaxClient.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.cmbTaxClient.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbTaxClient.Name = "cmbTaxClient";
            this.markerProvider.SetNoteLinkText(this.cmbTaxClient, "");
            this.markerProvider.SetNoteText(this.cmbTaxClient, "");
            this.cmbTaxClient.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbTaxClient, "IndexMask.Client");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbTaxClient, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbTaxClient.SelectedItem = null;
            this.cmbTaxClient.SelectedRow = null;
            this.cmbTaxClient.SelectedValue = null;
            this.cmbTaxClient.Size = new System.Drawing.Size(291, 21);
            this.cmbTaxClient.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbTaxClient, true);
            this.presentationProvider.SetUseText(this.cmbTaxClient, true);
            this.presentationProvider.SetUseToolTip(this.cmbTaxClient, true);
            this.cmbTaxClient.ValueMember = null;
            this.cmbTaxClient.SelectedItemChanged += new System.EventHandler(this.PeaRelevantControlsContentChanged);
            this.cmbTaxClient.Enter += new System.EventHandler(this.PeaRelevantControlsEnter);
            this.cmbTaxClient.Leave += new System.EventHandler(this.PeaRelevantControlsLeave);
            // 
            // lblTaxClient
            // 
            this.lblTaxClient.AutoSize = true;
            this.lblTaxClient.Location = new System.Drawing.Point(3, 2);
            this.lblTaxClient.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.lblTaxClient.Name = "lblTaxClient";
            this.presentationProvider.SetPresentationFormat(this.lblTaxClient, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblTaxClient, "IndexMask.Client");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblTaxClient, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblTaxClient.Size = new System.Drawing.Size(52, 13);
            this.lblTaxClient.TabIndex = 1;
            this.lblTaxClient.Text = "Mandant:";
            this.presentationProvider.SetUseImage(this.lblTaxClient, true);
            this.presentationProvider.SetUseText(this.lblTaxClient, true);
            this.presentationProvider.SetUseToolTip(this.lblTaxClient, true);
            // 
            // btnBrowseTaxClient
            // 
            this.btnBrowseTaxClient.Location = new System.Drawing.Point(421, 1);
            this.btnBrowseTaxClient.Margin = new System.Windows.Forms.Padding(5, 1, 0, 0);
            this.btnBrowseTaxClient.Name = "btnBrowseTaxClient";
            this.markerProvider.SetNoteLinkText(this.btnBrowseTaxClient, "");
            this.markerProvider.SetNoteText(this.btnBrowseTaxClient, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseTaxClient, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseTaxClient, null);
            this.btnBrowseTaxClient.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseTaxClient.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.btnBrowseTaxClient, true);
            this.btnBrowseTaxClient.UseVisualStyleBackColor = true;
            this.btnBrowseTaxClient.Click += new System.EventHandler(this.BtnBrowseTaxClientClick);
            // 
            // panelClient
            // 
            this.panelClient.ColumnCount = 5;
            this.panelClient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.panelClient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelClient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelClient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelClient.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.panelClient.Controls.Add(this.lblTaxClient, 0, 0);
            this.panelClient.Controls.Add(this.cmbTaxClient, 1, 0);
            this.panelClient.Controls.Add(this.btnBrowseTaxClient, 2, 0);
            this.panelClient.Controls.Add(this.btnChangeTaxClient, 3, 0);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelClient, true);
            this.panelClient.Location = new System.Drawing.Point(0, 28);
            this.panelClient.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelClient.Name = "panelClient";
            this.presentationProvider.SetPresentationKey(this.panelClient, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelClient, null);
            this.panelClient.RowCount = 1;
            this.panelClient.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelClient.Size = new System.Drawing.Size(480, 23);
            this.panelClient.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.panelClient, true);
            this.presentationProvider.SetUseText(this.panelClient, true);
            this.presentationProvider.SetUseToolTip(this.panelClient, true);
            // 
            // btnChangeTaxClient
            // 
            this.btnChangeTaxClient.Location = new System.Drawing.Point(448, 1);
            this.btnChangeTaxClient.Margin = new System.Windows.Forms.Padding(5, 1, 0, 0);
            this.btnChangeTaxClient.Name = "btnChangeTaxClient";
            this.markerProvider.SetNoteLinkText(this.btnChangeTaxClient, "");
            this.markerProvider.SetNoteText(this.btnChangeTaxClient, "");
            this.presentationProvider.SetPresentationKey(this.btnChangeTaxClient, "IndexMask.ChangeTaxClient");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnChangeTaxClient, null);
            this.btnChangeTaxClient.Size = new System.Drawing.Size(22, 20);
            this.btnChangeTaxClient.TabIndex = 3;
            this.presentationProvider.SetUseImage(this.btnChangeTaxClient, true);
            this.btnChangeTaxClient.UseVisualStyleBackColor = true;
            this.btnChangeTaxClient.Click += new System.EventHandler(this.BtnChangeTaxClientClick);
            // 
            // flowLayoutArchiveData
            // 
            this.flowLayoutArchiveData.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutArchiveData.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutArchiveData.Controls.Add(this.panelArchiveOptions);
            this.flowLayoutArchiveData.Controls.Add(this.panelClient);
            this.flowLayoutArchiveData.Controls.Add(this.panelLawFile);
            this.flowLayoutArchiveData.Controls.Add(this.panelAssignment);
            this.flowLayoutArchiveData.Controls.Add(this.panelYearOfAssessment);
            this.flowLayoutArchiveData.Controls.Add(this.panelMonthOfAssessment);
            this.flowLayoutArchiveData.Controls.Add(this.panelTopicRules);
            this.flowLayoutArchiveData.Controls.Add(this.panelYearOfAssessmentList);
            this.flowLayoutArchiveData.Controls.Add(this.panelArea);
            this.flowLayoutArchiveData.Controls.Add(this.panelFolder);
            this.flowLayoutArchiveData.Controls.Add(this.panelRegister);
            this.flowLayoutArchiveData.Controls.Add(this.panelDocumentDate);
            this.flowLayoutArchiveData.Controls.Add(this.panelReminderDate);
            this.flowLayoutArchiveData.Controls.Add(this.panelTopic);
            this.flowLayoutArchiveData.Controls.Add(this.panelDocumentState);
            this.flowLayoutArchiveData.Controls.Add(this.panelRecordState);
            this.flowLayoutArchiveData.Controls.Add(this.panelResponsible);
            this.flowLayoutArchiveData.Controls.Add(this.panelNoticeEmployees);
            this.flowLayoutArchiveData.Controls.Add(this.panelZugferd);
            this.flowLayoutArchiveData.Controls.Add(this.panelNote);
            this.flowLayoutArchiveData.Controls.Add(this.panelReferenceFile);
            this.flowLayoutArchiveData.Controls.Add(this.panelCreateTask);
            this.flowLayoutArchiveData.Controls.Add(this.panelAccessControlList);
            this.flowLayoutArchiveData.Controls.Add(this.panelWorker);
            this.flowLayoutArchiveData.Controls.Add(this.panelInboundOutboundOptions);
            this.flowLayoutArchiveData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutArchiveData.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutArchiveData.MaximumSize = new System.Drawing.Size(500, 0);
            this.flowLayoutArchiveData.Name = "flowLayoutArchiveData";
            this.presentationProvider.SetPresentationKey(this.flowLayoutArchiveData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutArchiveData, null);
            this.flowLayoutArchiveData.Size = new System.Drawing.Size(500, 630);
            this.flowLayoutArchiveData.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.flowLayoutArchiveData, true);
            this.presentationProvider.SetUseText(this.flowLayoutArchiveData, true);
            this.presentationProvider.SetUseToolTip(this.flowLayoutArchiveData, true);
            // 
            // panelArchiveOptions
            // 
            this.panelArchiveOptions.Controls.Add(this.optArchiveDataType);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelArchiveOptions, true);
            this.panelArchiveOptions.Location = new System.Drawing.Point(3, 0);
            this.panelArchiveOptions.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
            this.panelArchiveOptions.Name = "panelArchiveOptions";
            this.presentationProvider.SetPresentationKey(this.panelArchiveOptions, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelArchiveOptions, null);
            this.panelArchiveOptions.Size = new System.Drawing.Size(480, 25);
            this.panelArchiveOptions.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.panelArchiveOptions, true);
            this.presentationProvider.SetUseText(this.panelArchiveOptions, true);
            this.presentationProvider.SetUseToolTip(this.panelArchiveOptions, true);
            // 
            // optArchiveDataType
            // 
            this.optArchiveDataType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optArchiveDataType.Location = new System.Drawing.Point(0, 0);
            this.optArchiveDataType.Name = "optArchiveDataType";
            this.optArchiveDataType.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.presentationProvider.SetPresentationKey(this.optArchiveDataType, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.optArchiveDataType, null);
            this.optArchiveDataType.Size = new System.Drawing.Size(480, 25);
            this.optArchiveDataType.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.optArchiveDataType, true);
            this.presentationProvider.SetUseText(this.optArchiveDataType, true);
            this.presentationProvider.SetUseToolTip(this.optArchiveDataType, true);
            this.optArchiveDataType.SelectedItemChanged += new System.EventHandler(this.OptArchiveDataTypeSelectedItemChanged);
            // 
            // panelLawFile
            // 
            this.panelLawFile.Controls.Add(this.lblLawfile);
            this.panelLawFile.Controls.Add(this.cmbLawfile);
            this.panelLawFile.Controls.Add(this.btnBrowseLawfile);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelLawFile, true);
            this.panelLawFile.Location = new System.Drawing.Point(0, 56);
            this.panelLawFile.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelLawFile.Name = "panelLawFile";
            this.presentationProvider.SetPresentationKey(this.panelLawFile, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelLawFile, null);
            this.panelLawFile.Size = new System.Drawing.Size(480, 23);
            this.panelLawFile.TabIndex = 3;
            this.presentationProvider.SetUseImage(this.panelLawFile, true);
            this.presentationProvider.SetUseText(this.panelLawFile, true);
            this.presentationProvider.SetUseToolTip(this.panelLawFile, true);
            // 
            // lblLawfile
            // 
            this.lblLawfile.AutoSize = true;
            this.lblLawfile.Location = new System.Drawing.Point(2, 5);
            this.lblLawfile.Name = "lblLawfile";
            this.presentationProvider.SetPresentationFormat(this.lblLawfile, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblLawfile, "IndexMask.Lawfile");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblLawfile, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblLawfile.Size = new System.Drawing.Size(32, 13);
            this.lblLawfile.TabIndex = 1;
            this.lblLawfile.Text = "Akte:";
            this.presentationProvider.SetUseImage(this.lblLawfile, true);
            this.presentationProvider.SetUseText(this.lblLawfile, true);
            this.presentationProvider.SetUseToolTip(this.lblLawfile, true);
            // 
            // cmbLawfile
            // 
            this.cmbLawfile.AccessibleName = "ExtendedGridComboBox";
            this.cmbLawfile.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbLawfile.AutoComplete = false;
            this.cmbLawfile.DisplayMember = null;
            this.cmbLawfile.Location = new System.Drawing.Point(125, 1);
            this.cmbLawfile.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbLawfile.Name = "cmbLawfile";
            this.markerProvider.SetNoteLinkText(this.cmbLawfile, "");
            this.markerProvider.SetNoteText(this.cmbLawfile, "");
            this.cmbLawfile.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbLawfile, "IndexMask.Lawfile");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbLawfile, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbLawfile.SelectedItem = null;
            this.cmbLawfile.SelectedRow = null;
            this.cmbLawfile.SelectedValue = null;
            this.cmbLawfile.Size = new System.Drawing.Size(317, 21);
            this.cmbLawfile.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbLawfile, true);
            this.presentationProvider.SetUseText(this.cmbLawfile, true);
            this.presentationProvider.SetUseToolTip(this.cmbLawfile, true);
            this.cmbLawfile.ValueMember = null;
            this.cmbLawfile.Enter += new System.EventHandler(this.PeaRelevantControlsEnter);
            this.cmbLawfile.Leave += new System.EventHandler(this.PeaRelevantControlsLeave);
            // 
            // btnBrowseLawfile
            // 
            this.btnBrowseLawfile.Location = new System.Drawing.Point(448, 1);
            this.btnBrowseLawfile.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.btnBrowseLawfile.Name = "btnBrowseLawfile";
            this.markerProvider.SetNoteLinkText(this.btnBrowseLawfile, "");
            this.markerProvider.SetNoteText(this.btnBrowseLawfile, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseLawfile, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseLawfile, null);
            this.btnBrowseLawfile.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseLawfile.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.btnBrowseLawfile, true);
            this.btnBrowseLawfile.UseVisualStyleBackColor = true;
            this.btnBrowseLawfile.Click += new System.EventHandler(this.BtnBrowseLawfileClick);
            // 
            // panelAssignment
            // 
            this.panelAssignment.Controls.Add(this.lblAssignment);
            this.panelAssignment.Controls.Add(this.cmbAssignment);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelAssignment, true);
            this.panelAssignment.Location = new System.Drawing.Point(0, 84);
            this.panelAssignment.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelAssignment.Name = "panelAssignment";
            this.presentationProvider.SetPresentationKey(this.panelAssignment, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelAssignment, null);
            this.panelAssignment.Size = new System.Drawing.Size(480, 23);
            this.panelAssignment.TabIndex = 4;
            this.presentationProvider.SetUseImage(this.panelAssignment, true);
            this.presentationProvider.SetUseText(this.panelAssignment, true);
            this.presentationProvider.SetUseToolTip(this.panelAssignment, true);
            // 
            // lblAssignment
            // 
            this.lblAssignment.AutoSize = true;
            this.lblAssignment.Location = new System.Drawing.Point(2, 5);
            this.lblAssignment.Name = "lblAssignment";
            this.presentationProvider.SetPresentationFormat(this.lblAssignment, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblAssignment, "IndexMask.SelectedAssignment");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblAssignment, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblAssignment.Size = new System.Drawing.Size(44, 13);
            this.lblAssignment.TabIndex = 5;
            this.lblAssignment.Text = "Auftrag:";
            this.presentationProvider.SetUseImage(this.lblAssignment, true);
            this.presentationProvider.SetUseText(this.lblAssignment, true);
            this.presentationProvider.SetUseToolTip(this.lblAssignment, true);
            // 
            // cmbAssignment
            // 
            this.cmbAssignment.AccessibleName = "ExtendedGridComboBox";
            this.cmbAssignment.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbAssignment.AutoComplete = false;
            this.cmbAssignment.DisplayMember = null;
            this.cmbAssignment.Location = new System.Drawing.Point(125, 1);
            this.cmbAssignment.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbAssignment.Name = "cmbAssignment";
            this.markerProvider.SetNoteLinkText(this.cmbAssignment, "");
            this.markerProvider.SetNoteText(this.cmbAssignment, "");
            this.cmbAssignment.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbAssignment, "IndexMask.SelectedAssignment");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbAssignment, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbAssignment.SelectedItem = null;
            this.cmbAssignment.SelectedRow = null;
            this.cmbAssignment.SelectedValue = null;
            this.cmbAssignment.Size = new System.Drawing.Size(343, 21);
            this.cmbAssignment.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbAssignment, true);
            this.cmbAssignment.ValueMember = null;
            // 
            // panelYearOfAssessment
            // 
            this.panelYearOfAssessment.Controls.Add(this.txtYearOfAssessment);
            this.panelYearOfAssessment.Location = new System.Drawing.Point(0, 112);
            this.panelYearOfAssessment.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelYearOfAssessment.Name = "panelYearOfAssessment";
            this.panelYearOfAssessment.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelYearOfAssessment, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelYearOfAssessment, null);
            this.panelYearOfAssessment.Size = new System.Drawing.Size(240, 23);
            this.panelYearOfAssessment.TabIndex = 6;
            this.presentationProvider.SetUseImage(this.panelYearOfAssessment, true);
            this.presentationProvider.SetUseText(this.panelYearOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.panelYearOfAssessment, true);
            // 
            // txtYearOfAssessment
            // 
            this.txtYearOfAssessment.AutoSetCaption = false;
            this.txtYearOfAssessment.Caption = "Veranlagungsjahr:";
            this.txtYearOfAssessment.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtYearOfAssessment.CaptionWidth = 107;
            this.txtYearOfAssessment.TorderelFormatType = Torderel.Framework.Windows.Controls.FormatType.Integer;
            this.txtYearOfAssessment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtYearOfAssessment.FormatString = "####0";
            this.txtYearOfAssessment.InputMask = "######";
            this.txtYearOfAssessment.Location = new System.Drawing.Point(2, 0);
            this.txtYearOfAssessment.MaxLength = 4;
            this.txtYearOfAssessment.Name = "txtYearOfAssessment";
            this.markerProvider.SetNoteLinkText(this.txtYearOfAssessment, "");
            this.markerProvider.SetNoteText(this.txtYearOfAssessment, "");
            this.txtYearOfAssessment.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.EmptyString;
            this.txtYearOfAssessment.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.txtYearOfAssessment, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtYearOfAssessment, "IndexMask.YearOfAssessment");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtYearOfAssessment, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtYearOfAssessment.Size = new System.Drawing.Size(228, 22);
            this.txtYearOfAssessment.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtYearOfAssessment, true);
            this.presentationProvider.SetUseText(this.txtYearOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.txtYearOfAssessment, true);
            this.txtYearOfAssessment.TextChanged += new System.EventHandler(this.PeaRelevantControlsContentChanged);
            this.txtYearOfAssessment.Enter += new System.EventHandler(this.PeaRelevantControlsEnter);
            this.txtYearOfAssessment.Leave += new System.EventHandler(this.PeaRelevantControlsLeave);
            // 
            // panelMonthOfAssessment
            // 
            this.panelMonthOfAssessment.Controls.Add(this.cmbMonthOfAssessment);
            this.panelMonthOfAssessment.Controls.Add(this.lblMonthOfAssessment);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelMonthOfAssessment, true);
            this.panelMonthOfAssessment.Location = new System.Drawing.Point(240, 112);
            this.panelMonthOfAssessment.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelMonthOfAssessment.Name = "panelMonthOfAssessment";
            this.presentationProvider.SetPresentationKey(this.panelMonthOfAssessment, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelMonthOfAssessment, null);
            this.panelMonthOfAssessment.Size = new System.Drawing.Size(240, 23);
            this.panelMonthOfAssessment.TabIndex = 7;
            this.presentationProvider.SetUseImage(this.panelMonthOfAssessment, true);
            this.presentationProvider.SetUseText(this.panelMonthOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.panelMonthOfAssessment, true);
            // 
            // cmbMonthOfAssessment
            // 
            this.cmbMonthOfAssessment.AccessibleName = "ExtendedGridComboBox";
            this.cmbMonthOfAssessment.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbMonthOfAssessment.AutoComplete = false;
            this.cmbMonthOfAssessment.DisplayMember = null;
            this.cmbMonthOfAssessment.Location = new System.Drawing.Point(125, 1);
            this.cmbMonthOfAssessment.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbMonthOfAssessment.Name = "cmbMonthOfAssessment";
            this.markerProvider.SetNoteLinkText(this.cmbMonthOfAssessment, "");
            this.markerProvider.SetNoteText(this.cmbMonthOfAssessment, "");
            this.cmbMonthOfAssessment.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbMonthOfAssessment, "IndexMask.MonthOfAssessment");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbMonthOfAssessment, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbMonthOfAssessment.SelectedItem = null;
            this.cmbMonthOfAssessment.SelectedRow = null;
            this.cmbMonthOfAssessment.SelectedValue = null;
            this.cmbMonthOfAssessment.Size = new System.Drawing.Size(103, 21);
            this.cmbMonthOfAssessment.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbMonthOfAssessment, true);
            this.presentationProvider.SetUseText(this.cmbMonthOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.cmbMonthOfAssessment, true);
            this.cmbMonthOfAssessment.ValueMember = null;
            // 
            // lblMonthOfAssessment
            // 
            this.lblMonthOfAssessment.AutoSize = true;
            this.lblMonthOfAssessment.Location = new System.Drawing.Point(0, 5);
            this.lblMonthOfAssessment.Name = "lblMonthOfAssessment";
            this.lblMonthOfAssessment.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.lblMonthOfAssessment, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblMonthOfAssessment, "IndexMask.MonthOfAssessment");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblMonthOfAssessment, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblMonthOfAssessment.Size = new System.Drawing.Size(106, 13);
            this.lblMonthOfAssessment.TabIndex = 4;
            this.lblMonthOfAssessment.Text = "Veranlagungsmonat:";
            this.presentationProvider.SetUseImage(this.lblMonthOfAssessment, true);
            this.presentationProvider.SetUseText(this.lblMonthOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.lblMonthOfAssessment, true);
            // 
            // panelTopicRules
            // 
            this.panelTopicRules.Controls.Add(this.txtTopicExtension);
            this.panelTopicRules.Controls.Add(this.lblTopicDescription);
            this.panelTopicRules.Controls.Add(this.cmbTopicDescription);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelTopicRules, true);
            this.panelTopicRules.Location = new System.Drawing.Point(0, 140);
            this.panelTopicRules.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelTopicRules.Name = "panelTopicRules";
            this.presentationProvider.SetPresentationKey(this.panelTopicRules, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelTopicRules, null);
            this.panelTopicRules.Size = new System.Drawing.Size(480, 23);
            this.panelTopicRules.TabIndex = 15;
            this.presentationProvider.SetUseImage(this.panelTopicRules, true);
            this.presentationProvider.SetUseText(this.panelTopicRules, true);
            this.presentationProvider.SetUseToolTip(this.panelTopicRules, true);
            // 
            // txtTopicExtension
            // 
            this.txtTopicExtension.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.txtTopicExtension.Location = new System.Drawing.Point(265, 0);
            this.txtTopicExtension.Name = "txtTopicExtension";
            this.markerProvider.SetNoteLinkText(this.txtTopicExtension, "");
            this.markerProvider.SetNoteText(this.txtTopicExtension, "");
            this.presentationProvider.SetPresentationKey(this.txtTopicExtension, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtTopicExtension, null);
            this.txtTopicExtension.Size = new System.Drawing.Size(205, 22);
            this.txtTopicExtension.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.txtTopicExtension, true);
            this.presentationProvider.SetUseText(this.txtTopicExtension, true);
            this.presentationProvider.SetUseToolTip(this.txtTopicExtension, true);
            // 
            // lblTopicDescription
            // 
            this.lblTopicDescription.AutoSize = true;
            this.lblTopicDescription.Location = new System.Drawing.Point(2, 5);
            this.lblTopicDescription.Name = "lblTopicDescription";
            this.presentationProvider.SetPresentationFormat(this.lblTopicDescription, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblTopicDescription, "IndexMask.TopicRules");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblTopicDescription, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblTopicDescription.Size = new System.Drawing.Size(75, 13);
            this.lblTopicDescription.TabIndex = 6;
            this.lblTopicDescription.Text = "Beschreibung:";
            this.presentationProvider.SetUseImage(this.lblTopicDescription, true);
            this.presentationProvider.SetUseText(this.lblTopicDescription, true);
            this.presentationProvider.SetUseToolTip(this.lblTopicDescription, true);
            // 
            // cmbTopicDescription
            // 
            this.cmbTopicDescription.AccessibleName = "ExtendedGridComboBox";
            this.cmbTopicDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbTopicDescription.AutoComplete = false;
            this.cmbTopicDescription.ColumnHeadersVisible = true;
            this.cmbTopicDescription.DisplayMember = null;
            this.cmbTopicDescription.Location = new System.Drawing.Point(125, 1);
            this.cmbTopicDescription.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbTopicDescription.Name = "cmbTopicDescription";
            this.markerProvider.SetNoteLinkText(this.cmbTopicDescription, "");
            this.markerProvider.SetNoteText(this.cmbTopicDescription, "");
            this.cmbTopicDescription.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbTopicDescription, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbTopicDescription, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbTopicDescription.SelectedItem = null;
            this.cmbTopicDescription.SelectedRow = null;
            this.cmbTopicDescription.SelectedValue = null;
            this.cmbTopicDescription.Size = new System.Drawing.Size(125, 21);
            this.cmbTopicDescription.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbTopicDescription, true);
            this.presentationProvider.SetUseText(this.cmbTopicDescription, true);
            this.presentationProvider.SetUseToolTip(this.cmbTopicDescription, true);
            this.cmbTopicDescription.ValueMember = null;
            this.cmbTopicDescription.SelectedItemChanged += new System.EventHandler(this.PeaRelevantControlsContentChanged);
            this.cmbTopicDescription.Enter += new System.EventHandler(this.PeaRelevantControlsEnter);
            this.cmbTopicDescription.Leave += new System.EventHandler(this.PeaRelevantControlsLeave);
            // 
            // panelYearOfAssessmentList
            // 
            this.panelYearOfAssessmentList.Controls.Add(this.txtYearOfAssessmentList);
            this.panelYearOfAssessmentList.Location = new System.Drawing.Point(0, 168);
            this.panelYearOfAssessmentList.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelYearOfAssessmentList.Name = "panelYearOfAssessmentList";
            this.panelYearOfAssessmentList.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelYearOfAssessmentList, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelYearOfAssessmentList, null);
            this.panelYearOfAssessmentList.Size = new System.Drawing.Size(480, 23);
            this.panelYearOfAssessmentList.TabIndex = 7;
            this.presentationProvider.SetUseImage(this.panelYearOfAssessmentList, true);
            this.presentationProvider.SetUseText(this.panelYearOfAssessmentList, true);
            this.presentationProvider.SetUseToolTip(this.panelYearOfAssessmentList, true);
            // 
            // txtYearOfAssessmentList
            // 
            this.txtYearOfAssessmentList.AutoSetCaption = false;
            this.txtYearOfAssessmentList.Caption = "weitere VJ:";
            this.txtYearOfAssessmentList.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtYearOfAssessmentList.CaptionWidth = 107;
            this.txtYearOfAssessmentList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtYearOfAssessmentList.Location = new System.Drawing.Point(2, 0);
            this.txtYearOfAssessmentList.Name = "txtYearOfAssessmentList";
            this.markerProvider.SetNoteLinkText(this.txtYearOfAssessmentList, "");
            this.markerProvider.SetNoteText(this.txtYearOfAssessmentList, "");
            this.txtYearOfAssessmentList.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.EmptyString;
            this.txtYearOfAssessmentList.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.txtYearOfAssessmentList, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtYearOfAssessmentList, "IndexMask.YearOfAssessmentList");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtYearOfAssessmentList, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtYearOfAssessmentList.Size = new System.Drawing.Size(468, 22);
            this.txtYearOfAssessmentList.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtYearOfAssessmentList, true);
            this.presentationProvider.SetUseText(this.txtYearOfAssessmentList, true);
            this.presentationProvider.SetUseToolTip(this.txtYearOfAssessmentList, true);
            // 
            // panelArea
            // 
            this.panelArea.Controls.Add(this.cmbArea);
            this.panelArea.Controls.Add(this.lblAreaFolderRegister);
            this.panelArea.Location = new System.Drawing.Point(0, 196);
            this.panelArea.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelArea.Name = "panelArea";
            this.presentationProvider.SetPresentationKey(this.panelArea, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelArea, null);
            this.panelArea.Size = new System.Drawing.Size(235, 23);
            this.panelArea.TabIndex = 8;
            this.presentationProvider.SetUseImage(this.panelArea, true);
            this.presentationProvider.SetUseText(this.panelArea, true);
            this.presentationProvider.SetUseToolTip(this.panelArea, true);
            // 
            // cmbArea
            // 
            this.cmbArea.AccessibleName = "ExtendedGridComboBox";
            this.cmbArea.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbArea.AutoComplete = false;
            this.cmbArea.DisplayMember = null;
            this.cmbArea.Location = new System.Drawing.Point(125, 1);
            this.cmbArea.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbArea.Name = "cmbArea";
            this.markerProvider.SetNoteLinkText(this.cmbArea, "");
            this.markerProvider.SetNoteText(this.cmbArea, "");
            this.cmbArea.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbArea, "IndexMask.SelectedBereich");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbArea, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbArea.SelectedItem = null;
            this.cmbArea.SelectedRow = null;
            this.cmbArea.SelectedValue = null;
            this.cmbArea.Size = new System.Drawing.Size(105, 21);
            this.cmbArea.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbArea, true);
            this.presentationProvider.SetUseText(this.cmbArea, true);
            this.presentationProvider.SetUseToolTip(this.cmbArea, true);
            this.cmbArea.ValueMember = null;
            // 
            // lblAreaFolderRegister
            // 
            this.lblAreaFolderRegister.AutoSize = true;
            this.lblAreaFolderRegister.Location = new System.Drawing.Point(2, 5);
            this.lblAreaFolderRegister.Name = "lblAreaFolderRegister";
            this.presentationProvider.SetPresentationFormat(this.lblAreaFolderRegister, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblAreaFolderRegister, "IndexMask.AreaFolderRegister");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblAreaFolderRegister, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblAreaFolderRegister.Size = new System.Drawing.Size(110, 13);
            this.lblAreaFolderRegister.TabIndex = 4;
            this.lblAreaFolderRegister.Text = "Ber./Ordner/Register:";
            this.presentationProvider.SetUseImage(this.lblAreaFolderRegister, true);
            this.presentationProvider.SetUseText(this.lblAreaFolderRegister, true);
            this.presentationProvider.SetUseToolTip(this.lblAreaFolderRegister, true);
            // 
            // panelFolder
            // 
            this.panelFolder.Controls.Add(this.cmbFolder);
            this.panelFolder.Location = new System.Drawing.Point(235, 196);
            this.panelFolder.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelFolder.Name = "panelFolder";
            this.panelFolder.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.presentationProvider.SetPresentationKey(this.panelFolder, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelFolder, null);
            this.panelFolder.Size = new System.Drawing.Size(120, 23);
            this.panelFolder.TabIndex = 20;
            this.presentationProvider.SetUseImage(this.panelFolder, true);
            this.presentationProvider.SetUseText(this.panelFolder, true);
            this.presentationProvider.SetUseToolTip(this.panelFolder, true);
            // 
            // cmbFolder
            // 
            this.cmbFolder.AccessibleName = "ExtendedGridComboBox";
            this.cmbFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbFolder.AutoComplete = false;
            this.cmbFolder.DisplayMember = null;
            this.cmbFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbFolder.Location = new System.Drawing.Point(20, 0);
            this.cmbFolder.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbFolder.Name = "cmbFolder";
            this.markerProvider.SetNoteLinkText(this.cmbFolder, "");
            this.markerProvider.SetNoteText(this.cmbFolder, "");
            this.cmbFolder.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbFolder, "IndexMask.SelectedOrdner");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbFolder, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbFolder.SelectedItem = null;
            this.cmbFolder.SelectedRow = null;
            this.cmbFolder.SelectedValue = null;
            this.cmbFolder.Size = new System.Drawing.Size(100, 21);
            this.cmbFolder.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbFolder, true);
            this.presentationProvider.SetUseText(this.cmbFolder, true);
            this.presentationProvider.SetUseToolTip(this.cmbFolder, true);
            this.cmbFolder.ValueMember = null;
            // 
            // panelRegister
            // 
            this.panelRegister.Controls.Add(this.cmbRegister);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelRegister, true);
            this.panelRegister.Location = new System.Drawing.Point(355, 196);
            this.panelRegister.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelRegister.Name = "panelRegister";
            this.panelRegister.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelRegister, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelRegister, null);
            this.panelRegister.Size = new System.Drawing.Size(124, 23);
            this.panelRegister.TabIndex = 21;
            this.presentationProvider.SetUseImage(this.panelRegister, true);
            this.presentationProvider.SetUseText(this.panelRegister, true);
            this.presentationProvider.SetUseToolTip(this.panelRegister, true);
            // 
            // cmbRegister
            // 
            this.cmbRegister.AccessibleName = "ExtendedGridComboBox";
            this.cmbRegister.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbRegister.AutoComplete = false;
            this.cmbRegister.DisplayMember = null;
            this.cmbRegister.Location = new System.Drawing.Point(19, 0);
            this.cmbRegister.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbRegister.Name = "cmbRegister";
            this.markerProvider.SetNoteLinkText(this.cmbRegister, "");
            this.markerProvider.SetNoteText(this.cmbRegister, "");
            this.cmbRegister.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbRegister, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbRegister, null);
            this.cmbRegister.SelectedItem = null;
            this.cmbRegister.SelectedRow = null;
            this.cmbRegister.SelectedValue = null;
            this.cmbRegister.Size = new System.Drawing.Size(94, 21);
            this.cmbRegister.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbRegister, true);
            this.presentationProvider.SetUseText(this.cmbRegister, true);
            this.presentationProvider.SetUseToolTip(this.cmbRegister, true);
            this.cmbRegister.ValueMember = null;
            // 
            // panelDocumentDate
            // 
            this.panelDocumentDate.Controls.Add(this.dtDocumentDate);
            this.panelDocumentDate.Location = new System.Drawing.Point(0, 224);
            this.panelDocumentDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelDocumentDate.Name = "panelDocumentDate";
            this.panelDocumentDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelDocumentDate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDocumentDate, null);
            this.panelDocumentDate.Size = new System.Drawing.Size(240, 23);
            this.panelDocumentDate.TabIndex = 17;
            this.presentationProvider.SetUseImage(this.panelDocumentDate, true);
            this.presentationProvider.SetUseText(this.panelDocumentDate, true);
            this.presentationProvider.SetUseToolTip(this.panelDocumentDate, true);
            // 
            // dtDocumentDate
            // 
            this.dtDocumentDate.AutoSetCaption = false;
            this.dtDocumentDate.Caption = "Dokumentdatum:";
            this.dtDocumentDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.dtDocumentDate.CaptionPaddingX = 0;
            this.dtDocumentDate.CaptionPaddingY = 0;
            this.dtDocumentDate.CaptionWidth = 122;
            this.dtDocumentDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtDocumentDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtDocumentDate.Location = new System.Drawing.Point(2, 0);
            this.dtDocumentDate.MaxLength = 10;
            this.dtDocumentDate.Name = "dtDocumentDate";
            this.markerProvider.SetNoteLinkText(this.dtDocumentDate, "");
            this.markerProvider.SetNoteText(this.dtDocumentDate, "");
            this.dtDocumentDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.EmptyString;
            this.presentationProvider.SetPresentationFormat(this.dtDocumentDate, "{0}:");
            this.presentationProvider.SetPresentationKey(this.dtDocumentDate, "IndexMask.DocumentDate");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtDocumentDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtDocumentDate.Size = new System.Drawing.Size(228, 22);
            this.dtDocumentDate.TabIndex = 2;
            this.dtDocumentDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            this.presentationProvider.SetUseText(this.dtDocumentDate, true);
            this.dtDocumentDate.TextChanged += new System.EventHandler(this.PeaRelevantControlsContentChanged);
            this.dtDocumentDate.Enter += new System.EventHandler(this.PeaRelevantControlsEnter);
            this.dtDocumentDate.Leave += new System.EventHandler(this.PeaRelevantControlsLeave);
            // 
            // panelReminderDate
            // 
            this.panelReminderDate.Controls.Add(this.dtReminderDate);
            this.panelReminderDate.Location = new System.Drawing.Point(240, 224);
            this.panelReminderDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelReminderDate.Name = "panelReminderDate";
            this.panelReminderDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelReminderDate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelReminderDate, null);
            this.panelReminderDate.Size = new System.Drawing.Size(240, 23);
            this.panelReminderDate.TabIndex = 18;
            this.presentationProvider.SetUseImage(this.panelReminderDate, true);
            this.presentationProvider.SetUseText(this.panelReminderDate, true);
            this.presentationProvider.SetUseToolTip(this.panelReminderDate, true);
            // 
            // dtReminderDate
            // 
            this.dtReminderDate.AutoSetCaption = false;
            this.dtReminderDate.Caption = "Wiedervorlagedatum: ";
            this.dtReminderDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.dtReminderDate.CaptionPaddingX = 0;
            this.dtReminderDate.CaptionPaddingY = 0;
            this.dtReminderDate.CaptionWidth = 122;
            this.dtReminderDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtReminderDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtReminderDate.Location = new System.Drawing.Point(2, 0);
            this.dtReminderDate.MaxLength = 10;
            this.dtReminderDate.Name = "dtReminderDate";
            this.markerProvider.SetNoteLinkText(this.dtReminderDate, "");
            this.markerProvider.SetNoteText(this.dtReminderDate, "");
            this.dtReminderDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.EmptyString;
            this.presentationProvider.SetPresentationFormat(this.dtReminderDate, "{0}:");
            this.presentationProvider.SetPresentationKey(this.dtReminderDate, "IndexMask.ReminderDate");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtReminderDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtReminderDate.Size = new System.Drawing.Size(228, 22);
            this.dtReminderDate.TabIndex = 2;
            this.dtReminderDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            this.presentationProvider.SetUseText(this.dtReminderDate, true);
            // 
            // panelTopic
            // 
            this.panelTopic.Controls.Add(this.txtTopic);
            this.panelTopic.Controls.Add(this.cmbTopic);
            this.panelTopic.Controls.Add(this.lblTopic);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelTopic, true);
            this.panelTopic.Location = new System.Drawing.Point(0, 252);
            this.panelTopic.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelTopic.Name = "panelTopic";
            this.panelTopic.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelTopic, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelTopic, null);
            this.panelTopic.Size = new System.Drawing.Size(480, 23);
            this.panelTopic.TabIndex = 9;
            this.presentationProvider.SetUseImage(this.panelTopic, true);
            this.presentationProvider.SetUseText(this.panelTopic, true);
            this.presentationProvider.SetUseToolTip(this.panelTopic, true);
            // 
            // txtTopic
            // 
            this.txtTopic.AutoSetCaption = false;
            this.txtTopic.Caption = "Betreff:";
            this.txtTopic.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtTopic.CaptionWidth = 107;
            this.txtTopic.Location = new System.Drawing.Point(2, 0);
            this.txtTopic.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.txtTopic.MaxLength = 254;
            this.txtTopic.Name = "txtTopic";
            this.markerProvider.SetNoteLinkText(this.txtTopic, "");
            this.markerProvider.SetNoteText(this.txtTopic, "");
            this.txtTopic.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.txtTopic, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtTopic, "IndexMask.Topic");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtTopic, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtTopic.Size = new System.Drawing.Size(468, 22);
            this.txtTopic.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtTopic, true);
            this.presentationProvider.SetUseText(this.txtTopic, true);
            this.presentationProvider.SetUseToolTip(this.txtTopic, true);
            // 
            // cmbTopic
            // 
            this.cmbTopic.AccessibleName = "ExtendedGridComboBox";
            this.cmbTopic.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbTopic.AutoComplete = false;
            this.cmbTopic.DisplayMember = null;
            this.cmbTopic.Location = new System.Drawing.Point(125, 0);
            this.cmbTopic.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbTopic.Name = "cmbTopic";
            this.markerProvider.SetNoteLinkText(this.cmbTopic, "");
            this.markerProvider.SetNoteText(this.cmbTopic, "");
            this.cmbTopic.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbTopic, "IndexMask.Topic");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbTopic, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbTopic.SelectedItem = null;
            this.cmbTopic.SelectedRow = null;
            this.cmbTopic.SelectedValue = null;
            this.cmbTopic.Size = new System.Drawing.Size(343, 21);
            this.cmbTopic.TabIndex = 2;
            this.presentationProvider.SetUseText(this.cmbTopic, true);
            this.cmbTopic.ValueMember = null;
            // 
            // lblTopic
            // 
            this.lblTopic.AutoSize = true;
            this.lblTopic.Location = new System.Drawing.Point(2, 5);
            this.lblTopic.Name = "lblTopic";
            this.presentationProvider.SetPresentationFormat(this.lblTopic, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblTopic, "IndexMask.Topic");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblTopic, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblTopic.Size = new System.Drawing.Size(41, 13);
            this.lblTopic.TabIndex = 6;
            this.lblTopic.Text = "Betreff:";
            this.presentationProvider.SetUseImage(this.lblTopic, true);
            this.presentationProvider.SetUseText(this.lblTopic, true);
            this.presentationProvider.SetUseToolTip(this.lblTopic, true);
            // 
            // panelDocumentState
            // 
            this.panelDocumentState.Controls.Add(this.cmbDocumentState);
            this.panelDocumentState.Controls.Add(this.lblDocumentState);
            this.panelDocumentState.Location = new System.Drawing.Point(0, 280);
            this.panelDocumentState.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelDocumentState.Name = "panelDocumentState";
            this.panelDocumentState.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.presentationProvider.SetPresentationKey(this.panelDocumentState, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDocumentState, null);
            this.panelDocumentState.Size = new System.Drawing.Size(240, 23);
            this.panelDocumentState.TabIndex = 10;
            this.presentationProvider.SetUseImage(this.panelDocumentState, true);
            this.presentationProvider.SetUseText(this.panelDocumentState, true);
            this.presentationProvider.SetUseToolTip(this.panelDocumentState, true);
            // 
            // cmbDocumentState
            // 
            this.cmbDocumentState.AccessibleName = "ExtendedGridComboBox";
            this.cmbDocumentState.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbDocumentState.AutoComplete = false;
            this.cmbDocumentState.DisplayMember = null;
            this.cmbDocumentState.Location = new System.Drawing.Point(125, 1);
            this.cmbDocumentState.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbDocumentState.Name = "cmbDocumentState";
            this.markerProvider.SetNoteLinkText(this.cmbDocumentState, "");
            this.markerProvider.SetNoteText(this.cmbDocumentState, "");
            this.cmbDocumentState.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbDocumentState, "IndexMask.DocumentState");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbDocumentState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbDocumentState.SelectedItem = null;
            this.cmbDocumentState.SelectedRow = null;
            this.cmbDocumentState.SelectedValue = null;
            this.cmbDocumentState.Size = new System.Drawing.Size(103, 21);
            this.cmbDocumentState.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbDocumentState, true);
            this.presentationProvider.SetUseText(this.cmbDocumentState, true);
            this.presentationProvider.SetUseToolTip(this.cmbDocumentState, true);
            this.cmbDocumentState.ValueMember = null;
            // 
            // lblDocumentState
            // 
            this.lblDocumentState.AutoSize = true;
            this.lblDocumentState.Location = new System.Drawing.Point(2, 5);
            this.lblDocumentState.Name = "lblDocumentState";
            this.presentationProvider.SetPresentationFormat(this.lblDocumentState, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblDocumentState, "IndexMask.DocumentState");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblDocumentState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblDocumentState.Size = new System.Drawing.Size(92, 13);
            this.lblDocumentState.TabIndex = 4;
            this.lblDocumentState.Text = "Dokument-Status:";
            this.presentationProvider.SetUseImage(this.lblDocumentState, true);
            this.presentationProvider.SetUseText(this.lblDocumentState, true);
            this.presentationProvider.SetUseToolTip(this.lblDocumentState, true);
            // 
            // panelRecordState
            // 
            this.panelRecordState.Controls.Add(this.cmbRecordState);
            this.panelRecordState.Controls.Add(this.lblRecordState);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelRecordState, true);
            this.panelRecordState.Location = new System.Drawing.Point(0, 308);
            this.panelRecordState.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelRecordState.Name = "panelRecordState";
            this.presentationProvider.SetPresentationKey(this.panelRecordState, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelRecordState, null);
            this.panelRecordState.Size = new System.Drawing.Size(480, 23);
            this.panelRecordState.TabIndex = 11;
            this.presentationProvider.SetUseImage(this.panelRecordState, true);
            this.presentationProvider.SetUseText(this.panelRecordState, true);
            this.presentationProvider.SetUseToolTip(this.panelRecordState, true);
            // 
            // cmbRecordState
            // 
            this.cmbRecordState.AccessibleName = "ExtendedGridComboBox";
            this.cmbRecordState.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbRecordState.AutoComplete = false;
            this.cmbRecordState.DisplayMember = null;
            this.cmbRecordState.Location = new System.Drawing.Point(125, 1);
            this.cmbRecordState.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbRecordState.Name = "cmbRecordState";
            this.markerProvider.SetNoteLinkText(this.cmbRecordState, "");
            this.markerProvider.SetNoteText(this.cmbRecordState, "");
            this.cmbRecordState.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbRecordState, "IndexMask.RecordState");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbRecordState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbRecordState.SelectedItem = null;
            this.cmbRecordState.SelectedRow = null;
            this.cmbRecordState.SelectedValue = null;
            this.cmbRecordState.Size = new System.Drawing.Size(343, 21);
            this.cmbRecordState.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbRecordState, true);
            this.presentationProvider.SetUseText(this.cmbRecordState, true);
            this.presentationProvider.SetUseToolTip(this.cmbRecordState, true);
            this.cmbRecordState.ValueMember = null;
            // 
            // lblRecordState
            // 
            this.lblRecordState.AutoSize = true;
            this.lblRecordState.Location = new System.Drawing.Point(2, 5);
            this.lblRecordState.Name = "lblRecordState";
            this.presentationProvider.SetPresentationFormat(this.lblRecordState, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblRecordState, "IndexMask.RecordState");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblRecordState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblRecordState.Size = new System.Drawing.Size(65, 13);
            this.lblRecordState.TabIndex = 4;
            this.lblRecordState.Text = "Belegstatus:";
            this.presentationProvider.SetUseImage(this.lblRecordState, true);
            this.presentationProvider.SetUseText(this.lblRecordState, true);
            this.presentationProvider.SetUseToolTip(this.lblRecordState, true);
            // 
            // panelResponsible
            // 
            this.panelResponsible.Controls.Add(this.btnBrowseEmployee);
            this.panelResponsible.Controls.Add(this.cmbResponsible);
            this.panelResponsible.Controls.Add(this.lblResponsible);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelResponsible, true);
            this.panelResponsible.Location = new System.Drawing.Point(0, 336);
            this.panelResponsible.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelResponsible.Name = "panelResponsible";
            this.presentationProvider.SetPresentationKey(this.panelResponsible, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelResponsible, null);
            this.panelResponsible.Size = new System.Drawing.Size(480, 23);
            this.panelResponsible.TabIndex = 12;
            this.presentationProvider.SetUseImage(this.panelResponsible, true);
            this.presentationProvider.SetUseText(this.panelResponsible, true);
            this.presentationProvider.SetUseToolTip(this.panelResponsible, true);
            // 
            // btnBrowseEmployee
            // 
            this.btnBrowseEmployee.Location = new System.Drawing.Point(448, 1);
            this.btnBrowseEmployee.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.btnBrowseEmployee.Name = "btnBrowseEmployee";
            this.markerProvider.SetNoteLinkText(this.btnBrowseEmployee, "");
            this.markerProvider.SetNoteText(this.btnBrowseEmployee, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseEmployee, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseEmployee, null);
            this.btnBrowseEmployee.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseEmployee.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.btnBrowseEmployee, true);
            this.btnBrowseEmployee.UseVisualStyleBackColor = true;
            this.btnBrowseEmployee.Click += new System.EventHandler(this.BtnBrowseEmployeeClick);
            // 
            // cmbResponsible
            // 
            this.cmbResponsible.AccessibleName = "ExtendedGridComboBox";
            this.cmbResponsible.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbResponsible.AutoComplete = false;
            this.cmbResponsible.DisplayMember = null;
            this.cmbResponsible.Location = new System.Drawing.Point(125, 1);
            this.cmbResponsible.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbResponsible.Name = "cmbResponsible";
            this.markerProvider.SetNoteLinkText(this.cmbResponsible, "");
            this.markerProvider.SetNoteText(this.cmbResponsible, "");
            this.cmbResponsible.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbResponsible, "IndexMask.Responsible");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbResponsible, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbResponsible.SelectedItem = null;
            this.cmbResponsible.SelectedRow = null;
            this.cmbResponsible.SelectedValue = null;
            this.cmbResponsible.Size = new System.Drawing.Size(317, 21);
            this.cmbResponsible.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbResponsible, true);
            this.presentationProvider.SetUseText(this.cmbResponsible, true);
            this.presentationProvider.SetUseToolTip(this.cmbResponsible, true);
            this.cmbResponsible.ValueMember = null;
            // 
            // lblResponsible
            // 
            this.lblResponsible.AutoSize = true;
            this.lblResponsible.Location = new System.Drawing.Point(2, 5);
            this.lblResponsible.Name = "lblResponsible";
            this.presentationProvider.SetPresentationFormat(this.lblResponsible, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblResponsible, "IndexMask.Responsible");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblResponsible, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblResponsible.Size = new System.Drawing.Size(103, 13);
            this.lblResponsible.TabIndex = 4;
            this.lblResponsible.Text = "Erlediger/Zuständig:";
            this.presentationProvider.SetUseImage(this.lblResponsible, true);
            this.presentationProvider.SetUseText(this.lblResponsible, true);
            this.presentationProvider.SetUseToolTip(this.lblResponsible, true);
            // 
            // panelNoticeEmployees
            // 
            this.panelNoticeEmployees.Controls.Add(this.txtNoticeEmployee);
            this.panelNoticeEmployees.Controls.Add(this.btnBrowseNoticeEmployee);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelNoticeEmployees, true);
            this.panelNoticeEmployees.Location = new System.Drawing.Point(0, 364);
            this.panelNoticeEmployees.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelNoticeEmployees.Name = "panelNoticeEmployees";
            this.presentationProvider.SetPresentationKey(this.panelNoticeEmployees, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelNoticeEmployees, null);
            this.panelNoticeEmployees.Size = new System.Drawing.Size(480, 23);
            this.panelNoticeEmployees.TabIndex = 18;
            this.presentationProvider.SetUseImage(this.panelNoticeEmployees, true);
            this.presentationProvider.SetUseText(this.panelNoticeEmployees, true);
            this.presentationProvider.SetUseToolTip(this.panelNoticeEmployees, true);
            // 
            // txtNoticeEmployee
            // 
            this.txtNoticeEmployee.AutoSetCaption = false;
            this.txtNoticeEmployee.AutoSetTextAlign = false;
            this.txtNoticeEmployee.Caption = "Zur Kenntnis:";
            this.txtNoticeEmployee.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtNoticeEmployee.CaptionWidth = 107;
            this.txtNoticeEmployee.Location = new System.Drawing.Point(2, 0);
            this.txtNoticeEmployee.MaxLength = 0;
            this.txtNoticeEmployee.Name = "txtNoticeEmployee";
            this.markerProvider.SetNoteLinkText(this.txtNoticeEmployee, "");
            this.markerProvider.SetNoteText(this.txtNoticeEmployee, "");
            this.txtNoticeEmployee.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.txtNoticeEmployee, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtNoticeEmployee, "IndexMask.NoticeEmployees");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtNoticeEmployee, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtNoticeEmployee.Size = new System.Drawing.Size(440, 22);
            this.txtNoticeEmployee.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtNoticeEmployee, true);
            this.presentationProvider.SetUseText(this.txtNoticeEmployee, true);
            this.presentationProvider.SetUseToolTip(this.txtNoticeEmployee, true);
            // 
            // btnBrowseNoticeEmployee
            // 
            this.btnBrowseNoticeEmployee.Location = new System.Drawing.Point(448, 1);
            this.btnBrowseNoticeEmployee.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.btnBrowseNoticeEmployee.Name = "btnBrowseNoticeEmployee";
            this.markerProvider.SetNoteLinkText(this.btnBrowseNoticeEmployee, "");
            this.markerProvider.SetNoteText(this.btnBrowseNoticeEmployee, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseNoticeEmployee, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseNoticeEmployee, null);
            this.btnBrowseNoticeEmployee.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseNoticeEmployee.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.btnBrowseNoticeEmployee, true);
            this.btnBrowseNoticeEmployee.UseVisualStyleBackColor = true;
            this.btnBrowseNoticeEmployee.Click += new System.EventHandler(this.BtnBrowseNoticeEmployeeClick);
            // 
            // panelZugferd
            // 
            this.panelZugferd.Controls.Add(this.extendedGroupBoxZugferd);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelZugferd, true);
            this.panelZugferd.Location = new System.Drawing.Point(0, 392);
            this.panelZugferd.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelZugferd.Name = "panelZugferd";
            this.panelZugferd.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelZugferd, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelZugferd, null);
            this.panelZugferd.Size = new System.Drawing.Size(480, 70);
            this.panelZugferd.TabIndex = 23;
            this.presentationProvider.SetUseImage(this.panelZugferd, true);
            this.presentationProvider.SetUseText(this.panelZugferd, true);
            this.presentationProvider.SetUseToolTip(this.panelZugferd, true);
            // 
            // extendedGroupBoxZugferd
            // 
            this.extendedGroupBoxZugferd.Controls.Add(this.lblCurrency);
            this.extendedGroupBoxZugferd.Controls.Add(this.txtInvoiceDate);
            this.extendedGroupBoxZugferd.Controls.Add(this.txtInvoiceNumber);
            this.extendedGroupBoxZugferd.Controls.Add(this.txtInvoiceAmount);
            this.extendedGroupBoxZugferd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedGroupBoxZugferd.Location = new System.Drawing.Point(2, 0);
            this.extendedGroupBoxZugferd.Name = "extendedGroupBoxZugferd";
            this.presentationProvider.SetPresentationKey(this.extendedGroupBoxZugferd, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.extendedGroupBoxZugferd, null);
            this.extendedGroupBoxZugferd.Size = new System.Drawing.Size(468, 70);
            this.extendedGroupBoxZugferd.TabIndex = 0;
            this.extendedGroupBoxZugferd.Text = "ZUGFeRD-Daten";
            this.presentationProvider.SetUseImage(this.extendedGroupBoxZugferd, true);
            this.presentationProvider.SetUseText(this.extendedGroupBoxZugferd, true);
            this.presentationProvider.SetUseToolTip(this.extendedGroupBoxZugferd, true);
            // 
            // lblCurrency
            // 
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Location = new System.Drawing.Point(238, 21);
            this.lblCurrency.Name = "lblCurrency";
            this.presentationProvider.SetPresentationKey(this.lblCurrency, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblCurrency, null);
            this.lblCurrency.Size = new System.Drawing.Size(30, 13);
            this.lblCurrency.TabIndex = 5;
            this.lblCurrency.Text = "EUR";
            this.presentationProvider.SetUseImage(this.lblCurrency, true);
            this.presentationProvider.SetUseText(this.lblCurrency, true);
            this.presentationProvider.SetUseToolTip(this.lblCurrency, true);
            // 
            // txtInvoiceDate
            // 
            this.txtInvoiceDate.AutoSetCaption = false;
            this.txtInvoiceDate.Caption = "Belegdatum:";
            this.txtInvoiceDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtInvoiceDate.CaptionWidth = 107;
            this.txtInvoiceDate.Location = new System.Drawing.Point(0, 44);
            this.txtInvoiceDate.Name = "txtInvoiceDate";
            this.markerProvider.SetNoteLinkText(this.txtInvoiceDate, "");
            this.markerProvider.SetNoteText(this.txtInvoiceDate, "");
            this.presentationProvider.SetPresentationKey(this.txtInvoiceDate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtInvoiceDate, null);
            this.txtInvoiceDate.ReadOnly = true;
            this.txtInvoiceDate.Size = new System.Drawing.Size(228, 22);
            this.txtInvoiceDate.TabIndex = 4;
            this.txtInvoiceDate.TabStop = false;
            this.txtInvoiceDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Default;
            this.presentationProvider.SetUseImage(this.txtInvoiceDate, true);
            this.presentationProvider.SetUseText(this.txtInvoiceDate, true);
            this.presentationProvider.SetUseToolTip(this.txtInvoiceDate, true);
            // 
            // txtInvoiceNumber
            // 
            this.txtInvoiceNumber.AutoSetCaption = false;
            this.txtInvoiceNumber.Caption = "Belegnummer:";
            this.txtInvoiceNumber.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtInvoiceNumber.CaptionWidth = 107;
            this.txtInvoiceNumber.Location = new System.Drawing.Point(240, 44);
            this.txtInvoiceNumber.Name = "txtInvoiceNumber";
            this.markerProvider.SetNoteLinkText(this.txtInvoiceNumber, "");
            this.markerProvider.SetNoteText(this.txtInvoiceNumber, "");
            this.presentationProvider.SetPresentationKey(this.txtInvoiceNumber, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtInvoiceNumber, null);
            this.txtInvoiceNumber.ReadOnly = true;
            this.txtInvoiceNumber.Size = new System.Drawing.Size(228, 22);
            this.txtInvoiceNumber.TabIndex = 3;
            this.txtInvoiceNumber.TabStop = false;
            this.presentationProvider.SetUseImage(this.txtInvoiceNumber, true);
            this.presentationProvider.SetUseText(this.txtInvoiceNumber, true);
            this.presentationProvider.SetUseToolTip(this.txtInvoiceNumber, true);
            // 
            // txtInvoiceAmount
            // 
            this.txtInvoiceAmount.AutoSetCaption = false;
            this.txtInvoiceAmount.Caption = "Betrag:";
            this.txtInvoiceAmount.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtInvoiceAmount.CaptionWidth = 107;
            this.txtInvoiceAmount.TorderelFormatType = Torderel.Framework.Windows.Controls.FormatType.Decimal;
            this.txtInvoiceAmount.FormatString = "#,##0.00";
            this.txtInvoiceAmount.InputMask = "#####.##";
            this.txtInvoiceAmount.Location = new System.Drawing.Point(0, 16);
            this.txtInvoiceAmount.Name = "txtInvoiceAmount";
            this.markerProvider.SetNoteLinkText(this.txtInvoiceAmount, "");
            this.markerProvider.SetNoteText(this.txtInvoiceAmount, "");
            this.presentationProvider.SetPresentationKey(this.txtInvoiceAmount, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtInvoiceAmount, null);
            this.txtInvoiceAmount.ReadOnly = true;
            this.txtInvoiceAmount.Size = new System.Drawing.Size(228, 22);
            this.txtInvoiceAmount.TabIndex = 0;
            this.txtInvoiceAmount.TabStop = false;
            this.presentationProvider.SetUseImage(this.txtInvoiceAmount, true);
            this.presentationProvider.SetUseText(this.txtInvoiceAmount, true);
            this.presentationProvider.SetUseToolTip(this.txtInvoiceAmount, true);
            // 
            // panelNote
            // 
            this.panelNote.Controls.Add(this.txtNote);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelNote, true);
            this.panelNote.Location = new System.Drawing.Point(0, 467);
            this.panelNote.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelNote.Name = "panelNote";
            this.panelNote.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelNote, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelNote, null);
            this.panelNote.Size = new System.Drawing.Size(480, 35);
            this.panelNote.TabIndex = 13;
            this.presentationProvider.SetUseImage(this.panelNote, true);
            this.presentationProvider.SetUseText(this.panelNote, true);
            this.presentationProvider.SetUseToolTip(this.panelNote, true);
            // 
            // txtNote
            // 
            this.txtNote.AutoSetCaption = false;
            this.txtNote.Caption = "Bemerkung/Notiz:";
            this.txtNote.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtNote.CaptionWidth = 107;
            this.txtNote.Controls.Add(this.chkShowNote);
            this.txtNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNote.Location = new System.Drawing.Point(2, 0);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.markerProvider.SetNoteLinkText(this.txtNote, "");
            this.markerProvider.SetNoteText(this.txtNote, "");
            this.presentationProvider.SetPresentationFormat(this.txtNote, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtNote, "IndexMask.Note");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtNote, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNote.Size = new System.Drawing.Size(468, 35);
            this.txtNote.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtNote, true);
            this.presentationProvider.SetUseText(this.txtNote, true);
            this.presentationProvider.SetUseToolTip(this.txtNote, true);
            // 
            // chkShowNote
            // 
            this.chkShowNote.AutoSize = true;
            this.chkShowNote.Checked = true;
            this.chkShowNote.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowNote.Location = new System.Drawing.Point(4, 15);
            this.chkShowNote.Name = "chkShowNote";
            this.presentationProvider.SetPresentationKey(this.chkShowNote, "IndexMask.ShowNote");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.chkShowNote, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.chkShowNote.Size = new System.Drawing.Size(69, 17);
            this.chkShowNote.TabIndex = 2;
            this.chkShowNote.Text = "anzeigen";
            this.presentationProvider.SetUseImage(this.chkShowNote, true);
            this.presentationProvider.SetUseText(this.chkShowNote, true);
            this.presentationProvider.SetUseToolTip(this.chkShowNote, true);
            this.chkShowNote.UseVisualStyleBackColor = true;
            // 
            // panelReferenceFile
            // 
            this.panelReferenceFile.Controls.Add(this.chkReferenceFile);
            this.panelReferenceFile.Location = new System.Drawing.Point(0, 507);
            this.panelReferenceFile.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelReferenceFile.Name = "panelReferenceFile";
            this.presentationProvider.SetPresentationKey(this.panelReferenceFile, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelReferenceFile, null);
            this.panelReferenceFile.Size = new System.Drawing.Size(240, 23);
            this.panelReferenceFile.TabIndex = 16;
            this.presentationProvider.SetUseImage(this.panelReferenceFile, true);
            this.presentationProvider.SetUseText(this.panelReferenceFile, true);
            this.presentationProvider.SetUseToolTip(this.panelReferenceFile, true);
            // 
            // chkReferenceFile
            // 
            this.chkReferenceFile.AutoSize = true;
            this.chkReferenceFile.Location = new System.Drawing.Point(125, 3);
            this.chkReferenceFile.Name = "chkReferenceFile";
            this.presentationProvider.SetPresentationKey(this.chkReferenceFile, "IndexMask.ReferenceFile");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.chkReferenceFile, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.chkReferenceFile.Size = new System.Drawing.Size(73, 17);
            this.chkReferenceFile.TabIndex = 1;
            this.chkReferenceFile.Text = "Handakte";
            this.presentationProvider.SetUseImage(this.chkReferenceFile, true);
            this.presentationProvider.SetUseText(this.chkReferenceFile, true);
            this.presentationProvider.SetUseToolTip(this.chkReferenceFile, true);
            this.chkReferenceFile.UseVisualStyleBackColor = true;
            // 
            // panelCreateTask
            // 
            this.panelCreateTask.Controls.Add(this.chkCreateTaskLinks);
            this.panelCreateTask.Location = new System.Drawing.Point(240, 507);
            this.panelCreateTask.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelCreateTask.Name = "panelCreateTask";
            this.presentationProvider.SetPresentationKey(this.panelCreateTask, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelCreateTask, null);
            this.panelCreateTask.Size = new System.Drawing.Size(240, 23);
            this.panelCreateTask.TabIndex = 24;
            this.presentationProvider.SetUseImage(this.panelCreateTask, true);
            this.presentationProvider.SetUseText(this.panelCreateTask, true);
            this.presentationProvider.SetUseToolTip(this.panelCreateTask, true);
            // 
            // chkCreateTaskLinks
            // 
            this.chkCreateTaskLinks.AutoSize = true;
            this.chkCreateTaskLinks.Location = new System.Drawing.Point(125, 3);
            this.chkCreateTaskLinks.Name = "chkCreateTaskLinks";
            this.presentationProvider.SetPresentationKey(this.chkCreateTaskLinks, "IndexMask.CreateTask");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.chkCreateTaskLinks, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.chkCreateTaskLinks.Size = new System.Drawing.Size(107, 17);
            this.chkCreateTaskLinks.TabIndex = 1;
            this.chkCreateTaskLinks.Text = "Aufgabe anlegen";
            this.presentationProvider.SetUseImage(this.chkCreateTaskLinks, true);
            this.presentationProvider.SetUseText(this.chkCreateTaskLinks, true);
            this.presentationProvider.SetUseToolTip(this.chkCreateTaskLinks, true);
            this.chkCreateTaskLinks.UseVisualStyleBackColor = true;
            // 
            // panelAccessControlList
            // 
            this.panelAccessControlList.Controls.Add(this.cmbAccessControlList);
            this.panelAccessControlList.Controls.Add(this.lblAccessControlList);
            this.panelAccessControlList.Location = new System.Drawing.Point(0, 535);
            this.panelAccessControlList.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelAccessControlList.Name = "panelAccessControlList";
            this.panelAccessControlList.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.presentationProvider.SetPresentationKey(this.panelAccessControlList, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelAccessControlList, null);
            this.panelAccessControlList.Size = new System.Drawing.Size(240, 23);
            this.panelAccessControlList.TabIndex = 19;
            this.presentationProvider.SetUseImage(this.panelAccessControlList, true);
            this.presentationProvider.SetUseText(this.panelAccessControlList, true);
            this.presentationProvider.SetUseToolTip(this.panelAccessControlList, true);
            // 
            // cmbAccessControlList
            // 
            this.cmbAccessControlList.AccessibleName = "ExtendedGridComboBox";
            this.cmbAccessControlList.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbAccessControlList.AutoComplete = false;
            this.cmbAccessControlList.DisplayMember = null;
            this.cmbAccessControlList.Location = new System.Drawing.Point(125, 1);
            this.cmbAccessControlList.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbAccessControlList.Name = "cmbAccessControlList";
            this.markerProvider.SetNoteLinkText(this.cmbAccessControlList, "");
            this.markerProvider.SetNoteText(this.cmbAccessControlList, "");
            this.cmbAccessControlList.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbAccessControlList, "IndexMask.AccessControlList");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbAccessControlList, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbAccessControlList.SelectedItem = null;
            this.cmbAccessControlList.SelectedRow = null;
            this.cmbAccessControlList.SelectedValue = null;
            this.cmbAccessControlList.Size = new System.Drawing.Size(103, 21);
            this.cmbAccessControlList.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbAccessControlList, true);
            this.presentationProvider.SetUseText(this.cmbAccessControlList, true);
            this.presentationProvider.SetUseToolTip(this.cmbAccessControlList, true);
            this.cmbAccessControlList.ValueMember = null;
            // 
            // lblAccessControlList
            // 
            this.lblAccessControlList.AutoSize = true;
            this.lblAccessControlList.Location = new System.Drawing.Point(2, 5);
            this.lblAccessControlList.Name = "lblAccessControlList";
            this.presentationProvider.SetPresentationFormat(this.lblAccessControlList, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblAccessControlList, "IndexMask.AccessControlList");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblAccessControlList, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblAccessControlList.Size = new System.Drawing.Size(63, 13);
            this.lblAccessControlList.TabIndex = 4;
            this.lblAccessControlList.Text = "Zugriffsliste:";
            this.presentationProvider.SetUseImage(this.lblAccessControlList, true);
            this.presentationProvider.SetUseText(this.lblAccessControlList, true);
            this.presentationProvider.SetUseToolTip(this.lblAccessControlList, true);
            // 
            // panelWorker
            // 
            this.panelWorker.Controls.Add(this.lblWorker);
            this.panelWorker.Controls.Add(this.cmbWorker);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelWorker, true);
            this.panelWorker.Location = new System.Drawing.Point(0, 563);
            this.panelWorker.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelWorker.Name = "panelWorker";
            this.presentationProvider.SetPresentationKey(this.panelWorker, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelWorker, null);
            this.panelWorker.Size = new System.Drawing.Size(480, 23);
            this.panelWorker.TabIndex = 22;
            this.presentationProvider.SetUseImage(this.panelWorker, true);
            this.presentationProvider.SetUseText(this.panelWorker, true);
            this.presentationProvider.SetUseToolTip(this.panelWorker, true);
            // 
            // lblWorker
            // 
            this.lblWorker.AutoSize = true;
            this.lblWorker.Location = new System.Drawing.Point(2, 5);
            this.lblWorker.Name = "lblWorker";
            this.presentationProvider.SetPresentationFormat(this.lblWorker, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblWorker, "IndexMask.Worker");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblWorker, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblWorker.Size = new System.Drawing.Size(72, 13);
            this.lblWorker.TabIndex = 5;
            this.lblWorker.Text = "Arbeitnehmer:";
            this.presentationProvider.SetUseImage(this.lblWorker, true);
            this.presentationProvider.SetUseText(this.lblWorker, true);
            this.presentationProvider.SetUseToolTip(this.lblWorker, true);
            // 
            // cmbWorker
            // 
            this.cmbWorker.AccessibleName = "ExtendedGridComboBox";
            this.cmbWorker.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbWorker.AutoComplete = false;
            this.cmbWorker.DisplayMember = null;
            this.cmbWorker.Location = new System.Drawing.Point(125, 1);
            this.cmbWorker.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbWorker.Name = "cmbWorker";
            this.markerProvider.SetNoteLinkText(this.cmbWorker, "");
            this.markerProvider.SetNoteText(this.cmbWorker, "");
            this.cmbWorker.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbWorker, "IndexMask.Worker");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbWorker, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbWorker.SelectedItem = null;
            this.cmbWorker.SelectedRow = null;
            this.cmbWorker.SelectedValue = null;
            this.cmbWorker.Size = new System.Drawing.Size(343, 21);
            this.cmbWorker.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbWorker, true);
            this.cmbWorker.ValueMember = null;
            // 
            // panelInboundOutboundOptions
            // 
            this.panelInboundOutboundOptions.Controls.Add(this.optMailType);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelInboundOutboundOptions, true);
            this.panelInboundOutboundOptions.Location = new System.Drawing.Point(3, 591);
            this.panelInboundOutboundOptions.Margin = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.panelInboundOutboundOptions.Name = "panelInboundOutboundOptions";
            this.presentationProvider.SetPresentationKey(this.panelInboundOutboundOptions, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelInboundOutboundOptions, null);
            this.panelInboundOutboundOptions.Size = new System.Drawing.Size(480, 23);
            this.panelInboundOutboundOptions.TabIndex = 14;
            this.presentationProvider.SetUseImage(this.panelInboundOutboundOptions, true);
            this.presentationProvider.SetUseText(this.panelInboundOutboundOptions, true);
            this.presentationProvider.SetUseToolTip(this.panelInboundOutboundOptions, true);
            // 
            // optMailType
            // 
            this.optMailType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optMailType.Location = new System.Drawing.Point(0, 0);
            this.optMailType.Name = "optMailType";
            this.presentationProvider.SetPresentationKey(this.optMailType, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.optMailType, null);
            this.optMailType.Size = new System.Drawing.Size(480, 23);
            this.optMailType.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.optMailType, true);
            this.presentationProvider.SetUseText(this.optMailType, true);
            this.presentationProvider.SetUseToolTip(this.optMailType, true);
            // 
            // ArchiveDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutArchiveData);
            this.Name = "ArchiveDataView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(517, 630);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            this.Enter += new System.EventHandler(this.ArchiveDataViewEnter);
            this.Leave += new System.EventHandler(this.ArchiveDataViewLeave);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelClient.ResumeLayout(false);
            this.panelClient.PerformLayout();
            this.flowLayoutArchiveData.ResumeLayout(false);
            this.panelArchiveOptions.ResumeLayout(false);
            this.panelLawFile.ResumeLayout(false);
            this.panelLawFile.PerformLayout();
            this.panelAssignment.ResumeLayout(false);
            this.panelAssignment.PerformLayout();
            this.panelYearOfAssessment.ResumeLayout(false);
            this.panelMonthOfAssessment.ResumeLayout(false);
            this.panelMonthOfAssessment.PerformLayout();
            this.panelTopicRules.ResumeLayout(false);
            this.panelTopicRules.PerformLayout();
            this.panelYearOfAssessmentList.ResumeLayout(false);
            this.panelArea.ResumeLayout(false);
            this.panelArea.PerformLayout();
            this.panelFolder.ResumeLayout(false);
            this.panelRegister.ResumeLayout(false);
            this.panelDocumentDate.ResumeLayout(false);
            this.panelReminderDate.ResumeLayout(false);
            this.panelTopic.ResumeLayout(false);
            this.panelTopic.PerformLayout();
            this.panelDocumentState.ResumeLayout(false);
            this.panelDocumentState.PerformLayout();
            this.panelRecordState.ResumeLayout(false);
            this.panelRecordState.PerformLayout();
            this.panelResponsible.ResumeLayout(false);
            this.panelResponsible.PerformLayout();
            this.panelNoticeEmployees.ResumeLayout(false);
            this.panelZugferd.ResumeLayout(false);
            this.extendedGroupBoxZugferd.ResumeLayout(false);
            this.extendedGroupBoxZugferd.PerformLayout();
            this.panelNote.ResumeLayout(false);
            this.txtNote.ResumeLayout(false);
            this.txtNote.PerformLayout();
            this.panelReferenceFile.ResumeLayout(false);
            this.panelReferenceFile.PerformLayout();
            this.panelCreateTask.ResumeLayout(false);
            this.panelCreateTask.PerformLayout();
            this.panelAccessControlList.ResumeLayout(false);
            this.panelAccessControlList.PerformLayout();
            this.panelWorker.ResumeLayout(false);
            this.panelWorker.PerformLayout();
            this.panelInboundOutboundOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopicDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboRecordState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboDocumentState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboRegister)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTaxClients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboLawfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboMonthOfAssessment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboEmployees)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboAccessControlList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboWorkers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboAssignment)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
