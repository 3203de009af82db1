namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
    using System.ComponentModel;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Properties;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.Windows.Controls;
    using System.Windows.Forms;

    public partial class AssociationArchiveDataView 
    {

        #region Component - Windows Forms Designer generated code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbTaxClient = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblTaxClient = new System.Windows.Forms.Label();
            this.panelClient = new System.Windows.Forms.Panel();
            this.flowLayoutArchiveData = new System.Windows.Forms.FlowLayoutPanel();
            this.panelTopicRules = new System.Windows.Forms.Panel();
            this.tableLayoutExtendedTopic = new System.Windows.Forms.TableLayoutPanel();
            this.btnBrowseTopicRules = new System.Windows.Forms.Button();
            this.txtTopicExtension = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.cmbTopicDescription = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblTopicDescription = new System.Windows.Forms.Label();
            this.panelReferenceNumber = new System.Windows.Forms.Panel();
            this.tableLayoutReferenceNumber = new System.Windows.Forms.TableLayoutPanel();
            this.btnDeleteReferenceNumber = new System.Windows.Forms.Button();
            this.txtReferenceNumber = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.btnBrowseReferenceNumbers = new System.Windows.Forms.Button();
            this.lblReferenceNumber = new System.Windows.Forms.Label();
            this.panelDateOfInboundCommunication = new System.Windows.Forms.Panel();
            this.tableLayoutDateOfInboundCommunication = new System.Windows.Forms.TableLayoutPanel();
            this.dtDateOfInboundCommunication = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.btnDateOfInboundCommunication = new System.Windows.Forms.Button();
            this.lblDateOfInboundCommunication = new System.Windows.Forms.Label();
            this.panelDocumentDate = new System.Windows.Forms.Panel();
            this.dtDocumentDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelDateOfOutboundCommunication = new System.Windows.Forms.Panel();
            this.tableLayoutDateOfOutboundCommunication = new System.Windows.Forms.TableLayoutPanel();
            this.dtDateOfOutboundCommunication = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.btnDateOfOutboundCommunication = new System.Windows.Forms.Button();
            this.lblDateOfOutboundCommunication = new System.Windows.Forms.Label();
            this.panelReminderDate = new System.Windows.Forms.Panel();
            this.dtReminderDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelArea = new System.Windows.Forms.Panel();
            this.btnBrowseAblageRahmenInfo = new System.Windows.Forms.Button();
            this.cmbArea = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblArea = new System.Windows.Forms.Label();
            this.panelFolder = new System.Windows.Forms.Panel();
            this.lblFolder = new System.Windows.Forms.Label();
            this.cmbFolder = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelRegister = new System.Windows.Forms.Panel();
            this.lblRegister = new System.Windows.Forms.Label();
            this.cmbRegister = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelTopic = new System.Windows.Forms.Panel();
            this.txtTopic = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.cmbTopic = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblTopic = new System.Windows.Forms.Label();
            this.panelPerson = new System.Windows.Forms.Panel();
            this.btnBrowsePerson = new System.Windows.Forms.Button();
            this.cmbPerson = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblPerson = new System.Windows.Forms.Label();
            this.panelCourseOfLecture = new System.Windows.Forms.Panel();
            this.btnBrowseCourseOfLecture = new System.Windows.Forms.Button();
            this.lblCourseOfLecture = new System.Windows.Forms.Label();
            this.cmbCourseOfLecture = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelDocumentState = new System.Windows.Forms.Panel();
            this.cmbDocumentState = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblDocumentState = new System.Windows.Forms.Label();
            this.panelPriority = new System.Windows.Forms.Panel();
            this.cmbPriority = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblPriority = new System.Windows.Forms.Label();
            this.panelResponsible = new System.Windows.Forms.Panel();
            this.cmbResponsible = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblResponsible = new System.Windows.Forms.Label();
            this.panelNoticeEmployees = new System.Windows.Forms.Panel();
            this.txtNoticeEmployee = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.btnBrowseNoticeEmployee = new System.Windows.Forms.Button();
            this.panelNote = new System.Windows.Forms.Panel();
            this.txtNote = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelAuthor = new System.Windows.Forms.Panel();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.cmbAuthor = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelOccasion = new System.Windows.Forms.Panel();
            this.btnBrowseOccassion = new System.Windows.Forms.Button();
            this.lblOccasion = new System.Windows.Forms.Label();
            this.cmbOccasion = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelPlaceOfFinding = new System.Windows.Forms.Panel();
            this.lblPlaceOfFinding = new System.Windows.Forms.Label();
            this.cmbPlaceOfFinding = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelDocumentDeleteDate = new System.Windows.Forms.Panel();
            this.dtDocumentDeleteDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelTemplate = new System.Windows.Forms.Panel();
            this.chkTemplate = new System.Windows.Forms.CheckBox();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboCourseOfLecture = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboTopic = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboOccasion = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboDocumentState = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboArea = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboFolder = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboRegister = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboTaxClients = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboReferenceNumbers = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboPerson = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboEmployees = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboPlacesOfFinding = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboAuthor = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboPriority = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboTopicDescription = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelClient.SuspendLayout();
            this.flowLayoutArchiveData.SuspendLayout();
            this.panelTopicRules.SuspendLayout();
            this.tableLayoutExtendedTopic.SuspendLayout();
            this.panelReferenceNumber.SuspendLayout();
            this.tableLayoutReferenceNumber.SuspendLayout();
            this.panelDateOfInboundCommunication.SuspendLayout();
            this.tableLayoutDateOfInboundCommunication.SuspendLayout();
            this.panelDocumentDate.SuspendLayout();
            this.panelDateOfOutboundCommunication.SuspendLayout();
            this.tableLayoutDateOfOutboundCommunication.SuspendLayout();
            this.panelReminderDate.SuspendLayout();
            this.panelArea.SuspendLayout();
            this.panelFolder.SuspendLayout();
            this.panelRegister.SuspendLayout();
            this.panelTopic.SuspendLayout();
            this.panelPerson.SuspendLayout();
            this.panelCourseOfLecture.SuspendLayout();
            this.panelDocumentState.SuspendLayout();
            this.panelPriority.SuspendLayout();
            this.panelResponsible.SuspendLayout();
            this.panelNoticeEmployees.SuspendLayout();
            this.panelNote.SuspendLayout();
            this.panelAuthor.SuspendLayout();
            this.panelOccasion.SuspendLayout();
            this.panelPlaceOfFinding.SuspendLayout();
            this.panelDocumentDeleteDate.SuspendLayout();
            this.panelTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboCourseOfLecture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboOccasion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboDocumentState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboRegister)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTaxClients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboReferenceNumbers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboPerson)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboEmployees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboPlacesOfFinding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboAuthor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboPriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopicDescription)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbTaxClient
            // 
            this.cmbTaxClient.AccessibleName = "ExtendedGridComboBox";
            this.cmbTaxClient.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbTaxClient.AutoComplete = false;
            this.cmbTaxClient.ColumnHeadersVisible = true;
            this.cmbTaxClient.DisplayMember = null;
            this.cmbTaxClient.Location = new System.Drawing.Point(125, 2);
            this.cmbTaxClient.Margin = new System.Windows.Forms.Padding(0);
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
            this.cmbTaxClient.Size = new System.Drawing.Size(343, 21);
            this.cmbTaxClient.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbTaxClient, true);
            this.presentationProvider.SetUseText(this.cmbTaxClient, true);
            this.presentationProvider.SetUseToolTip(this.cmbTaxClient, true);
            this.cmbTaxClient.ValueMember = null;
            // 
            // lblTaxClient
            // 
            this.lblTaxClient.AutoSize = true;
            this.lblTaxClient.Location = new System.Drawing.Point(2, 5);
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
            // panelClient
            // 
            this.panelClient.Controls.Add(this.lblTaxClient);
            this.panelClient.Controls.Add(this.cmbTaxClient);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelClient, true);
            this.panelClient.Location = new System.Drawing.Point(0, 470);
            this.panelClient.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelClient.Name = "panelClient";
            this.presentationProvider.SetPresentationKey(this.panelClient, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelClient, null);
            this.panelClient.Size = new System.Drawing.Size(480, 23);
            this.panelClient.TabIndex = 18;
            this.presentationProvider.SetUseImage(this.panelClient, true);
            this.presentationProvider.SetUseText(this.panelClient, true);
            this.presentationProvider.SetUseToolTip(this.panelClient, true);
            // 
            // flowLayoutArchiveData
            // 
            this.flowLayoutArchiveData.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutArchiveData.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutArchiveData.Controls.Add(this.panelTopicRules);
            this.flowLayoutArchiveData.Controls.Add(this.panelReferenceNumber);
            this.flowLayoutArchiveData.Controls.Add(this.panelDateOfInboundCommunication);
            this.flowLayoutArchiveData.Controls.Add(this.panelDocumentDate);
            this.flowLayoutArchiveData.Controls.Add(this.panelDateOfOutboundCommunication);
            this.flowLayoutArchiveData.Controls.Add(this.panelReminderDate);
            this.flowLayoutArchiveData.Controls.Add(this.panelArea);
            this.flowLayoutArchiveData.Controls.Add(this.panelFolder);
            this.flowLayoutArchiveData.Controls.Add(this.panelRegister);
            this.flowLayoutArchiveData.Controls.Add(this.panelTopic);
            this.flowLayoutArchiveData.Controls.Add(this.panelPerson);
            this.flowLayoutArchiveData.Controls.Add(this.panelCourseOfLecture);
            this.flowLayoutArchiveData.Controls.Add(this.panelDocumentState);
            this.flowLayoutArchiveData.Controls.Add(this.panelPriority);
            this.flowLayoutArchiveData.Controls.Add(this.panelResponsible);
            this.flowLayoutArchiveData.Controls.Add(this.panelNoticeEmployees);
            this.flowLayoutArchiveData.Controls.Add(this.panelNote);
            this.flowLayoutArchiveData.Controls.Add(this.panelAuthor);
            this.flowLayoutArchiveData.Controls.Add(this.panelClient);
            this.flowLayoutArchiveData.Controls.Add(this.panelOccasion);
            this.flowLayoutArchiveData.Controls.Add(this.panelPlaceOfFinding);
            this.flowLayoutArchiveData.Controls.Add(this.panelDocumentDeleteDate);
            this.flowLayoutArchiveData.Controls.Add(this.panelTemplate);
            this.flowLayoutArchiveData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutArchiveData.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutArchiveData.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutArchiveData.MaximumSize = new System.Drawing.Size(500, 0);
            this.flowLayoutArchiveData.Name = "flowLayoutArchiveData";
            this.flowLayoutArchiveData.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.presentationProvider.SetPresentationKey(this.flowLayoutArchiveData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutArchiveData, null);
            this.flowLayoutArchiveData.Size = new System.Drawing.Size(500, 584);
            this.flowLayoutArchiveData.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.flowLayoutArchiveData, true);
            this.presentationProvider.SetUseText(this.flowLayoutArchiveData, true);
            this.presentationProvider.SetUseToolTip(this.flowLayoutArchiveData, true);
            // 
            // panelTopicRules
            // 
            this.panelTopicRules.Controls.Add(this.tableLayoutExtendedTopic);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelTopicRules, true);
            this.panelTopicRules.Location = new System.Drawing.Point(0, 10);
            this.panelTopicRules.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelTopicRules.Name = "panelTopicRules";
            this.presentationProvider.SetPresentationKey(this.panelTopicRules, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelTopicRules, null);
            this.panelTopicRules.Size = new System.Drawing.Size(480, 51);
            this.panelTopicRules.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.panelTopicRules, true);
            this.presentationProvider.SetUseText(this.panelTopicRules, true);
            this.presentationProvider.SetUseToolTip(this.panelTopicRules, true);
            // 
            // tableLayoutExtendedTopic
            // 
            this.tableLayoutExtendedTopic.AutoSize = true;
            this.tableLayoutExtendedTopic.ColumnCount = 4;
            this.tableLayoutExtendedTopic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutExtendedTopic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutExtendedTopic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutExtendedTopic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutExtendedTopic.Controls.Add(this.btnBrowseTopicRules, 2, 1);
            this.tableLayoutExtendedTopic.Controls.Add(this.txtTopicExtension, 1, 3);
            this.tableLayoutExtendedTopic.Controls.Add(this.cmbTopicDescription, 1, 1);
            this.tableLayoutExtendedTopic.Controls.Add(this.lblTopicDescription, 0, 1);
            this.tableLayoutExtendedTopic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutExtendedTopic.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutExtendedTopic.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutExtendedTopic.Name = "tableLayoutExtendedTopic";
            this.presentationProvider.SetPresentationKey(this.tableLayoutExtendedTopic, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.tableLayoutExtendedTopic, null);
            this.tableLayoutExtendedTopic.RowCount = 5;
            this.tableLayoutExtendedTopic.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutExtendedTopic.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutExtendedTopic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutExtendedTopic.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutExtendedTopic.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutExtendedTopic.Size = new System.Drawing.Size(480, 51);
            this.tableLayoutExtendedTopic.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.tableLayoutExtendedTopic, true);
            this.presentationProvider.SetUseText(this.tableLayoutExtendedTopic, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutExtendedTopic, true);
            // 
            // btnBrowseTopicRules
            // 
            this.btnBrowseTopicRules.Location = new System.Drawing.Point(448, 0);
            this.btnBrowseTopicRules.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowseTopicRules.Name = "btnBrowseTopicRules";
            this.markerProvider.SetNoteLinkText(this.btnBrowseTopicRules, "");
            this.markerProvider.SetNoteText(this.btnBrowseTopicRules, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseTopicRules, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseTopicRules, null);
            this.btnBrowseTopicRules.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseTopicRules.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnBrowseTopicRules, "Beschreibung auswählen");
            this.presentationProvider.SetUseImage(this.btnBrowseTopicRules, true);
            this.btnBrowseTopicRules.UseVisualStyleBackColor = true;
            this.btnBrowseTopicRules.Click += new System.EventHandler(this.btnBrowseTopicRules_Click);
            // 
            // txtTopicExtension
            // 
            this.txtTopicExtension.Caption = "";
            this.txtTopicExtension.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.tableLayoutExtendedTopic.SetColumnSpan(this.txtTopicExtension, 2);
            this.txtTopicExtension.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTopicExtension.Location = new System.Drawing.Point(125, 27);
            this.txtTopicExtension.Margin = new System.Windows.Forms.Padding(0);
            this.txtTopicExtension.MinimumSize = new System.Drawing.Size(50, 22);
            this.txtTopicExtension.Name = "txtTopicExtension";
            this.markerProvider.SetNoteLinkText(this.txtTopicExtension, "");
            this.markerProvider.SetNoteText(this.txtTopicExtension, "");
            this.presentationProvider.SetPresentationKey(this.txtTopicExtension, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtTopicExtension, null);
            this.txtTopicExtension.Size = new System.Drawing.Size(345, 22);
            this.txtTopicExtension.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.txtTopicExtension, true);
            this.presentationProvider.SetUseText(this.txtTopicExtension, true);
            this.presentationProvider.SetUseToolTip(this.txtTopicExtension, true);
            // 
            // cmbTopicDescription
            // 
            this.cmbTopicDescription.AccessibleName = "ExtendedGridComboBox";
            this.cmbTopicDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbTopicDescription.AutoComplete = false;
            this.cmbTopicDescription.ColumnHeadersVisible = true;
            this.cmbTopicDescription.DisplayMember = null;
            this.cmbTopicDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbTopicDescription.Location = new System.Drawing.Point(126, 0);
            this.cmbTopicDescription.Margin = new System.Windows.Forms.Padding(1, 0, 0, 1);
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
            this.cmbTopicDescription.Size = new System.Drawing.Size(317, 21);
            this.cmbTopicDescription.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbTopicDescription, true);
            this.presentationProvider.SetUseText(this.cmbTopicDescription, true);
            this.presentationProvider.SetUseToolTip(this.cmbTopicDescription, true);
            this.cmbTopicDescription.ValueMember = null;
            // 
            // lblTopicDescription
            // 
            this.lblTopicDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTopicDescription.AutoSize = true;
            this.lblTopicDescription.Location = new System.Drawing.Point(3, 5);
            this.lblTopicDescription.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblTopicDescription.MinimumSize = new System.Drawing.Size(125, 13);
            this.lblTopicDescription.Name = "lblTopicDescription";
            this.presentationProvider.SetPresentationFormat(this.lblTopicDescription, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblTopicDescription, "IndexMask.TopicRules");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblTopicDescription, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblTopicDescription.Size = new System.Drawing.Size(125, 13);
            this.lblTopicDescription.TabIndex = 0;
            this.lblTopicDescription.Text = "Beschreibung:";
            this.presentationProvider.SetUseImage(this.lblTopicDescription, true);
            this.presentationProvider.SetUseToolTip(this.lblTopicDescription, true);
            // 
            // panelReferenceNumber
            // 
            this.panelReferenceNumber.Controls.Add(this.tableLayoutReferenceNumber);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelReferenceNumber, true);
            this.panelReferenceNumber.Location = new System.Drawing.Point(0, 66);
            this.panelReferenceNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelReferenceNumber.Name = "panelReferenceNumber";
            this.presentationProvider.SetPresentationKey(this.panelReferenceNumber, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelReferenceNumber, null);
            this.panelReferenceNumber.Size = new System.Drawing.Size(480, 23);
            this.panelReferenceNumber.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.panelReferenceNumber, true);
            this.presentationProvider.SetUseText(this.panelReferenceNumber, true);
            this.presentationProvider.SetUseToolTip(this.panelReferenceNumber, true);
            // 
            // tableLayoutReferenceNumber
            // 
            this.tableLayoutReferenceNumber.AutoSize = true;
            this.tableLayoutReferenceNumber.ColumnCount = 5;
            this.tableLayoutReferenceNumber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutReferenceNumber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutReferenceNumber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutReferenceNumber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutReferenceNumber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutReferenceNumber.Controls.Add(this.btnDeleteReferenceNumber, 3, 0);
            this.tableLayoutReferenceNumber.Controls.Add(this.txtReferenceNumber, 0, 0);
            this.tableLayoutReferenceNumber.Controls.Add(this.btnBrowseReferenceNumbers, 2, 0);
            this.tableLayoutReferenceNumber.Controls.Add(this.lblReferenceNumber, 0, 0);
            this.tableLayoutReferenceNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutReferenceNumber.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutReferenceNumber.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutReferenceNumber.Name = "tableLayoutReferenceNumber";
            this.presentationProvider.SetPresentationKey(this.tableLayoutReferenceNumber, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.tableLayoutReferenceNumber, null);
            this.tableLayoutReferenceNumber.RowCount = 1;
            this.tableLayoutReferenceNumber.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutReferenceNumber.Size = new System.Drawing.Size(480, 23);
            this.tableLayoutReferenceNumber.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.tableLayoutReferenceNumber, true);
            this.presentationProvider.SetUseText(this.tableLayoutReferenceNumber, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutReferenceNumber, true);
            // 
            // btnDeleteReferenceNumber
            // 
            this.btnDeleteReferenceNumber.Image = global::Torderel.PeldeRel.DocTrayPlugIn.Presentation.Properties.Resources.Edit_Delete_Image;
            this.btnDeleteReferenceNumber.Location = new System.Drawing.Point(448, 0);
            this.btnDeleteReferenceNumber.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnDeleteReferenceNumber.Name = "btnDeleteReferenceNumber";
            this.markerProvider.SetNoteLinkText(this.btnDeleteReferenceNumber, "");
            this.markerProvider.SetNoteText(this.btnDeleteReferenceNumber, "");
            this.presentationProvider.SetPresentationKey(this.btnDeleteReferenceNumber, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnDeleteReferenceNumber, null);
            this.btnDeleteReferenceNumber.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteReferenceNumber.TabIndex = 4;
            this.toolTip.SetToolTip(this.btnDeleteReferenceNumber, "Zugeordnetes Aktenzeichen entfernen");
            this.btnDeleteReferenceNumber.UseVisualStyleBackColor = true;
            this.btnDeleteReferenceNumber.Click += new System.EventHandler(this.btnDeleteReferenceNumber_Click);
            // 
            // txtReferenceNumber
            // 
            this.txtReferenceNumber.Caption = "";
            this.txtReferenceNumber.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.txtReferenceNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtReferenceNumber.Location = new System.Drawing.Point(125, 0);
            this.txtReferenceNumber.Margin = new System.Windows.Forms.Padding(0);
            this.txtReferenceNumber.MinimumSize = new System.Drawing.Size(50, 22);
            this.txtReferenceNumber.Name = "txtReferenceNumber";
            this.markerProvider.SetNoteLinkText(this.txtReferenceNumber, "");
            this.markerProvider.SetNoteText(this.txtReferenceNumber, "");
            this.presentationProvider.SetPresentationKey(this.txtReferenceNumber, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtReferenceNumber, null);
            this.txtReferenceNumber.Size = new System.Drawing.Size(291, 22);
            this.txtReferenceNumber.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtReferenceNumber, true);
            this.presentationProvider.SetUseText(this.txtReferenceNumber, true);
            this.presentationProvider.SetUseToolTip(this.txtReferenceNumber, true);
            // 
            // btnBrowseReferenceNumbers
            // 
            this.btnBrowseReferenceNumbers.Location = new System.Drawing.Point(421, 0);
            this.btnBrowseReferenceNumbers.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowseReferenceNumbers.Name = "btnBrowseReferenceNumbers";
            this.markerProvider.SetNoteLinkText(this.btnBrowseReferenceNumbers, "");
            this.markerProvider.SetNoteText(this.btnBrowseReferenceNumbers, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseReferenceNumbers, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseReferenceNumbers, null);
            this.btnBrowseReferenceNumbers.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseReferenceNumbers.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnBrowseReferenceNumbers, "Aktenzeichen auswählen");
            this.presentationProvider.SetUseImage(this.btnBrowseReferenceNumbers, true);
            this.btnBrowseReferenceNumbers.UseVisualStyleBackColor = true;
            this.btnBrowseReferenceNumbers.Click += new System.EventHandler(this.btnBrowseReferenceNumbers_Click);
            // 
            // lblReferenceNumber
            // 
            this.lblReferenceNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReferenceNumber.AutoSize = true;
            this.lblReferenceNumber.Location = new System.Drawing.Point(3, 5);
            this.lblReferenceNumber.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblReferenceNumber.MinimumSize = new System.Drawing.Size(125, 13);
            this.lblReferenceNumber.Name = "lblReferenceNumber";
            this.presentationProvider.SetPresentationFormat(this.lblReferenceNumber, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblReferenceNumber, "IndexMask.ReferenceNumber");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblReferenceNumber, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblReferenceNumber.Size = new System.Drawing.Size(125, 13);
            this.lblReferenceNumber.TabIndex = 0;
            this.lblReferenceNumber.Text = "Aktenzeichen:";
            this.presentationProvider.SetUseImage(this.lblReferenceNumber, true);
            this.presentationProvider.SetUseToolTip(this.lblReferenceNumber, true);
            // 
            // panelDateOfInboundCommunication
            // 
            this.panelDateOfInboundCommunication.Controls.Add(this.tableLayoutDateOfInboundCommunication);
            this.panelDateOfInboundCommunication.Location = new System.Drawing.Point(0, 94);
            this.panelDateOfInboundCommunication.Margin = new System.Windows.Forms.Padding(0);
            this.panelDateOfInboundCommunication.Name = "panelDateOfInboundCommunication";
            this.presentationProvider.SetPresentationKey(this.panelDateOfInboundCommunication, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDateOfInboundCommunication, null);
            this.panelDateOfInboundCommunication.Size = new System.Drawing.Size(240, 23);
            this.panelDateOfInboundCommunication.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.panelDateOfInboundCommunication, true);
            this.presentationProvider.SetUseText(this.panelDateOfInboundCommunication, true);
            this.presentationProvider.SetUseToolTip(this.panelDateOfInboundCommunication, true);
            // 
            // tableLayoutDateOfInboundCommunication
            // 
            this.tableLayoutDateOfInboundCommunication.AutoSize = true;
            this.tableLayoutDateOfInboundCommunication.ColumnCount = 4;
            this.tableLayoutDateOfInboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutDateOfInboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutDateOfInboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutDateOfInboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutDateOfInboundCommunication.Controls.Add(this.dtDateOfInboundCommunication, 1, 0);
            this.tableLayoutDateOfInboundCommunication.Controls.Add(this.btnDateOfInboundCommunication, 2, 0);
            this.tableLayoutDateOfInboundCommunication.Controls.Add(this.lblDateOfInboundCommunication, 0, 0);
            this.tableLayoutDateOfInboundCommunication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutDateOfInboundCommunication.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutDateOfInboundCommunication.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutDateOfInboundCommunication.Name = "tableLayoutDateOfInboundCommunication";
            this.presentationProvider.SetPresentationKey(this.tableLayoutDateOfInboundCommunication, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.tableLayoutDateOfInboundCommunication, null);
            this.tableLayoutDateOfInboundCommunication.RowCount = 1;
            this.tableLayoutDateOfInboundCommunication.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutDateOfInboundCommunication.Size = new System.Drawing.Size(240, 23);
            this.tableLayoutDateOfInboundCommunication.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.tableLayoutDateOfInboundCommunication, true);
            this.presentationProvider.SetUseText(this.tableLayoutDateOfInboundCommunication, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutDateOfInboundCommunication, true);
            // 
            // dtDateOfInboundCommunication
            // 
            this.dtDateOfInboundCommunication.AutoSetCaption = false;
            this.dtDateOfInboundCommunication.Caption = "Posteingangsdatum:";
            this.dtDateOfInboundCommunication.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Right;
            this.dtDateOfInboundCommunication.CaptionPaddingX = 0;
            this.dtDateOfInboundCommunication.CaptionPaddingY = 0;
            this.dtDateOfInboundCommunication.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtDateOfInboundCommunication.Location = new System.Drawing.Point(125, 0);
            this.dtDateOfInboundCommunication.Margin = new System.Windows.Forms.Padding(0);
            this.dtDateOfInboundCommunication.MaxLength = 10;
            this.dtDateOfInboundCommunication.MinimumSize = new System.Drawing.Size(80, 22);
            this.dtDateOfInboundCommunication.Name = "dtDateOfInboundCommunication";
            this.markerProvider.SetNoteLinkText(this.dtDateOfInboundCommunication, "");
            this.markerProvider.SetNoteText(this.dtDateOfInboundCommunication, "");
            this.dtDateOfInboundCommunication.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Null;
            this.presentationProvider.SetPresentationKey(this.dtDateOfInboundCommunication, "IndexMask.DateOfInboundCommunication");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtDateOfInboundCommunication, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtDateOfInboundCommunication.Size = new System.Drawing.Size(80, 22);
            this.dtDateOfInboundCommunication.TabIndex = 1;
            this.dtDateOfInboundCommunication.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            // 
            // btnDateOfInboundCommunication
            // 
            this.btnDateOfInboundCommunication.Image = global::Torderel.PeldeRel.DocTrayPlugIn.Presentation.Properties.Resources.FI_Aktueller_Zeitraum_16x16;
            this.btnDateOfInboundCommunication.Location = new System.Drawing.Point(208, 0);
            this.btnDateOfInboundCommunication.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnDateOfInboundCommunication.Name = "btnDateOfInboundCommunication";
            this.markerProvider.SetNoteLinkText(this.btnDateOfInboundCommunication, "");
            this.markerProvider.SetNoteText(this.btnDateOfInboundCommunication, "");
            this.presentationProvider.SetPresentationKey(this.btnDateOfInboundCommunication, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnDateOfInboundCommunication, null);
            this.btnDateOfInboundCommunication.Size = new System.Drawing.Size(22, 22);
            this.btnDateOfInboundCommunication.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnDateOfInboundCommunication, "Heutiges Datum setzen");
            this.btnDateOfInboundCommunication.UseVisualStyleBackColor = true;
            this.btnDateOfInboundCommunication.Click += new System.EventHandler(this.btnDateOfInboundCommunication_Click);
            // 
            // lblDateOfInboundCommunication
            // 
            this.lblDateOfInboundCommunication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDateOfInboundCommunication.AutoSize = true;
            this.lblDateOfInboundCommunication.Location = new System.Drawing.Point(3, 5);
            this.lblDateOfInboundCommunication.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblDateOfInboundCommunication.MinimumSize = new System.Drawing.Size(125, 13);
            this.lblDateOfInboundCommunication.Name = "lblDateOfInboundCommunication";
            this.presentationProvider.SetPresentationFormat(this.lblDateOfInboundCommunication, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblDateOfInboundCommunication, "IndexMask.DateOfInboundCommunication");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblDateOfInboundCommunication, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblDateOfInboundCommunication.Size = new System.Drawing.Size(125, 13);
            this.lblDateOfInboundCommunication.TabIndex = 0;
            this.lblDateOfInboundCommunication.Text = "Posteingangsdatum:";
            this.presentationProvider.SetUseImage(this.lblDateOfInboundCommunication, true);
            this.presentationProvider.SetUseToolTip(this.lblDateOfInboundCommunication, true);
            // 
            // panelDocumentDate
            // 
            this.panelDocumentDate.Controls.Add(this.dtDocumentDate);
            this.panelDocumentDate.Location = new System.Drawing.Point(240, 94);
            this.panelDocumentDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelDocumentDate.Name = "panelDocumentDate";
            this.panelDocumentDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelDocumentDate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDocumentDate, null);
            this.panelDocumentDate.Size = new System.Drawing.Size(240, 23);
            this.panelDocumentDate.TabIndex = 3;
            this.presentationProvider.SetUseImage(this.panelDocumentDate, true);
            this.presentationProvider.SetUseText(this.panelDocumentDate, true);
            this.presentationProvider.SetUseToolTip(this.panelDocumentDate, true);
            // 
            // dtDocumentDate
            // 
            this.dtDocumentDate.AutoSetCaption = false;
            this.dtDocumentDate.Caption = "Dokumentdatum:";
            this.dtDocumentDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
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
            this.dtDocumentDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Null;
            this.presentationProvider.SetPresentationFormat(this.dtDocumentDate, "{0}:");
            this.presentationProvider.SetPresentationKey(this.dtDocumentDate, "IndexMask.DocumentDate");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtDocumentDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtDocumentDate.Size = new System.Drawing.Size(228, 22);
            this.dtDocumentDate.TabIndex = 2;
            this.dtDocumentDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            this.presentationProvider.SetUseText(this.dtDocumentDate, true);
            // 
            // panelDateOfOutboundCommunication
            // 
            this.panelDateOfOutboundCommunication.Controls.Add(this.tableLayoutDateOfOutboundCommunication);
            this.panelDateOfOutboundCommunication.Location = new System.Drawing.Point(0, 122);
            this.panelDateOfOutboundCommunication.Margin = new System.Windows.Forms.Padding(0);
            this.panelDateOfOutboundCommunication.Name = "panelDateOfOutboundCommunication";
            this.presentationProvider.SetPresentationKey(this.panelDateOfOutboundCommunication, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDateOfOutboundCommunication, null);
            this.panelDateOfOutboundCommunication.Size = new System.Drawing.Size(240, 23);
            this.panelDateOfOutboundCommunication.TabIndex = 4;
            this.presentationProvider.SetUseImage(this.panelDateOfOutboundCommunication, true);
            this.presentationProvider.SetUseText(this.panelDateOfOutboundCommunication, true);
            this.presentationProvider.SetUseToolTip(this.panelDateOfOutboundCommunication, true);
            // 
            // tableLayoutDateOfOutboundCommunication
            // 
            this.tableLayoutDateOfOutboundCommunication.AutoSize = true;
            this.tableLayoutDateOfOutboundCommunication.ColumnCount = 4;
            this.tableLayoutDateOfOutboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutDateOfOutboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutDateOfOutboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutDateOfOutboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutDateOfOutboundCommunication.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutDateOfOutboundCommunication.Controls.Add(this.dtDateOfOutboundCommunication, 1, 0);
            this.tableLayoutDateOfOutboundCommunication.Controls.Add(this.btnDateOfOutboundCommunication, 2, 0);
            this.tableLayoutDateOfOutboundCommunication.Controls.Add(this.lblDateOfOutboundCommunication, 0, 0);
            this.tableLayoutDateOfOutboundCommunication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutDateOfOutboundCommunication.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutDateOfOutboundCommunication.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutDateOfOutboundCommunication.Name = "tableLayoutDateOfOutboundCommunication";
            this.presentationProvider.SetPresentationKey(this.tableLayoutDateOfOutboundCommunication, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.tableLayoutDateOfOutboundCommunication, null);
            this.tableLayoutDateOfOutboundCommunication.RowCount = 1;
            this.tableLayoutDateOfOutboundCommunication.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutDateOfOutboundCommunication.Size = new System.Drawing.Size(240, 23);
            this.tableLayoutDateOfOutboundCommunication.TabIndex = 3;
            this.presentationProvider.SetUseImage(this.tableLayoutDateOfOutboundCommunication, true);
            this.presentationProvider.SetUseText(this.tableLayoutDateOfOutboundCommunication, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutDateOfOutboundCommunication, true);
            // 
            // dtDateOfOutboundCommunication
            // 
            this.dtDateOfOutboundCommunication.AutoSetCaption = false;
            this.dtDateOfOutboundCommunication.Caption = "Posteingangsdatum:";
            this.dtDateOfOutboundCommunication.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.dtDateOfOutboundCommunication.CaptionPaddingX = 0;
            this.dtDateOfOutboundCommunication.CaptionPaddingY = 0;
            this.dtDateOfOutboundCommunication.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtDateOfOutboundCommunication.Location = new System.Drawing.Point(125, 0);
            this.dtDateOfOutboundCommunication.Margin = new System.Windows.Forms.Padding(0);
            this.dtDateOfOutboundCommunication.MaxLength = 10;
            this.dtDateOfOutboundCommunication.MinimumSize = new System.Drawing.Size(80, 22);
            this.dtDateOfOutboundCommunication.Name = "dtDateOfInboundCommunication";
            this.markerProvider.SetNoteLinkText(this.dtDateOfOutboundCommunication, "");
            this.markerProvider.SetNoteText(this.dtDateOfOutboundCommunication, "");
            this.dtDateOfOutboundCommunication.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Null;
            this.presentationProvider.SetPresentationKey(this.dtDateOfOutboundCommunication, "IndexMask.DateOfOutboundCommunication");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtDateOfOutboundCommunication, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtDateOfOutboundCommunication.Size = new System.Drawing.Size(80, 22);
            this.dtDateOfOutboundCommunication.TabIndex = 1;
            this.dtDateOfOutboundCommunication.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            // 
            // btnDateOfOutboundCommunication
            // 
            this.btnDateOfOutboundCommunication.Image = global::Torderel.PeldeRel.DocTrayPlugIn.Presentation.Properties.Resources.FI_Aktueller_Zeitraum_16x16;
            this.btnDateOfOutboundCommunication.Location = new System.Drawing.Point(208, 0);
            this.btnDateOfOutboundCommunication.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnDateOfOutboundCommunication.Name = "btnDateOfOutboundCommunication";
            this.markerProvider.SetNoteLinkText(this.btnDateOfOutboundCommunication, "");
            this.markerProvider.SetNoteText(this.btnDateOfOutboundCommunication, "");
            this.presentationProvider.SetPresentationKey(this.btnDateOfOutboundCommunication, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnDateOfOutboundCommunication, null);
            this.btnDateOfOutboundCommunication.Size = new System.Drawing.Size(22, 22);
            this.btnDateOfOutboundCommunication.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnDateOfOutboundCommunication, "Heutiges Datum setzen");
            this.btnDateOfOutboundCommunication.UseVisualStyleBackColor = true;
            this.btnDateOfOutboundCommunication.Click += new System.EventHandler(this.btnDateOfOutboundCommunication_Click);
            // 
            // lblDateOfOutboundCommunication
            // 
            this.lblDateOfOutboundCommunication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDateOfOutboundCommunication.AutoSize = true;
            this.lblDateOfOutboundCommunication.Location = new System.Drawing.Point(3, 5);
            this.lblDateOfOutboundCommunication.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblDateOfOutboundCommunication.MinimumSize = new System.Drawing.Size(125, 13);
            this.lblDateOfOutboundCommunication.Name = "lblDateOfOutboundCommunication";
            this.presentationProvider.SetPresentationFormat(this.lblDateOfOutboundCommunication, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblDateOfOutboundCommunication, "IndexMask.DateOfOutboundCommunication");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblDateOfOutboundCommunication, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblDateOfOutboundCommunication.Size = new System.Drawing.Size(125, 13);
            this.lblDateOfOutboundCommunication.TabIndex = 0;
            this.lblDateOfOutboundCommunication.Text = "Postausgangsdatum:";
            this.presentationProvider.SetUseImage(this.lblDateOfOutboundCommunication, true);
            this.presentationProvider.SetUseToolTip(this.lblDateOfOutboundCommunication, true);
            // 
            // panelReminderDate
            // 
            this.panelReminderDate.Controls.Add(this.dtReminderDate);
            this.panelReminderDate.Location = new System.Drawing.Point(240, 122);
            this.panelReminderDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelReminderDate.Name = "panelReminderDate";
            this.panelReminderDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelReminderDate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelReminderDate, null);
            this.panelReminderDate.Size = new System.Drawing.Size(240, 23);
            this.panelReminderDate.TabIndex = 5;
            this.presentationProvider.SetUseImage(this.panelReminderDate, true);
            this.presentationProvider.SetUseText(this.panelReminderDate, true);
            this.presentationProvider.SetUseToolTip(this.panelReminderDate, true);
            // 
            // dtReminderDate
            // 
            this.dtReminderDate.AutoSetCaption = false;
            this.dtReminderDate.Caption = "Wiedervorlagedatum:";
            this.dtReminderDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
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
            this.dtReminderDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Null;
            this.presentationProvider.SetPresentationFormat(this.dtReminderDate, "{0}:");
            this.presentationProvider.SetPresentationKey(this.dtReminderDate, "IndexMask.ReminderDate");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtReminderDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtReminderDate.Size = new System.Drawing.Size(228, 22);
            this.dtReminderDate.TabIndex = 2;
            this.dtReminderDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            this.presentationProvider.SetUseText(this.dtReminderDate, true);
            // 
            // panelArea
            // 
            this.panelArea.Controls.Add(this.btnBrowseAblageRahmenInfo);
            this.panelArea.Controls.Add(this.cmbArea);
            this.panelArea.Controls.Add(this.lblArea);
            this.panelArea.Location = new System.Drawing.Point(0, 150);
            this.panelArea.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelArea.Name = "panelArea";
            this.presentationProvider.SetPresentationKey(this.panelArea, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelArea, null);
            this.panelArea.Size = new System.Drawing.Size(480, 23);
            this.panelArea.TabIndex = 6;
            this.presentationProvider.SetUseImage(this.panelArea, true);
            this.presentationProvider.SetUseText(this.panelArea, true);
            this.presentationProvider.SetUseToolTip(this.panelArea, true);
            // 
            // btnBrowseAblageRahmenInfo
            // 
            this.btnBrowseAblageRahmenInfo.Image = global::Torderel.PeldeRel.DocTrayPlugIn.Presentation.Properties.Resources.FI_Information_16x16;
            this.btnBrowseAblageRahmenInfo.Location = new System.Drawing.Point(448, 1);
            this.btnBrowseAblageRahmenInfo.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowseAblageRahmenInfo.Name = "btnBrowseAblageRahmenInfo";
            this.markerProvider.SetNoteLinkText(this.btnBrowseAblageRahmenInfo, "");
            this.markerProvider.SetNoteText(this.btnBrowseAblageRahmenInfo, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseAblageRahmenInfo, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseAblageRahmenInfo, null);
            this.btnBrowseAblageRahmenInfo.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseAblageRahmenInfo.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnBrowseAblageRahmenInfo, "Ablagerahmenplan Info anzeigen");
            this.btnBrowseAblageRahmenInfo.UseVisualStyleBackColor = true;
            this.btnBrowseAblageRahmenInfo.Click += new System.EventHandler(this.btnBrowseAblageRahmenInfo_Click);
            // 
            // cmbArea
            // 
            this.cmbArea.AccessibleName = "ExtendedGridComboBox";
            this.cmbArea.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbArea.AutoComplete = false;
            this.cmbArea.DisplayMember = null;
            this.cmbArea.Location = new System.Drawing.Point(125, 1);
            this.cmbArea.Margin = new System.Windows.Forms.Padding(0);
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
            this.cmbArea.Size = new System.Drawing.Size(318, 21);
            this.cmbArea.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbArea, true);
            this.presentationProvider.SetUseText(this.cmbArea, true);
            this.presentationProvider.SetUseToolTip(this.cmbArea, true);
            this.cmbArea.ValueMember = null;
            // 
            // lblArea
            // 
            this.lblArea.AutoSize = true;
            this.lblArea.Location = new System.Drawing.Point(2, 5);
            this.lblArea.Name = "lblArea";
            this.presentationProvider.SetPresentationFormat(this.lblArea, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblArea, "IndexMask.Area");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblArea, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblArea.Size = new System.Drawing.Size(46, 13);
            this.lblArea.TabIndex = 0;
            this.lblArea.Text = "Bereich:";
            this.presentationProvider.SetUseImage(this.lblArea, true);
            this.presentationProvider.SetUseText(this.lblArea, true);
            this.presentationProvider.SetUseToolTip(this.lblArea, true);
            // 
            // panelFolder
            // 
            this.panelFolder.Controls.Add(this.lblFolder);
            this.panelFolder.Controls.Add(this.cmbFolder);
            this.panelFolder.Location = new System.Drawing.Point(0, 178);
            this.panelFolder.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelFolder.Name = "panelFolder";
            this.panelFolder.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.presentationProvider.SetPresentationKey(this.panelFolder, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelFolder, null);
            this.panelFolder.Size = new System.Drawing.Size(480, 23);
            this.panelFolder.TabIndex = 7;
            this.presentationProvider.SetUseImage(this.panelFolder, true);
            this.presentationProvider.SetUseText(this.panelFolder, true);
            this.presentationProvider.SetUseToolTip(this.panelFolder, true);
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(2, 5);
            this.lblFolder.Name = "lblFolder";
            this.presentationProvider.SetPresentationFormat(this.lblFolder, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblFolder, "IndexMask.Folder");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblFolder, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblFolder.Size = new System.Drawing.Size(42, 13);
            this.lblFolder.TabIndex = 1;
            this.lblFolder.Text = "Ordner:";
            this.presentationProvider.SetUseImage(this.lblFolder, true);
            this.presentationProvider.SetUseText(this.lblFolder, true);
            this.presentationProvider.SetUseToolTip(this.lblFolder, true);
            // 
            // cmbFolder
            // 
            this.cmbFolder.AccessibleName = "ExtendedGridComboBox";
            this.cmbFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbFolder.AutoComplete = false;
            this.cmbFolder.DisplayMember = null;
            this.cmbFolder.Location = new System.Drawing.Point(125, 1);
            this.cmbFolder.Margin = new System.Windows.Forms.Padding(0);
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
            this.cmbFolder.Size = new System.Drawing.Size(343, 21);
            this.cmbFolder.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.cmbFolder, true);
            this.presentationProvider.SetUseText(this.cmbFolder, true);
            this.presentationProvider.SetUseToolTip(this.cmbFolder, true);
            this.cmbFolder.ValueMember = null;
            // 
            // panelRegister
            // 
            this.panelRegister.Controls.Add(this.lblRegister);
            this.panelRegister.Controls.Add(this.cmbRegister);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelRegister, true);
            this.panelRegister.Location = new System.Drawing.Point(0, 206);
            this.panelRegister.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelRegister.Name = "panelRegister";
            this.panelRegister.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelRegister, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelRegister, null);
            this.panelRegister.Size = new System.Drawing.Size(480, 23);
            this.panelRegister.TabIndex = 8;
            this.presentationProvider.SetUseImage(this.panelRegister, true);
            this.presentationProvider.SetUseText(this.panelRegister, true);
            this.presentationProvider.SetUseToolTip(this.panelRegister, true);
            // 
            // lblRegister
            // 
            this.lblRegister.AutoSize = true;
            this.lblRegister.Location = new System.Drawing.Point(2, 5);
            this.lblRegister.Name = "lblRegister";
            this.presentationProvider.SetPresentationFormat(this.lblRegister, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblRegister, "IndexMask.Register");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblRegister, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblRegister.Size = new System.Drawing.Size(49, 13);
            this.lblRegister.TabIndex = 2;
            this.lblRegister.Text = "Register:";
            this.presentationProvider.SetUseImage(this.lblRegister, true);
            this.presentationProvider.SetUseText(this.lblRegister, true);
            this.presentationProvider.SetUseToolTip(this.lblRegister, true);
            // 
            // cmbRegister
            // 
            this.cmbRegister.AccessibleName = "ExtendedGridComboBox";
            this.cmbRegister.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbRegister.AutoComplete = false;
            this.cmbRegister.DisplayMember = null;
            this.cmbRegister.Location = new System.Drawing.Point(125, 1);
            this.cmbRegister.Margin = new System.Windows.Forms.Padding(0);
            this.cmbRegister.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbRegister.Name = "cmbRegister";
            this.markerProvider.SetNoteLinkText(this.cmbRegister, "");
            this.markerProvider.SetNoteText(this.cmbRegister, "");
            this.cmbRegister.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbRegister, "IndexMask.SelectedRegister");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbRegister, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbRegister.SelectedItem = null;
            this.cmbRegister.SelectedRow = null;
            this.cmbRegister.SelectedValue = null;
            this.cmbRegister.Size = new System.Drawing.Size(343, 21);
            this.cmbRegister.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.cmbRegister, true);
            this.presentationProvider.SetUseText(this.cmbRegister, true);
            this.presentationProvider.SetUseToolTip(this.cmbRegister, true);
            this.cmbRegister.ValueMember = null;
            // 
            // panelTopic
            // 
            this.panelTopic.Controls.Add(this.txtTopic);
            this.panelTopic.Controls.Add(this.cmbTopic);
            this.panelTopic.Controls.Add(this.lblTopic);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelTopic, true);
            this.panelTopic.Location = new System.Drawing.Point(0, 234);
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
            this.txtTopic.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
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
            this.txtTopic.Size = new System.Drawing.Size(466, 22);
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
            this.cmbTopic.Margin = new System.Windows.Forms.Padding(0);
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
            this.cmbTopic.TabIndex = 1;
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
            // panelPerson
            // 
            this.panelPerson.Controls.Add(this.btnBrowsePerson);
            this.panelPerson.Controls.Add(this.cmbPerson);
            this.panelPerson.Controls.Add(this.lblPerson);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelPerson, true);
            this.panelPerson.Location = new System.Drawing.Point(0, 262);
            this.panelPerson.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelPerson.Name = "panelPerson";
            this.presentationProvider.SetPresentationKey(this.panelPerson, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelPerson, null);
            this.panelPerson.Size = new System.Drawing.Size(479, 23);
            this.panelPerson.TabIndex = 10;
            this.presentationProvider.SetUseImage(this.panelPerson, true);
            this.presentationProvider.SetUseText(this.panelPerson, true);
            this.presentationProvider.SetUseToolTip(this.panelPerson, true);
            // 
            // btnBrowsePerson
            // 
            this.btnBrowsePerson.Location = new System.Drawing.Point(448, 1);
            this.btnBrowsePerson.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowsePerson.Name = "btnBrowsePerson";
            this.markerProvider.SetNoteLinkText(this.btnBrowsePerson, "");
            this.markerProvider.SetNoteText(this.btnBrowsePerson, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowsePerson, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowsePerson, null);
            this.btnBrowsePerson.Size = new System.Drawing.Size(22, 22);
            this.btnBrowsePerson.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnBrowsePerson, "Person auswählen");
            this.presentationProvider.SetUseImage(this.btnBrowsePerson, true);
            this.btnBrowsePerson.UseVisualStyleBackColor = true;
            this.btnBrowsePerson.Click += new System.EventHandler(this.btnBrowsePerson_Click);
            // 
            // cmbPerson
            // 
            this.cmbPerson.AccessibleName = "ExtendedGridComboBox";
            this.cmbPerson.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbPerson.AutoComplete = false;
            this.cmbPerson.ColumnHeadersVisible = true;
            this.cmbPerson.DisplayMember = null;
            this.cmbPerson.Location = new System.Drawing.Point(125, 1);
            this.cmbPerson.Margin = new System.Windows.Forms.Padding(0);
            this.cmbPerson.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbPerson.Name = "cmbPerson";
            this.markerProvider.SetNoteLinkText(this.cmbPerson, "");
            this.markerProvider.SetNoteText(this.cmbPerson, "");
            this.cmbPerson.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbPerson, "IndexMask.Person");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbPerson, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbPerson.SelectedItem = null;
            this.cmbPerson.SelectedRow = null;
            this.cmbPerson.SelectedValue = null;
            this.cmbPerson.Size = new System.Drawing.Size(318, 21);
            this.cmbPerson.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbPerson, true);
            this.presentationProvider.SetUseText(this.cmbPerson, true);
            this.presentationProvider.SetUseToolTip(this.cmbPerson, true);
            this.cmbPerson.ValueMember = null;
            // 
            // lblPerson
            // 
            this.lblPerson.AutoSize = true;
            this.lblPerson.Location = new System.Drawing.Point(0, 5);
            this.lblPerson.Name = "lblPerson";
            this.lblPerson.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.lblPerson, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblPerson, "IndexMask.Person");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblPerson, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblPerson.Size = new System.Drawing.Size(45, 13);
            this.lblPerson.TabIndex = 0;
            this.lblPerson.Text = "Person:";
            this.presentationProvider.SetUseImage(this.lblPerson, true);
            this.presentationProvider.SetUseToolTip(this.lblPerson, true);
            // 
            // panelCourseOfLecture
            // 
            this.panelCourseOfLecture.Controls.Add(this.btnBrowseCourseOfLecture);
            this.panelCourseOfLecture.Controls.Add(this.lblCourseOfLecture);
            this.panelCourseOfLecture.Controls.Add(this.cmbCourseOfLecture);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelCourseOfLecture, true);
            this.panelCourseOfLecture.Location = new System.Drawing.Point(0, 290);
            this.panelCourseOfLecture.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelCourseOfLecture.Name = "panelCourseOfLecture";
            this.presentationProvider.SetPresentationKey(this.panelCourseOfLecture, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelCourseOfLecture, null);
            this.panelCourseOfLecture.Size = new System.Drawing.Size(480, 23);
            this.panelCourseOfLecture.TabIndex = 11;
            this.presentationProvider.SetUseImage(this.panelCourseOfLecture, true);
            this.presentationProvider.SetUseText(this.panelCourseOfLecture, true);
            this.presentationProvider.SetUseToolTip(this.panelCourseOfLecture, true);
            // 
            // btnBrowseCourseOfLecture
            // 
            this.btnBrowseCourseOfLecture.Location = new System.Drawing.Point(448, 1);
            this.btnBrowseCourseOfLecture.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowseCourseOfLecture.Name = "btnBrowseCourseOfLecture";
            this.markerProvider.SetNoteLinkText(this.btnBrowseCourseOfLecture, "");
            this.markerProvider.SetNoteText(this.btnBrowseCourseOfLecture, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseCourseOfLecture, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseCourseOfLecture, null);
            this.btnBrowseCourseOfLecture.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseCourseOfLecture.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnBrowseCourseOfLecture, "Lehrgang auswählen");
            this.presentationProvider.SetUseImage(this.btnBrowseCourseOfLecture, true);
            this.btnBrowseCourseOfLecture.UseVisualStyleBackColor = true;
            this.btnBrowseCourseOfLecture.Click += new System.EventHandler(this.btnBrowseCourseOfLecture_Click);
            // 
            // lblCourseOfLecture
            // 
            this.lblCourseOfLecture.AutoSize = true;
            this.lblCourseOfLecture.Location = new System.Drawing.Point(2, 5);
            this.lblCourseOfLecture.Name = "lblCourseOfLecture";
            this.presentationProvider.SetPresentationFormat(this.lblCourseOfLecture, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblCourseOfLecture, "IndexMask.CourseOfLecture");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblCourseOfLecture, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblCourseOfLecture.Size = new System.Drawing.Size(55, 13);
            this.lblCourseOfLecture.TabIndex = 0;
            this.lblCourseOfLecture.Text = "Lehrgang:";
            this.presentationProvider.SetUseImage(this.lblCourseOfLecture, true);
            this.presentationProvider.SetUseToolTip(this.lblCourseOfLecture, true);
            // 
            // cmbCourseOfLecture
            // 
            this.cmbCourseOfLecture.AccessibleName = "ExtendedGridComboBox";
            this.cmbCourseOfLecture.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbCourseOfLecture.AutoComplete = false;
            this.cmbCourseOfLecture.ColumnHeadersVisible = true;
            this.cmbCourseOfLecture.DisplayMember = null;
            this.cmbCourseOfLecture.Location = new System.Drawing.Point(125, 1);
            this.cmbCourseOfLecture.Margin = new System.Windows.Forms.Padding(0);
            this.cmbCourseOfLecture.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbCourseOfLecture.Name = "cmbCourseOfLecture";
            this.markerProvider.SetNoteLinkText(this.cmbCourseOfLecture, "");
            this.markerProvider.SetNoteText(this.cmbCourseOfLecture, "");
            this.cmbCourseOfLecture.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbCourseOfLecture, "IndexMask.CourseOfLecture");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbCourseOfLecture, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbCourseOfLecture.SelectedItem = null;
            this.cmbCourseOfLecture.SelectedRow = null;
            this.cmbCourseOfLecture.SelectedValue = null;
            this.cmbCourseOfLecture.Size = new System.Drawing.Size(318, 21);
            this.cmbCourseOfLecture.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbCourseOfLecture, true);
            this.presentationProvider.SetUseText(this.cmbCourseOfLecture, true);
            this.presentationProvider.SetUseToolTip(this.cmbCourseOfLecture, true);
            this.cmbCourseOfLecture.ValueMember = null;
            // 
            // panelDocumentState
            // 
            this.panelDocumentState.Controls.Add(this.cmbDocumentState);
            this.panelDocumentState.Controls.Add(this.lblDocumentState);
            this.panelDocumentState.Location = new System.Drawing.Point(0, 318);
            this.panelDocumentState.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelDocumentState.Name = "panelDocumentState";
            this.panelDocumentState.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.presentationProvider.SetPresentationKey(this.panelDocumentState, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDocumentState, null);
            this.panelDocumentState.Size = new System.Drawing.Size(240, 23);
            this.panelDocumentState.TabIndex = 12;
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
            this.cmbDocumentState.Margin = new System.Windows.Forms.Padding(0);
            this.cmbDocumentState.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbDocumentState.Name = "cmbDocumentState";
            this.markerProvider.SetNoteLinkText(this.cmbDocumentState, "");
            this.markerProvider.SetNoteText(this.cmbDocumentState, "");
            this.cmbDocumentState.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbDocumentState, "AssociationMask.DocumentState");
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
            this.presentationProvider.SetPresentationKey(this.lblDocumentState, "AssociationMask.DocumentState");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblDocumentState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblDocumentState.Size = new System.Drawing.Size(87, 13);
            this.lblDocumentState.TabIndex = 0;
            this.lblDocumentState.Text = "Dokumentstatus:";
            this.presentationProvider.SetUseImage(this.lblDocumentState, true);
            this.presentationProvider.SetUseText(this.lblDocumentState, true);
            this.presentationProvider.SetUseToolTip(this.lblDocumentState, true);
            // 
            // panelPriority
            // 
            this.panelPriority.Controls.Add(this.cmbPriority);
            this.panelPriority.Controls.Add(this.lblPriority);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelPriority, true);
            this.panelPriority.Location = new System.Drawing.Point(240, 318);
            this.panelPriority.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelPriority.Name = "panelPriority";
            this.presentationProvider.SetPresentationKey(this.panelPriority, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelPriority, null);
            this.panelPriority.Size = new System.Drawing.Size(240, 23);
            this.panelPriority.TabIndex = 13;
            this.presentationProvider.SetUseImage(this.panelPriority, true);
            this.presentationProvider.SetUseText(this.panelPriority, true);
            this.presentationProvider.SetUseToolTip(this.panelPriority, true);
            // 
            // cmbPriority
            // 
            this.cmbPriority.AccessibleName = "ExtendedGridComboBox";
            this.cmbPriority.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbPriority.AutoComplete = false;
            this.cmbPriority.DisplayMember = null;
            this.cmbPriority.Location = new System.Drawing.Point(125, 0);
            this.cmbPriority.Margin = new System.Windows.Forms.Padding(0);
            this.cmbPriority.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbPriority.Name = "cmbPriority";
            this.markerProvider.SetNoteLinkText(this.cmbPriority, "");
            this.markerProvider.SetNoteText(this.cmbPriority, "");
            this.cmbPriority.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbPriority, "IndexMask.Priority");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbPriority, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbPriority.SelectedItem = null;
            this.cmbPriority.SelectedRow = null;
            this.cmbPriority.SelectedValue = null;
            this.cmbPriority.Size = new System.Drawing.Size(105, 21);
            this.cmbPriority.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbPriority, true);
            this.cmbPriority.ValueMember = null;
            // 
            // lblPriority
            // 
            this.lblPriority.AutoSize = true;
            this.lblPriority.Location = new System.Drawing.Point(2, 5);
            this.lblPriority.Name = "lblPriority";
            this.presentationProvider.SetPresentationFormat(this.lblPriority, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblPriority, "IndexMask.Priority");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblPriority, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblPriority.Size = new System.Drawing.Size(45, 13);
            this.lblPriority.TabIndex = 0;
            this.lblPriority.Text = "Priorität:";
            this.presentationProvider.SetUseImage(this.lblPriority, true);
            this.presentationProvider.SetUseToolTip(this.lblPriority, true);
            // 
            // panelResponsible
            // 
            this.panelResponsible.Controls.Add(this.cmbResponsible);
            this.panelResponsible.Controls.Add(this.lblResponsible);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelResponsible, true);
            this.panelResponsible.Location = new System.Drawing.Point(0, 346);
            this.panelResponsible.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelResponsible.Name = "panelResponsible";
            this.presentationProvider.SetPresentationKey(this.panelResponsible, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelResponsible, null);
            this.panelResponsible.Size = new System.Drawing.Size(480, 23);
            this.panelResponsible.TabIndex = 14;
            this.presentationProvider.SetUseImage(this.panelResponsible, true);
            this.presentationProvider.SetUseText(this.panelResponsible, true);
            this.presentationProvider.SetUseToolTip(this.panelResponsible, true);
            // 
            // cmbResponsible
            // 
            this.cmbResponsible.AccessibleName = "ExtendedGridComboBox";
            this.cmbResponsible.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbResponsible.AutoComplete = false;
            this.cmbResponsible.DisplayMember = null;
            this.cmbResponsible.Location = new System.Drawing.Point(125, 1);
            this.cmbResponsible.Margin = new System.Windows.Forms.Padding(0);
            this.cmbResponsible.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbResponsible.Name = "cmbResponsible";
            this.markerProvider.SetNoteLinkText(this.cmbResponsible, "");
            this.markerProvider.SetNoteText(this.cmbResponsible, "");
            this.cmbResponsible.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbResponsible, "AssociationMask.Responsible");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbResponsible, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbResponsible.SelectedItem = null;
            this.cmbResponsible.SelectedRow = null;
            this.cmbResponsible.SelectedValue = null;
            this.cmbResponsible.Size = new System.Drawing.Size(343, 21);
            this.cmbResponsible.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbResponsible, true);
            this.presentationProvider.SetUseToolTip(this.cmbResponsible, true);
            this.cmbResponsible.ValueMember = null;
            // 
            // lblResponsible
            // 
            this.lblResponsible.AutoSize = true;
            this.lblResponsible.Location = new System.Drawing.Point(2, 5);
            this.lblResponsible.Name = "lblResponsible";
            this.presentationProvider.SetPresentationFormat(this.lblResponsible, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblResponsible, "AssociationMask.Responsible");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblResponsible, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblResponsible.Size = new System.Drawing.Size(51, 13);
            this.lblResponsible.TabIndex = 0;
            this.lblResponsible.Text = "Erlediger:";
            this.presentationProvider.SetUseImage(this.lblResponsible, true);
            this.presentationProvider.SetUseToolTip(this.lblResponsible, true);
            // 
            // panelNoticeEmployees
            // 
            this.panelNoticeEmployees.Controls.Add(this.txtNoticeEmployee);
            this.panelNoticeEmployees.Controls.Add(this.btnBrowseNoticeEmployee);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelNoticeEmployees, true);
            this.panelNoticeEmployees.Location = new System.Drawing.Point(0, 374);
            this.panelNoticeEmployees.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelNoticeEmployees.Name = "panelNoticeEmployees";
            this.presentationProvider.SetPresentationKey(this.panelNoticeEmployees, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelNoticeEmployees, null);
            this.panelNoticeEmployees.Size = new System.Drawing.Size(480, 23);
            this.panelNoticeEmployees.TabIndex = 15;
            this.presentationProvider.SetUseImage(this.panelNoticeEmployees, true);
            this.presentationProvider.SetUseText(this.panelNoticeEmployees, true);
            this.presentationProvider.SetUseToolTip(this.panelNoticeEmployees, true);
            // 
            // txtNoticeEmployee
            // 
            this.txtNoticeEmployee.AutoSetCaption = false;
            this.txtNoticeEmployee.AutoSetTextAlign = false;
            this.txtNoticeEmployee.Caption = "Zur Kenntnis:";
            this.txtNoticeEmployee.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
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
            this.btnBrowseNoticeEmployee.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowseNoticeEmployee.Name = "btnBrowseNoticeEmployee";
            this.markerProvider.SetNoteLinkText(this.btnBrowseNoticeEmployee, "");
            this.markerProvider.SetNoteText(this.btnBrowseNoticeEmployee, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseNoticeEmployee, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseNoticeEmployee, null);
            this.btnBrowseNoticeEmployee.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseNoticeEmployee.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnBrowseNoticeEmployee, "Benutzer auswählen, die das Dokument zur Kenntnis erhalten");
            this.presentationProvider.SetUseImage(this.btnBrowseNoticeEmployee, true);
            this.btnBrowseNoticeEmployee.UseVisualStyleBackColor = true;
            this.btnBrowseNoticeEmployee.Click += new System.EventHandler(this.btnBrowseNoticeEmployee_Click);
            // 
            // panelNote
            // 
            this.panelNote.Controls.Add(this.txtNote);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelNote, true);
            this.panelNote.Location = new System.Drawing.Point(0, 402);
            this.panelNote.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelNote.Name = "panelNote";
            this.panelNote.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelNote, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelNote, null);
            this.panelNote.Size = new System.Drawing.Size(480, 35);
            this.panelNote.TabIndex = 16;
            this.presentationProvider.SetUseImage(this.panelNote, true);
            this.presentationProvider.SetUseText(this.panelNote, true);
            this.presentationProvider.SetUseToolTip(this.panelNote, true);
            // 
            // txtNote
            // 
            this.txtNote.AutoSetCaption = false;
            this.txtNote.Caption = "Bemerkung:";
            this.txtNote.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtNote.CaptionWidth = 107;
            this.txtNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNote.Location = new System.Drawing.Point(2, 0);
            this.txtNote.MinimumSize = new System.Drawing.Size(400, 35);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.markerProvider.SetNoteLinkText(this.txtNote, "");
            this.markerProvider.SetNoteText(this.txtNote, "");
            this.presentationProvider.SetPresentationFormat(this.txtNote, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtNote, "AssociationMask.Note");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtNote, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNote.Size = new System.Drawing.Size(468, 35);
            this.txtNote.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.txtNote, true);
            this.presentationProvider.SetUseToolTip(this.txtNote, true);
            // 
            // panelAuthor
            // 
            this.panelAuthor.Controls.Add(this.lblAuthor);
            this.panelAuthor.Controls.Add(this.cmbAuthor);
            this.panelAuthor.Location = new System.Drawing.Point(0, 442);
            this.panelAuthor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelAuthor.Name = "panelAuthor";
            this.presentationProvider.SetPresentationKey(this.panelAuthor, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelAuthor, null);
            this.panelAuthor.Size = new System.Drawing.Size(479, 23);
            this.panelAuthor.TabIndex = 17;
            this.presentationProvider.SetUseImage(this.panelAuthor, true);
            this.presentationProvider.SetUseText(this.panelAuthor, true);
            this.presentationProvider.SetUseToolTip(this.panelAuthor, true);
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Location = new System.Drawing.Point(2, 5);
            this.lblAuthor.Name = "lblAuthor";
            this.presentationProvider.SetPresentationFormat(this.lblAuthor, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblAuthor, "IndexMask.Author");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblAuthor, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblAuthor.Size = new System.Drawing.Size(35, 13);
            this.lblAuthor.TabIndex = 0;
            this.lblAuthor.Text = "Autor:";
            this.presentationProvider.SetUseImage(this.lblAuthor, true);
            this.presentationProvider.SetUseToolTip(this.lblAuthor, true);
            // 
            // cmbAuthor
            // 
            this.cmbAuthor.AccessibleName = "ExtendedGridComboBox";
            this.cmbAuthor.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbAuthor.AutoComplete = false;
            this.cmbAuthor.DisplayMember = null;
            this.cmbAuthor.Location = new System.Drawing.Point(125, 1);
            this.cmbAuthor.Margin = new System.Windows.Forms.Padding(0);
            this.cmbAuthor.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbAuthor.Name = "cmbAuthor";
            this.markerProvider.SetNoteLinkText(this.cmbAuthor, "");
            this.markerProvider.SetNoteText(this.cmbAuthor, "");
            this.cmbAuthor.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbAuthor, "IndexMask.Author");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbAuthor, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbAuthor.SelectedItem = null;
            this.cmbAuthor.SelectedRow = null;
            this.cmbAuthor.SelectedValue = null;
            this.cmbAuthor.Size = new System.Drawing.Size(343, 21);
            this.cmbAuthor.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbAuthor, true);
            this.cmbAuthor.ValueMember = null;
            // 
            // panelOccasion
            // 
            this.panelOccasion.Controls.Add(this.btnBrowseOccassion);
            this.panelOccasion.Controls.Add(this.lblOccasion);
            this.panelOccasion.Controls.Add(this.cmbOccasion);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelOccasion, true);
            this.panelOccasion.Location = new System.Drawing.Point(0, 498);
            this.panelOccasion.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelOccasion.Name = "panelOccasion";
            this.presentationProvider.SetPresentationKey(this.panelOccasion, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelOccasion, null);
            this.panelOccasion.Size = new System.Drawing.Size(480, 23);
            this.panelOccasion.TabIndex = 19;
            this.presentationProvider.SetUseImage(this.panelOccasion, true);
            this.presentationProvider.SetUseText(this.panelOccasion, true);
            this.presentationProvider.SetUseToolTip(this.panelOccasion, true);
            // 
            // btnBrowseOccassion
            // 
            this.btnBrowseOccassion.Location = new System.Drawing.Point(448, 1);
            this.btnBrowseOccassion.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnBrowseOccassion.Name = "btnBrowseOccassion";
            this.markerProvider.SetNoteLinkText(this.btnBrowseOccassion, "");
            this.markerProvider.SetNoteText(this.btnBrowseOccassion, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseOccassion, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseOccassion, null);
            this.btnBrowseOccassion.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseOccassion.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnBrowseOccassion, "Ereignis auswählen");
            this.presentationProvider.SetUseImage(this.btnBrowseOccassion, true);
            this.btnBrowseOccassion.UseVisualStyleBackColor = true;
            this.btnBrowseOccassion.Click += new System.EventHandler(this.btnBrowseOccassion_Click);
            // 
            // lblOccasion
            // 
            this.lblOccasion.AutoSize = true;
            this.lblOccasion.Location = new System.Drawing.Point(2, 5);
            this.lblOccasion.Name = "lblOccasion";
            this.presentationProvider.SetPresentationFormat(this.lblOccasion, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblOccasion, "IndexMask.Occasion");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblOccasion, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblOccasion.Size = new System.Drawing.Size(47, 13);
            this.lblOccasion.TabIndex = 0;
            this.lblOccasion.Text = "Ereignis:";
            this.presentationProvider.SetUseImage(this.lblOccasion, true);
            this.presentationProvider.SetUseToolTip(this.lblOccasion, true);
            // 
            // cmbOccasion
            // 
            this.cmbOccasion.AccessibleName = "ExtendedGridComboBox";
            this.cmbOccasion.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbOccasion.AutoComplete = false;
            this.cmbOccasion.ColumnHeadersVisible = true;
            this.cmbOccasion.DisplayMember = null;
            this.cmbOccasion.Location = new System.Drawing.Point(125, 1);
            this.cmbOccasion.Margin = new System.Windows.Forms.Padding(0);
            this.cmbOccasion.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbOccasion.Name = "cmbOccasion";
            this.markerProvider.SetNoteLinkText(this.cmbOccasion, "");
            this.markerProvider.SetNoteText(this.cmbOccasion, "");
            this.cmbOccasion.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbOccasion, "IndexMask.Occasion");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbOccasion, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbOccasion.SelectedItem = null;
            this.cmbOccasion.SelectedRow = null;
            this.cmbOccasion.SelectedValue = null;
            this.cmbOccasion.Size = new System.Drawing.Size(318, 21);
            this.cmbOccasion.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbOccasion, true);
            this.cmbOccasion.ValueMember = null;
            // 
            // panelPlaceOfFinding
            // 
            this.panelPlaceOfFinding.Controls.Add(this.lblPlaceOfFinding);
            this.panelPlaceOfFinding.Controls.Add(this.cmbPlaceOfFinding);
            this.panelPlaceOfFinding.Location = new System.Drawing.Point(0, 526);
            this.panelPlaceOfFinding.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelPlaceOfFinding.Name = "panelPlaceOfFinding";
            this.presentationProvider.SetPresentationKey(this.panelPlaceOfFinding, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelPlaceOfFinding, null);
            this.panelPlaceOfFinding.Size = new System.Drawing.Size(480, 23);
            this.panelPlaceOfFinding.TabIndex = 20;
            this.presentationProvider.SetUseImage(this.panelPlaceOfFinding, true);
            this.presentationProvider.SetUseText(this.panelPlaceOfFinding, true);
            this.presentationProvider.SetUseToolTip(this.panelPlaceOfFinding, true);
            // 
            // lblPlaceOfFinding
            // 
            this.lblPlaceOfFinding.AutoSize = true;
            this.lblPlaceOfFinding.Location = new System.Drawing.Point(2, 5);
            this.lblPlaceOfFinding.Name = "lblPlaceOfFinding";
            this.presentationProvider.SetPresentationFormat(this.lblPlaceOfFinding, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblPlaceOfFinding, "IndexMask.PlaceOfFinding");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblPlaceOfFinding, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblPlaceOfFinding.Size = new System.Drawing.Size(58, 13);
            this.lblPlaceOfFinding.TabIndex = 0;
            this.lblPlaceOfFinding.Text = "Fundstelle:";
            this.presentationProvider.SetUseImage(this.lblPlaceOfFinding, true);
            this.presentationProvider.SetUseToolTip(this.lblPlaceOfFinding, true);
            // 
            // cmbPlaceOfFinding
            // 
            this.cmbPlaceOfFinding.AccessibleName = "ExtendedGridComboBox";
            this.cmbPlaceOfFinding.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbPlaceOfFinding.AutoComplete = false;
            this.cmbPlaceOfFinding.DisplayMember = null;
            this.cmbPlaceOfFinding.Location = new System.Drawing.Point(125, 2);
            this.cmbPlaceOfFinding.Margin = new System.Windows.Forms.Padding(0);
            this.cmbPlaceOfFinding.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbPlaceOfFinding.Name = "cmbPlaceOfFinding";
            this.markerProvider.SetNoteLinkText(this.cmbPlaceOfFinding, "");
            this.markerProvider.SetNoteText(this.cmbPlaceOfFinding, "");
            this.cmbPlaceOfFinding.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbPlaceOfFinding, "IndexMask.PlaceOfFinding");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbPlaceOfFinding, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbPlaceOfFinding.SelectedItem = null;
            this.cmbPlaceOfFinding.SelectedRow = null;
            this.cmbPlaceOfFinding.SelectedValue = null;
            this.cmbPlaceOfFinding.Size = new System.Drawing.Size(343, 21);
            this.cmbPlaceOfFinding.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbPlaceOfFinding, true);
            this.cmbPlaceOfFinding.ValueMember = null;
            // 
            // panelDocumentDeleteDate
            // 
            this.panelDocumentDeleteDate.Controls.Add(this.dtDocumentDeleteDate);
            this.panelDocumentDeleteDate.Location = new System.Drawing.Point(0, 554);
            this.panelDocumentDeleteDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelDocumentDeleteDate.Name = "panelDocumentDeleteDate";
            this.panelDocumentDeleteDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelDocumentDeleteDate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDocumentDeleteDate, null);
            this.panelDocumentDeleteDate.Size = new System.Drawing.Size(240, 23);
            this.panelDocumentDeleteDate.TabIndex = 22;
            this.presentationProvider.SetUseImage(this.panelDocumentDeleteDate, true);
            this.presentationProvider.SetUseText(this.panelDocumentDeleteDate, true);
            this.presentationProvider.SetUseToolTip(this.panelDocumentDeleteDate, true);
            // 
            // dtDocumentDeleteDate
            // 
            this.dtDocumentDeleteDate.AutoSetCaption = false;
            this.dtDocumentDeleteDate.Caption = "Lösch-Datum:";
            this.dtDocumentDeleteDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.dtDocumentDeleteDate.CaptionPaddingX = 0;
            this.dtDocumentDeleteDate.CaptionPaddingY = 0;
            this.dtDocumentDeleteDate.CaptionWidth = 122;
            this.dtDocumentDeleteDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtDocumentDeleteDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtDocumentDeleteDate.Location = new System.Drawing.Point(2, 0);
            this.dtDocumentDeleteDate.MaxLength = 10;
            this.dtDocumentDeleteDate.Name = "dtDocumentDeleteDate";
            this.markerProvider.SetNoteLinkText(this.dtDocumentDeleteDate, "");
            this.markerProvider.SetNoteText(this.dtDocumentDeleteDate, "");
            this.dtDocumentDeleteDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Null;
            this.presentationProvider.SetPresentationFormat(this.dtDocumentDeleteDate, "{0}:");
            this.presentationProvider.SetPresentationKey(this.dtDocumentDeleteDate, "IndexMask.DocumentDeleteDate");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtDocumentDeleteDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtDocumentDeleteDate.Size = new System.Drawing.Size(228, 22);
            this.dtDocumentDeleteDate.TabIndex = 2;
            this.dtDocumentDeleteDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            this.presentationProvider.SetUseText(this.dtDocumentDeleteDate, true);
            // 
            // panelTemplate
            // 
            this.panelTemplate.Controls.Add(this.chkTemplate);
            this.panelTemplate.Location = new System.Drawing.Point(240, 554);
            this.panelTemplate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelTemplate.Name = "panelTemplate";
            this.panelTemplate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelTemplate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelTemplate, null);
            this.panelTemplate.Size = new System.Drawing.Size(240, 23);
            this.panelTemplate.TabIndex = 21;
            this.presentationProvider.SetUseImage(this.panelTemplate, true);
            this.presentationProvider.SetUseText(this.panelTemplate, true);
            this.presentationProvider.SetUseToolTip(this.panelTemplate, true);
            // 
            // chkTemplate
            // 
            this.chkTemplate.AutoSize = true;
            this.chkTemplate.Location = new System.Drawing.Point(4, 3);
            this.chkTemplate.Name = "chkTemplate";
            this.presentationProvider.SetPresentationKey(this.chkTemplate, "IndexMask.CheckTemplate");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.chkTemplate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.chkTemplate.Size = new System.Drawing.Size(62, 17);
            this.chkTemplate.TabIndex = 0;
            this.chkTemplate.Text = "Vorlage";
            this.presentationProvider.SetUseImage(this.chkTemplate, true);
            this.presentationProvider.SetUseText(this.chkTemplate, true);
            this.presentationProvider.SetUseToolTip(this.chkTemplate, true);
            this.chkTemplate.UseVisualStyleBackColor = true;
            // 
            // AssociationArchiveDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutArchiveData);
            this.Name = "AssociationArchiveDataView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(500, 584);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelClient.ResumeLayout(false);
            this.panelClient.PerformLayout();
            this.flowLayoutArchiveData.ResumeLayout(false);
            this.panelTopicRules.ResumeLayout(false);
            this.panelTopicRules.PerformLayout();
            this.tableLayoutExtendedTopic.ResumeLayout(false);
            this.tableLayoutExtendedTopic.PerformLayout();
            this.panelReferenceNumber.ResumeLayout(false);
            this.panelReferenceNumber.PerformLayout();
            this.tableLayoutReferenceNumber.ResumeLayout(false);
            this.tableLayoutReferenceNumber.PerformLayout();
            this.panelDateOfInboundCommunication.ResumeLayout(false);
            this.panelDateOfInboundCommunication.PerformLayout();
            this.tableLayoutDateOfInboundCommunication.ResumeLayout(false);
            this.tableLayoutDateOfInboundCommunication.PerformLayout();
            this.panelDocumentDate.ResumeLayout(false);
            this.panelDateOfOutboundCommunication.ResumeLayout(false);
            this.panelDateOfOutboundCommunication.PerformLayout();
            this.tableLayoutDateOfOutboundCommunication.ResumeLayout(false);
            this.tableLayoutDateOfOutboundCommunication.PerformLayout();
            this.panelReminderDate.ResumeLayout(false);
            this.panelArea.ResumeLayout(false);
            this.panelArea.PerformLayout();
            this.panelFolder.ResumeLayout(false);
            this.panelFolder.PerformLayout();
            this.panelRegister.ResumeLayout(false);
            this.panelRegister.PerformLayout();
            this.panelTopic.ResumeLayout(false);
            this.panelTopic.PerformLayout();
            this.panelPerson.ResumeLayout(false);
            this.panelPerson.PerformLayout();
            this.panelCourseOfLecture.ResumeLayout(false);
            this.panelCourseOfLecture.PerformLayout();
            this.panelDocumentState.ResumeLayout(false);
            this.panelDocumentState.PerformLayout();
            this.panelPriority.ResumeLayout(false);
            this.panelPriority.PerformLayout();
            this.panelResponsible.ResumeLayout(false);
            this.panelResponsible.PerformLayout();
            this.panelNoticeEmployees.ResumeLayout(false);
            this.panelNote.ResumeLayout(false);
            this.panelAuthor.ResumeLayout(false);
            this.panelAuthor.PerformLayout();
            this.panelOccasion.ResumeLayout(false);
            this.panelOccasion.PerformLayout();
            this.panelPlaceOfFinding.ResumeLayout(false);
            this.panelPlaceOfFinding.PerformLayout();
            this.panelDocumentDeleteDate.ResumeLayout(false);
            this.panelTemplate.ResumeLayout(false);
            this.panelTemplate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboCourseOfLecture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboOccasion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboDocumentState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboRegister)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTaxClients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboReferenceNumbers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboPerson)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboEmployees)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboPlacesOfFinding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboAuthor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboPriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopicDescription)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
