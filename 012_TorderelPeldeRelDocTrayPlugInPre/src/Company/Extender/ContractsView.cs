/*
 * Shows and edits the contract fields of a company record by binding four text boxes and two grid
 * combos to the active IContractsExtender of the company mask. The constructor only builds the
 * controls. OnLoad then looks up the extender, binds the text fields through SetBindings and fills
 * both combos through FillCombo, in that order, since both methods read the extender. Values flow
 * back to the extender on every property change, and the reminder combo lets users search by long
 * name, login name or number.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
  using System;
  using System.ComponentModel;
  using System.Linq;
  using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
  using Torderel.Framework.Diagnostics;
  using Torderel.Framework.Extenders;
  using Torderel.Framework.PresentationModel.SmartParts;
  using Torderel.Framework.ServiceModel;
  using Torderel.Framework.Windows.Controls;
  using System.Windows.Forms;

  /// <summary>
  /// The attribute's string is the full name of this class.
  /// </summary>
  [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ContractsView")]
  public class ContractsView : CompanyMaskBaseView
  {
    #region Private Fields

    /// <summary>
    /// Null until OnLoad runs; it is both the data source of bindingSource and the source of the
    /// contract state list.
    /// </summary>
    private IContractsExtender contractsExtender;
    private IContainer components;
    /// <summary>
    /// Shared by all text boxes and both combos, so every edited value lands on the same
    /// contractsExtender.
    /// </summary>
    private System.Windows.Forms.BindingSource bindingSource;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutContractsData;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtContractNumber;
    private System.Windows.Forms.Panel panelContractNumber;
    private System.Windows.Forms.Panel panelContractStartDate;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox dtContractStartDate;
    private System.Windows.Forms.Panel panelContractEndDate;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox dtContractEndDate;
    private System.Windows.Forms.Panel panelContractState;
    private System.Windows.Forms.Label lblContractState;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbContractState;
    private System.Windows.Forms.Panel panelContractPeriod;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox dtContractPeriod;
    private System.Windows.Forms.Panel panelContractReminder;
    private System.Windows.Forms.Label lblContractReminder;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbContractReminder;
    /// <summary>
    /// Holds the DmsUsers list offered in cmbContractReminder.
    /// </summary>
    private System.Windows.Forms.BindingSource bindingSourceComboEmployees;
    /// <summary>
    /// Holds the extender's ContractStates offered in cmbContractState.
    /// </summary>
    private System.Windows.Forms.BindingSource bindingSourceComboStates;
    #endregion Private Fields

    #region Services

    /// <summary>
    /// Gets or sets the attached InstalledEnvironmentManager
    /// </summary>
    [ServiceDependency]
    public Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager InstalledEnvironmentManager { get; set; }

    #endregion Services

    #region Construction

    public ContractsView()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
      {
        // Only creates and lays out the controls; nothing is bound to data here.
        this.InitializeComponent();
      }
    }

    #endregion Construction

    #region Eventhandler

    protected override void OnLoad(EventArgs e)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, e))
      {
        base.OnLoad(e);

        // First() throws if the company mask has no active IContractsExtender, and the cast fails
        // if the mask presentation is not IExtendable.
        this.contractsExtender = ((IExtendable)this.Controller.CompanyMaskPresentation).GetActiveExtenders<Interface.Presentation.IContractsExtender>().First();

        // The null check on DataSource adds the text bindings only once, because SetBindings is
        // the only place that assigns it.
        if (this.bindingSource.DataSource == null && this.Controller.CompanyMaskPresentation != null)
        {
          this.SetBindings();
        }

        // Füllen der Comboboxen
        this.FillCombo(this.cmbContractReminder);
        // FillCombo binds each combo's SelectedValue to bindingSource, so it runs after the
        // extender has been set.
        this.FillCombo(this.cmbContractState);

        // Client-Workitem für das PresentationProvider setzen.
        this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;
      }
    }

    #endregion Eventhandler

    #region Methods

    /// <summary>
    /// Setzt die Bidings für die einzelnen User - Felder
    /// </summary>
    protected override void SetBindings()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
      {
        // Assigning the extender as data source must come before the bindings below, whose member
        // names are resolved against it.
        this.bindingSource.DataSource = this.contractsExtender;

        // Textboxen anbinden
        this.txtContractNumber.DataBindings.Add("Text", this.bindingSource, "ContractNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        // With OnPropertyChanged, each change in the control is written to the extender right away
        // and not only when the control is validated.
        this.dtContractStartDate.DataBindings.Add("Text", this.bindingSource, "ContractStartDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        this.dtContractEndDate.DataBindings.Add("Text", this.bindingSource, "ContractEndDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        this.dtContractPeriod.DataBindings.Add("Text", this.bindingSource, "ContractPeriod", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      }
    }

    /// <summary>
    /// Füllt die Kombo mit Benutzern bzw. Vertragsstatus
    /// </summary>
    /// <param name="comboBox">zu füllende Combobox</param>
    protected override void FillCombo(ExtendedGridComboBox comboBox)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, comboBox))
      {
        comboBox.DropDownControl.AutoColumnFormatting = true;
        comboBox.DropDownControl.ShowNoDataPrompt = false;

        // Removing the handler before adding it keeps one subscription per combo, even if
        // FillCombo runs again for the same combo.
        comboBox.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
        comboBox.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                
        // The same method serves both combos; the reference comparison decides which list and
        // which binding a combo receives.
        if (comboBox == this.cmbContractReminder)
        {
          this.cmbContractReminder.DisplayMember = "Longname";
          // The user's ID, not the displayed long name, is what gets written to
          // SelectedReminderUser.
          this.cmbContractReminder.ValueMember = "ID";

          this.bindingSourceComboEmployees.DataSource = this.Controller.CompanyMaskPresentation.DmsUsers;
          this.cmbContractReminder.DataSource = this.bindingSourceComboEmployees;

          this.cmbContractReminder.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
          this.cmbContractReminder.BeforeShowDropDown += this.ComboBeforeShowDropDown;

          this.cmbContractReminder.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedReminderUser", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);          
        }

        if (comboBox == this.cmbContractState)
        {
          this.cmbContractState.DisplayMember = "Description";
          // Description serves as both display and value, so SelectedContractState receives the
          // description text itself.
          this.cmbContractState.ValueMember = "Description";

          this.bindingSourceComboStates.DataSource = this.contractsExtender.ContractStates;
          this.cmbContractState.DataSource = this.bindingSourceComboStates;

          this.cmbContractState.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
          this.cmbContractState.BeforeShowDropDown += this.ComboBeforeShowDropDown;

          // If the extender's SelectedContractState holds a text that is not in ContractStates, no
          // list entry matches it.
          this.cmbContractState.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedContractState", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);          
        }
      }
    }

    /// <summary>
    /// Formatiert das Combo und legt die Suchspalten fest.
    /// </summary>
    /// <param name="targetCombo">das zu formatierende Combo</param>
    protected override void FormatCombo(ExtendedGridComboBox targetCombo)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, targetCombo))
      {
        // The grid layout is applied first, then the search columns are set on the formatted
        // combo.
        this.GridPresentation.FormatGridCombo(targetCombo);
        this.SetSearchColumns(targetCombo);
      }
    }

    /// <summary>
    /// Defines the search columns for the employee combo.
    /// </summary>
    /// <param name="comboBox">The employee combo that should be filled</param>
    protected override void SetSearchColumns(ExtendedGridComboBox comboBox)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, comboBox))
      {
        // Both options apply to every combo passed in, but only the reminder combo gets explicit
        // search columns.
        comboBox.SearchColumnsOption = SearchColumnsOption.Default | SearchColumnsOption.IncompleteSearch;

        if (comboBox == this.cmbContractReminder)
        {
          // Text typed into the reminder combo is matched against these three columns of the user
          // rows, for example a login name or a user number.
          comboBox.SetSearchColumns(new string[] { "Longname", "LogInName", "Number" });
        }
      }
    }
    #endregion Methods



    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The three binding sources were created with this container, so disposing it also disposes
      // them.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      // The base class then disposes the rest of the control.
      base.Dispose(disposing);
    }




    #region Vom Windowsformdesigner generierter Code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.flowLayoutContractsData = new System.Windows.Forms.FlowLayoutPanel();
      this.panelContractNumber = new System.Windows.Forms.Panel();
      this.txtContractNumber = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.panelContractStartDate = new System.Windows.Forms.Panel();
      this.dtContractStartDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.panelContractEndDate = new System.Windows.Forms.Panel();
      this.dtContractEndDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.panelContractState = new System.Windows.Forms.Panel();
      this.lblContractState = new System.Windows.Forms.Label();
      this.cmbContractState = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
      this.panelContractPeriod = new System.Windows.Forms.Panel();
      this.dtContractPeriod = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.panelContractReminder = new System.Windows.Forms.Panel();
      this.lblContractReminder = new System.Windows.Forms.Label();
      this.cmbContractReminder = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
      this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.bindingSourceComboEmployees = new System.Windows.Forms.BindingSource(this.components);
      this.bindingSourceComboStates = new System.Windows.Forms.BindingSource(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.flowLayoutContractsData.SuspendLayout();
      this.panelContractNumber.SuspendLayout();
      this.panelContractStartDate.SuspendLayout();
      this.panelContractEndDate.SuspendLayout();
      this.panelContractState.SuspendLayout();
      this.panelContractPeriod.SuspendLayout();
      this.panelContractReminder.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboEmployees)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboStates)).BeginInit();
      this.SuspendLayout();
      // 
      // flowLayoutContractsData
      // 
      this.flowLayoutContractsData.BackColor = System.Drawing.Color.Transparent;
      this.flowLayoutContractsData.Controls.Add(this.panelContractNumber);
      this.flowLayoutContractsData.Controls.Add(this.panelContractStartDate);
      this.flowLayoutContractsData.Controls.Add(this.panelContractEndDate);
      this.flowLayoutContractsData.Controls.Add(this.panelContractState);
      this.flowLayoutContractsData.Controls.Add(this.panelContractPeriod);
      this.flowLayoutContractsData.Controls.Add(this.panelContractReminder);
      this.flowLayoutContractsData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutContractsData.Location = new System.Drawing.Point(0, 0);
      this.flowLayoutContractsData.Name = "flowLayoutContractsData";
      this.presentationProvider.SetPresentationKey(this.flowLayoutContractsData, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutContractsData, null);
      this.flowLayoutContractsData.Size = new System.Drawing.Size(498, 495);
      this.flowLayoutContractsData.TabIndex = 0;
      this.presentationProvider.SetUseImage(this.flowLayoutContractsData, true);
      this.presentationProvider.SetUseText(this.flowLayoutContractsData, true);
      this.presentationProvider.SetUseToolTip(this.flowLayoutContractsData, true);
      // 
      // panelContractNumber
      // 
      this.panelContractNumber.Controls.Add(this.txtContractNumber);
      this.panelContractNumber.Location = new System.Drawing.Point(0, 0);
      this.panelContractNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.panelContractNumber.Name = "panelContractNumber";
      this.presentationProvider.SetPresentationKey(this.panelContractNumber, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelContractNumber, null);
      this.panelContractNumber.Size = new System.Drawing.Size(498, 23);
      this.panelContractNumber.TabIndex = 3;
      this.presentationProvider.SetUseImage(this.panelContractNumber, true);
      this.presentationProvider.SetUseText(this.panelContractNumber, true);
      this.presentationProvider.SetUseToolTip(this.panelContractNumber, true);
      // 
      // txtContractNumber
      // 
      this.txtContractNumber.AutoSetCaption = false;
      this.txtContractNumber.Caption = "Vertragsnummer:";
      this.txtContractNumber.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.txtContractNumber.CaptionWidth = 107;
      this.txtContractNumber.Location = new System.Drawing.Point(2, 0);
      this.txtContractNumber.MaxLength = 30;
      this.txtContractNumber.Name = "txtContractNumber";
      this.markerProvider.SetNoteLinkText(this.txtContractNumber, "");
      this.markerProvider.SetNoteText(this.txtContractNumber, "");
      this.txtContractNumber.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
      this.presentationProvider.SetPresentationFormat(this.txtContractNumber, "{0}:");
      this.presentationProvider.SetPresentationKey(this.txtContractNumber, "ContractsView.ContractNumber");
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtContractNumber, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      this.txtContractNumber.Size = new System.Drawing.Size(486, 22);
      this.txtContractNumber.TabIndex = 1;
      // 
      // panelContractStartDate
      // 
      this.panelContractStartDate.Controls.Add(this.dtContractStartDate);
      this.panelContractStartDate.Location = new System.Drawing.Point(0, 28);
      this.panelContractStartDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.panelContractStartDate.Name = "panelContractStartDate";
      this.panelContractStartDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
      this.presentationProvider.SetPresentationKey(this.panelContractStartDate, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelContractStartDate, null);
      this.panelContractStartDate.Size = new System.Drawing.Size(240, 23);
      this.panelContractStartDate.TabIndex = 19;
      this.presentationProvider.SetUseImage(this.panelContractStartDate, true);
      this.presentationProvider.SetUseText(this.panelContractStartDate, true);
      this.presentationProvider.SetUseToolTip(this.panelContractStartDate, true);
      // 
      // dtContractStartDate
      // 
      this.dtContractStartDate.AutoSetCaption = false;
      this.dtContractStartDate.Caption = "Vertragsbeginn:";
      this.dtContractStartDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.dtContractStartDate.CaptionPaddingX = 0;
      this.dtContractStartDate.CaptionPaddingY = 0;
      this.dtContractStartDate.CaptionWidth = 122;
      this.dtContractStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dtContractStartDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
      this.dtContractStartDate.Location = new System.Drawing.Point(2, 0);
      this.dtContractStartDate.MaxLength = 10;
      this.dtContractStartDate.Name = "dtContractStartDate";
      this.markerProvider.SetNoteLinkText(this.dtContractStartDate, "");
      this.markerProvider.SetNoteText(this.dtContractStartDate, "");
      this.dtContractStartDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Zero;
      this.presentationProvider.SetPresentationFormat(this.dtContractStartDate, "{0}:");
      this.presentationProvider.SetPresentationKey(this.dtContractStartDate, "ContractsView.ContractStartDate");
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtContractStartDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      this.dtContractStartDate.Size = new System.Drawing.Size(228, 22);
      this.dtContractStartDate.TabIndex = 2;
      this.dtContractStartDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
      // 
      // panelContractEndDate
      // 
      this.panelContractEndDate.Controls.Add(this.dtContractEndDate);
      this.panelContractEndDate.Location = new System.Drawing.Point(240, 28);
      this.panelContractEndDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.panelContractEndDate.Name = "panelContractEndDate";
      this.panelContractEndDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
      this.presentationProvider.SetPresentationKey(this.panelContractEndDate, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelContractEndDate, null);
      this.panelContractEndDate.Size = new System.Drawing.Size(258, 23);
      this.panelContractEndDate.TabIndex = 20;
      this.presentationProvider.SetUseImage(this.panelContractEndDate, true);
      this.presentationProvider.SetUseText(this.panelContractEndDate, true);
      this.presentationProvider.SetUseToolTip(this.panelContractEndDate, true);
      // 
      // dtContractEndDate
      // 
      this.dtContractEndDate.AutoSetCaption = false;
      this.dtContractEndDate.Caption = "Vertragsende:";
      this.dtContractEndDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.dtContractEndDate.CaptionPaddingX = 0;
      this.dtContractEndDate.CaptionPaddingY = 0;
      this.dtContractEndDate.CaptionWidth = 122;
      this.dtContractEndDate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dtContractEndDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
      this.dtContractEndDate.Location = new System.Drawing.Point(2, 0);
      this.dtContractEndDate.MaxLength = 10;
      this.dtContractEndDate.Name = "dtContractEndDate";
      this.markerProvider.SetNoteLinkText(this.dtContractEndDate, "");
      this.markerProvider.SetNoteText(this.dtContractEndDate, "");
      this.dtContractEndDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Zero;
      this.presentationProvider.SetPresentationFormat(this.dtContractEndDate, "{0}:");
      this.presentationProvider.SetPresentationKey(this.dtContractEndDate, "ContractsView.ContractEndDate");
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtContractEndDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      this.dtContractEndDate.Size = new System.Drawing.Size(246, 22);
      this.dtContractEndDate.TabIndex = 2;
      this.dtContractEndDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
      // 
      // panelContractState
      // 
      this.panelContractState.Controls.Add(this.lblContractState);
      this.panelContractState.Controls.Add(this.cmbContractState);
      this.panelContractState.Location = new System.Drawing.Point(0, 56);
      this.panelContractState.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.panelContractState.Name = "panelContractState";
      this.presentationProvider.SetPresentationKey(this.panelContractState, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelContractState, null);
      this.panelContractState.Size = new System.Drawing.Size(498, 23);
      this.panelContractState.TabIndex = 22;
      this.presentationProvider.SetUseImage(this.panelContractState, true);
      this.presentationProvider.SetUseText(this.panelContractState, true);
      this.presentationProvider.SetUseToolTip(this.panelContractState, true);
      // 
      // lblContractState
      // 
      this.lblContractState.AutoSize = true;
      this.lblContractState.Location = new System.Drawing.Point(2, 5);
      this.lblContractState.Name = "lblContractState";
      this.presentationProvider.SetPresentationFormat(this.lblContractState, "{0}:");
      this.presentationProvider.SetPresentationKey(this.lblContractState, "ContractsView.ContractState");
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblContractState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      this.lblContractState.Size = new System.Drawing.Size(77, 13);
      this.lblContractState.TabIndex = 5;
      this.lblContractState.Text = "Vertragsstatus:";
      this.presentationProvider.SetUseImage(this.lblContractState, true);
      this.presentationProvider.SetUseText(this.lblContractState, true);
      this.presentationProvider.SetUseToolTip(this.lblContractState, true);
      // 
      // cmbContractState
      // 
      this.cmbContractState.AccessibleName = "ExtendedGridComboBox";
      this.cmbContractState.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
      this.cmbContractState.DisplayMember = null;
      this.cmbContractState.Location = new System.Drawing.Point(125, 1);
      this.cmbContractState.MinimumSize = new System.Drawing.Size(50, 21);
      this.cmbContractState.Name = "cmbContractState";
      this.markerProvider.SetNoteLinkText(this.cmbContractState, "");
      this.markerProvider.SetNoteText(this.cmbContractState, "");
      this.cmbContractState.OwnerWorkItem = null;
      this.presentationProvider.SetPresentationKey(this.cmbContractState, "ContractsView.ContractState");
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbContractState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      this.cmbContractState.SelectedItem = null;
      this.cmbContractState.SelectedRow = null;
      this.cmbContractState.SelectedValue = null;
      this.cmbContractState.Size = new System.Drawing.Size(363, 21);
      this.cmbContractState.TabIndex = 1;
      this.presentationProvider.SetUseText(this.cmbContractState, true);
      this.cmbContractState.ValueMember = null;
      // 
      // panelContractPeriod
      // 
      this.panelContractPeriod.Controls.Add(this.dtContractPeriod);
      this.panelContractPeriod.Location = new System.Drawing.Point(0, 84);
      this.panelContractPeriod.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.panelContractPeriod.Name = "panelContractPeriod";
      this.panelContractPeriod.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
      this.presentationProvider.SetPresentationKey(this.panelContractPeriod, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelContractPeriod, null);
      this.panelContractPeriod.Size = new System.Drawing.Size(240, 23);
      this.panelContractPeriod.TabIndex = 23;
      this.presentationProvider.SetUseImage(this.panelContractPeriod, true);
      this.presentationProvider.SetUseText(this.panelContractPeriod, true);
      this.presentationProvider.SetUseToolTip(this.panelContractPeriod, true);
      // 
      // dtContractPeriod
      // 
      this.dtContractPeriod.AutoSetCaption = false;
      this.dtContractPeriod.Caption = "Vertragsfrist:";
      this.dtContractPeriod.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.dtContractPeriod.CaptionPaddingX = 0;
      this.dtContractPeriod.CaptionPaddingY = 0;
      this.dtContractPeriod.CaptionWidth = 122;
      this.dtContractPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dtContractPeriod.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
      this.dtContractPeriod.Location = new System.Drawing.Point(2, 0);
      this.dtContractPeriod.MaxLength = 10;
      this.dtContractPeriod.Name = "dtContractPeriod";
      this.markerProvider.SetNoteLinkText(this.dtContractPeriod, "");
      this.markerProvider.SetNoteText(this.dtContractPeriod, "");
      this.dtContractPeriod.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.Zero;
      this.presentationProvider.SetPresentationFormat(this.dtContractPeriod, "{0}:");
      this.presentationProvider.SetPresentationKey(this.dtContractPeriod, "ContractsView.ContractPeriod");
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtContractPeriod, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      this.dtContractPeriod.Size = new System.Drawing.Size(228, 22);
      this.dtContractPeriod.TabIndex = 2;
      this.dtContractPeriod.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
      // 
      // panelContractReminder
      // 
      this.panelContractReminder.Controls.Add(this.lblContractReminder);
      this.panelContractReminder.Controls.Add(this.cmbContractReminder);
      this.panelContractReminder.Location = new System.Drawing.Point(0, 112);
      this.panelContractReminder.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.panelContractReminder.Name = "panelContractReminder";
      this.presentationProvider.SetPresentationKey(this.panelContractReminder, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelContractReminder, null);
      this.panelContractReminder.Size = new System.Drawing.Size(498, 23);
      this.panelContractReminder.TabIndex = 24;
      this.presentationProvider.SetUseImage(this.panelContractReminder, true);
      this.presentationProvider.SetUseText(this.panelContractReminder, true);
      this.presentationProvider.SetUseToolTip(this.panelContractReminder, true);
      // 
      // lblContractReminder
      // 
      this.lblContractReminder.AutoSize = true;
      this.lblContractReminder.Location = new System.Drawing.Point(2, 5);
      this.lblContractReminder.Name = "lblContractReminder";
      this.presentationProvider.SetPresentationFormat(this.lblContractReminder, "{0}:");
      this.presentationProvider.SetPresentationKey(this.lblContractReminder, "ContractsView.ContractReminder");
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblContractReminder, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      this.lblContractReminder.Size = new System.Drawing.Size(86, 13);
      this.lblContractReminder.TabIndex = 5;
      this.lblContractReminder.Text = "WV Vertragsfrist:";
      this.presentationProvider.SetUseImage(this.lblContractReminder, true);
      this.presentationProvider.SetUseText(this.lblContractReminder, true);
      this.presentationProvider.SetUseToolTip(this.lblContractReminder, true);
      // 
      // cmbContractReminder
      // 
      this.cmbContractReminder.AccessibleName = "ExtendedGridComboBox";
      this.cmbContractReminder.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
      this.cmbContractReminder.DisplayMember = null;
      this.cmbContractReminder.Location = new System.Drawing.Point(125, 1);
      this.cmbContractReminder.MinimumSize = new System.Drawing.Size(50, 21);
      this.cmbContractReminder.Name = "cmbContractReminder";
      this.markerProvider.SetNoteLinkText(this.cmbContractReminder, "");
      this.markerProvider.SetNoteText(this.cmbContractReminder, "");
      this.cmbContractReminder.OwnerWorkItem = null;
      this.presentationProvider.SetPresentationKey(this.cmbContractReminder, "ContractsView.ContractReminder");
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbContractReminder, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      this.cmbContractReminder.SelectedItem = null;
      this.cmbContractReminder.SelectedRow = null;
      this.cmbContractReminder.SelectedValue = null;
      this.cmbContractReminder.Size = new System.Drawing.Size(363, 21);
      this.cmbContractReminder.TabIndex = 1;
      this.presentationProvider.SetUseText(this.cmbContractReminder, true);
      this.cmbContractReminder.ValueMember = null;
      // 
      // ContractsView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.flowLayoutContractsData);
      this.Name = "ContractsView";
      this.presentationProvider.SetPresentationKey(this, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
      this.Size = new System.Drawing.Size(498, 495);
      this.presentationProvider.SetUseImage(this, true);
      this.presentationProvider.SetUseText(this, true);
      this.presentationProvider.SetUseToolTip(this, true);
      ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.flowLayoutContractsData.ResumeLayout(false);
      this.panelContractNumber.ResumeLayout(false);
      this.panelContractStartDate.ResumeLayout(false);
      this.panelContractEndDate.ResumeLayout(false);
      this.panelContractState.ResumeLayout(false);
      this.panelContractState.PerformLayout();
      this.panelContractPeriod.ResumeLayout(false);
      this.panelContractReminder.ResumeLayout(false);
      this.panelContractReminder.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboEmployees)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboStates)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion Vom Windowsformdesigner generierter Code
  }
}
