/*
 * Lets the user fill in a document's archive data by binding a panel of text boxes, date fields, a
 * check box and dropdowns to the controller's association mask presentation through one
 * BindingSource. The controller is injected through the Controller property, whose setter keeps a
 * single ControllerPropertyChanged subscription on whichever controller is current. On load the
 * view hands the controller's WorkItem to its child controls, binds once if nothing is bound yet,
 * and shows either the free topic text box or the topic dropdown with its label, depending on the
 * legacy setting. It then calls SetComboBoxLoading on every dropdown and subscribes to the
 * presentation's changes. SetBindings moves the PropertyChangedUpdateUi subscription from the old
 * data source to the new one before adding the field bindings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;

using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;

using Torderel.Framework.Windows.Forms;

#endregion Using Directives



namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
  [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Association.ArchiveData")]
  public partial class AssociationArchiveDataView : AssociationMaskBaseView
  {
    #region Variables

    /// <summary>
    /// Backing field for Controller; only the setter assigns it, so the PropertyChanged
    /// subscription always follows the instance stored here.
    /// </summary>
    private AssociationMaskController _controller;

    private System.ComponentModel.IContainer components;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbTaxClient;
    private System.Windows.Forms.Label lblTaxClient;
    /// <summary>
    /// Carries every field binding added in SetBindings; a null DataSource is how OnLoad tells that
    /// bindings have not been set up yet.
    /// </summary>
    private System.Windows.Forms.BindingSource bindingSource;
    private System.Windows.Forms.Panel panelClient;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutArchiveData;
    private System.Windows.Forms.Panel panelOccasion;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbOccasion;
    private System.Windows.Forms.Label lblOccasion;
    private System.Windows.Forms.Panel panelReferenceNumber;
    private System.Windows.Forms.Panel panelPerson;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbPerson;
    private System.Windows.Forms.Label lblPerson;
    private System.Windows.Forms.Panel panelArea;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbArea;
    private System.Windows.Forms.Label lblArea;
    private System.Windows.Forms.Panel panelTopic;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtTopic;
    private System.Windows.Forms.Panel panelDocumentState;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbDocumentState;
    private System.Windows.Forms.Label lblDocumentState;
    private System.Windows.Forms.Panel panelResponsible;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbResponsible;
    private System.Windows.Forms.Label lblResponsible;
    private System.Windows.Forms.Panel panelNote;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtNote;
    private System.Windows.Forms.Panel panelCourseOfLecture;
    private System.Windows.Forms.Label lblCourseOfLecture;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbCourseOfLecture;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbTopic;
    private System.Windows.Forms.Label lblTopic;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox dtDocumentDate;
    private System.Windows.Forms.Panel panelDocumentDate;
    private System.Windows.Forms.Panel panelNoticeEmployees;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtNoticeEmployee;
    private System.Windows.Forms.Button btnBrowseNoticeEmployee;
    private System.Windows.Forms.Panel panelFolder;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbFolder;
    private System.Windows.Forms.Panel panelRegister;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbRegister;
    private System.Windows.Forms.Panel panelReminderDate;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox dtReminderDate;
    private System.Windows.Forms.Panel panelPriority;
    private System.Windows.Forms.Label lblPriority;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbPriority;
    private System.Windows.Forms.Panel panelPlaceOfFinding;
    private System.Windows.Forms.Label lblPlaceOfFinding;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbPlaceOfFinding;
    private System.Windows.Forms.Panel panelAuthor;
    private System.Windows.Forms.Label lblAuthor;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbAuthor;
    private System.Windows.Forms.BindingSource bindingSourceComboCourseOfLecture;
    private System.Windows.Forms.BindingSource bindingSourceComboTopic;
    private System.Windows.Forms.BindingSource bindingSourceComboOccasion;
    private System.Windows.Forms.BindingSource bindingSourceComboDocumentState;
    private System.Windows.Forms.BindingSource bindingSourceComboArea;
    private System.Windows.Forms.BindingSource bindingSourceComboFolder;
    private System.Windows.Forms.BindingSource bindingSourceComboRegister;
    private System.Windows.Forms.BindingSource bindingSourceComboTaxClients;
    private System.Windows.Forms.BindingSource bindingSourceComboReferenceNumbers;
    private System.Windows.Forms.BindingSource bindingSourceComboPerson;
    private System.Windows.Forms.BindingSource bindingSourceComboEmployees;
    private System.Windows.Forms.BindingSource bindingSourceComboPlacesOfFinding;
    private System.Windows.Forms.BindingSource bindingSourceComboAuthor;
    private System.Windows.Forms.BindingSource bindingSourceComboPriority;
    private System.Windows.Forms.Panel panelTopicRules;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtTopicExtension;
    private System.Windows.Forms.BindingSource bindingSourceComboTopicDescription;
    private System.Windows.Forms.Panel panelDateOfInboundCommunication;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox dtDateOfInboundCommunication;
    private System.Windows.Forms.Panel panelDateOfOutboundCommunication;
    private System.Windows.Forms.Panel panelTemplate;
    private System.Windows.Forms.CheckBox chkTemplate;
    private System.Windows.Forms.Label lblFolder;
    private System.Windows.Forms.Label lblRegister;
    private System.Windows.Forms.TableLayoutPanel tableLayoutReferenceNumber;
    private System.Windows.Forms.Label lblReferenceNumber;
    private System.Windows.Forms.Button btnBrowseReferenceNumbers;
    private System.Windows.Forms.TableLayoutPanel tableLayoutExtendedTopic;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbTopicDescription;
    private System.Windows.Forms.Label lblTopicDescription;
    private System.Windows.Forms.Button btnBrowsePerson;
    private System.Windows.Forms.Button btnBrowseCourseOfLecture;
    private System.Windows.Forms.Button btnBrowseOccassion;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtReferenceNumber;
    private System.Windows.Forms.Button btnDeleteReferenceNumber;
    private System.Windows.Forms.Button btnBrowseAblageRahmenInfo;
    private System.Windows.Forms.Button btnBrowseTopicRules;
    private System.Windows.Forms.Panel panelDocumentDeleteDate;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox dtDocumentDeleteDate;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.TableLayoutPanel tableLayoutDateOfInboundCommunication;
    private System.Windows.Forms.Button btnDateOfInboundCommunication;
    private System.Windows.Forms.Label lblDateOfInboundCommunication;
    private System.Windows.Forms.TableLayoutPanel tableLayoutDateOfOutboundCommunication;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox dtDateOfOutboundCommunication;
    private System.Windows.Forms.Button btnDateOfOutboundCommunication;
    private System.Windows.Forms.Label lblDateOfOutboundCommunication;
    #endregion Variables

    #region Services

    /// <summary>
    /// Filled through the ServiceDependency attribute rather than in the constructor.
    /// </summary>
    [ServiceDependency]
    public IResourceDataManager ResourceDataManager { get; set; }

    [ServiceDependency]
    public IMessageManager MessageManager { get; set; }


    #endregion Services

    /// <summary>
    /// Event auf die der Viewer hört um Ocr-Marker 
    /// zu löschen
    /// </summary>
    [EventPublication("PeldeRel.Dokumentekorb.DocTrayGlobals.EventKeys.ViewerResetHighlightingRequested")]
    public event EventHandler DeleteOCRMarker;

    #region Properties

    /// <summary>
    /// Controller der die Instanzen der Presentation verwaltet
    /// </summary>
    [CreateNew]
    public AssociationMaskController Controller
    {
      get { return _controller; }
      set
      {
        // Only a different instance is detached, so reassigning the same controller leaves the old
        // handler in place until the remove-then-add below.
        if (!object.ReferenceEquals(_controller, value))
        {
          if (_controller != null)
          {
            _controller.PropertyChanged -= ControllerPropertyChanged;
          }
        }
        _controller = value;
        if (_controller != null)
        {
          // Removing before adding means assigning the same controller twice does not attach
          // ControllerPropertyChanged twice, which would run the handler twice per change.
          _controller.PropertyChanged -= ControllerPropertyChanged;
          _controller.PropertyChanged += ControllerPropertyChanged;
        }
      }
    }

    #endregion Properties


    #region Public Methods

    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    public AssociationArchiveDataView()
      : base()
    {
      // The using block limits the verbose trace scope to the control creation below.
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        // Creates the controls that OnLoad and SetBindings use, so it must run before either of
        // them.
        InitializeComponent();
      }
    }


    #endregion Public Methods

    #region Protected Methods

    /// <summary>
    /// Wird beim Laden des Formulars aufgerufen
    /// </summary>
    /// <param name="e">System Eventargs</param>
    protected override void OnLoad(EventArgs e)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { e }))
      {
        // The base load runs first, so the base view has finished its own setup before this view
        // changes controls and bindings.
        base.OnLoad(e);

        // Both calls read Controller.WorkItem, so a controller must already be injected by load
        // time, or this line throws a NullReferenceException.
        PresentationHelper.SetOwnerWorkItem(Controls, Controller.WorkItem);
        presentationProvider.OwnerWorkItem = Controller.WorkItem;

        // SetBindings adds bindings without clearing DataBindings, and Windows Forms throws an
        // ArgumentException when a second binding targets the same control property, so binding
        // happens only while DataSource is still null.
        if (bindingSource.DataSource == null)
        {
          // With no presentation yet, the view stays unbound, and a later load can bind because
          // DataSource is still null.
          if (Controller.AssociationMaskPresentation != null)
          {
            SetBindings(); 
          }
        }

        // Legacy mode keeps lblTopic and cmbTopic and drops the free text box; otherwise the
        // reverse. The removed controls still exist, and SetBindings, which has already run, still
        // binds txtTopic's ReadOnly, TabStop and ToolTip in both modes.
        if (Controller.GlobalSettings.UseLegacyBetreff)
        {
          panelTopic.Controls.Remove(txtTopic);
        }
        else
        {
          panelTopic.Controls.Remove(lblTopic);
          panelTopic.Controls.Remove(cmbTopic);
        }

        // All fourteen dropdowns are passed, including cmbTopic, which may already have been
        // removed from panelTopic above.
        SetComboBoxLoading(cmbTaxClient);
        SetComboBoxLoading(cmbPerson);
        SetComboBoxLoading(cmbResponsible);
        SetComboBoxLoading(cmbAuthor);
        SetComboBoxLoading(cmbCourseOfLecture);
        SetComboBoxLoading(cmbTopicDescription);
        SetComboBoxLoading(cmbTopic);
        SetComboBoxLoading(cmbDocumentState);
        SetComboBoxLoading(cmbArea);
        SetComboBoxLoading(cmbFolder);
        SetComboBoxLoading(cmbRegister);
        SetComboBoxLoading(cmbOccasion);
        SetComboBoxLoading(cmbPriority);
        SetComboBoxLoading(cmbPlaceOfFinding);

        // Checked separately from the binding guard because the presentation can be present on a
        // reload when bindings already exist; remove-then-add keeps a single
        // AssociationMaskPresentation_PropertyChanged subscription.
        if(Controller.AssociationMaskPresentation != null)
        {
          Controller.AssociationMaskPresentation.PropertyChanged -= this.AssociationMaskPresentation_PropertyChanged;
          Controller.AssociationMaskPresentation.PropertyChanged += this.AssociationMaskPresentation_PropertyChanged;
        }
      }
    }

    /// <summary>
    /// Setzt die Datenbindungen
    /// </summary>
    protected override void SetBindings()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        // The previous source is read before it is replaced, so the old presentation stops calling
        // PropertyChangedUpdateUi on this view.
        var presentation = this.bindingSource.DataSource as IAssociationMaskPresentation;

        if (presentation != null)
        {
          presentation.PropertyChanged -= this.PropertyChangedUpdateUi;
        }

        // Replacing DataSource also redirects every binding on bindingSource to the controller's
        // current presentation.
        this.bindingSource.DataSource = Controller.AssociationMaskPresentation;

        // Cast again after assignment; the result is null when the controller's presentation is
        // null, and then no UI update handler is attached.
        var viewPresentation = this.bindingSource.DataSource as IAssociationMaskPresentation;

        if (viewPresentation != null)
        {
          // Remove-then-add prevents a double subscription when the old and new sources are the
          // same object.
          viewPresentation.PropertyChanged -= this.PropertyChangedUpdateUi;
          viewPresentation.PropertyChanged += this.PropertyChangedUpdateUi;
        }

        // The reference number text is written back to the model only when the box validates,
        // usually on leaving it, while its tooltip and the delete button's Enabled state follow
        // the model on every change.
        this.txtReferenceNumber.DataBindings.Add("Text", this.bindingSource, "SelectedReferenceNumber", true, DataSourceUpdateMode.OnValidation);
        this.txtReferenceNumber.DataBindings.Add("ToolTip", this.bindingSource, "SelectedReferenceNumberToolTip", true, DataSourceUpdateMode.OnPropertyChanged);
        this.btnDeleteReferenceNumber.DataBindings.Add("Enabled", this.bindingSource, "HasSelectedReferenceNumber", true, DataSourceUpdateMode.OnPropertyChanged);

        // Note, topic, dates and the template check box use OnPropertyChanged, so each edit
        // reaches the model immediately.
        this.txtNote.DataBindings.Add("Text", this.bindingSource, "Note", true, DataSourceUpdateMode.OnPropertyChanged);

        // In legacy mode the topic text comes from cmbTopic, so txtTopic's Text is left unbound.
        if (!Controller.GlobalSettings.UseLegacyBetreff)
        {
          this.txtTopic.DataBindings.Add("Text", this.bindingSource, "Topic", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        // Like the reference number, the topic extension is committed only on validation, while
        // whether it is enabled follows TopicExtensionEnabled immediately.
        this.txtTopicExtension.DataBindings.Add("Text", this.bindingSource, "TopicExtension", true, DataSourceUpdateMode.OnValidation);
        this.txtTopicExtension.DataBindings.Add("Enabled", this.bindingSource, "TopicExtensionEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
        // ReadOnly and TabStop are driven by two separate model properties, TopicDisabled and
        // TopicEnabled, so the model has to keep them consistent; the tooltip shows the same Topic
        // value as the text.
        this.txtTopic.DataBindings.Add("ReadOnly", this.bindingSource, "TopicDisabled", true, DataSourceUpdateMode.OnPropertyChanged);
        this.txtTopic.DataBindings.Add("TabStop", this.bindingSource, "TopicEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
        this.txtTopic.DataBindings.Add("ToolTip", this.bindingSource, "Topic", true, DataSourceUpdateMode.OnPropertyChanged);

        // The date fields are text boxes bound to Text with formatting enabled, so the Binding
        // converts between the model's values and their text form in both directions.
        this.dtDocumentDate.DataBindings.Add("Text", this.bindingSource, "DocumentDate", true, DataSourceUpdateMode.OnPropertyChanged);
        this.dtReminderDate.DataBindings.Add("Text", this.bindingSource, "ReminderDate", true, DataSourceUpdateMode.OnPropertyChanged);
        this.dtDateOfInboundCommunication.DataBindings.Add("Text", this.bindingSource, "DateOfInboundCommunication", true, DataSourceUpdateMode.OnPropertyChanged);
        this.dtDateOfOutboundCommunication.DataBindings.Add("Text", this.bindingSource, "DateOfOutboundCommunication", true, DataSourceUpdateMode.OnPropertyChanged);
        this.dtDocumentDeleteDate.DataBindings.Add("Text", this.bindingSource, "DocumentDeleteDate", true, DataSourceUpdateMode.OnPropertyChanged);

        // The template check box writes to TemplateCheck as soon as it is toggled.
        this.chkTemplate.DataBindings.Add("Checked", this.bindingSource, "TemplateCheck", true, DataSourceUpdateMode.OnPropertyChanged);

        // The selected notice users appear as one combined string, and an edit is written back to
        // SelectedNoticeUsersAsString only when the box validates.
        this.txtNoticeEmployee.DataBindings.Add("Text", this.bindingSource, "SelectedNoticeUsersAsString", true, DataSourceUpdateMode.OnValidation);
      }
    }


    #endregion Protected Methods
  }
}
