using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Events.PresentationModel.ShellWorkspace;
using Torderel.Framework.Extenders;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Properties;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company
{
	/// <summary>
	///  View für die Maske für Firmendaten
	/// </summary>
  [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Company.IndexMask")]
  public partial class CompanyMaskView : CompanyMaskBaseView
	{
    #region Constructor

	  public CompanyMaskView()
		{
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
      {
        InitializeComponent();

      }
    }

    #endregion

    #region OnLoad

    protected override void
      OnLoad(EventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, e))
      {
        base.OnLoad(e);
        presentationProvider.OwnerWorkItem = this.Controller.WorkItem;

        deckWorkspaces.Add(deckWorkspaceAccounting);
        deckWorkspaces.Add(deckWorkspaceControlProcess);
        deckWorkspaces.Add(deckWorkspaceArchiveData);
        deckWorkspaces.Add(deckWorkspaceCompanyContracts);
        deckWorkspaces.Add(deckWorkspaceOrderManagement);
        deckWorkspaces.Add(deckWorkspaceOrderProcessing);
        deckWorkspaces.Add(deckWorkspaceOrderRecords);
        deckWorkspaces.Add(deckWorkspacePersonnel);
        deckWorkspaces.Add(deckWorkspaceProducts);
        deckWorkspaces.Add(deckWorkspaceCustomFields);
      }
    }
    #endregion

    [ServiceDependency]
    public IMaskConfigurationManager MaskConfigurationManager { get; set; }


    #region OnShellWorkspaceShown

    [OnShown]
    public void OnShellWorkspaceShown(object sender, 
      WorkspaceEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this,
        sender, e))
      {
        if (Controller.CommandbarHost != null)
        {
          Controller.CommandbarHost.AttachContextMenu(this,
            "IndexMask.ContextMenu");
        }
      }
    }

    #endregion

    private List<DeckWorkspace> deckWorkspaces = new List<DeckWorkspace>();

    #region ProcessKeyPreview

    private const int WM_KEYDOWN = 0x0100;

    protected override bool ProcessKeyPreview(ref Message m)
    {
      if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Debug, Namespace.TraceCategory))
      {
        Tracer.Verbose(Namespace.TraceCategory,
          "-> Torderel.PeldeRel.DocTrayPlugIn.Presentation.CompanyMaskView.CompanyMaskView.ProcessKeyPreview() - Message:" + m);
      }

      if (m.Msg == WM_KEYDOWN)
      {
        if ((Keys)m.WParam.ToInt32() == Keys.Enter && this.ActiveControl is CompanyArchiveDataView)
        {
          Control focusedControl = Control.FromHandle(m.HWnd);
          if (focusedControl != null && focusedControl.Parent != null
            && !focusedControl.Parent.Name.Equals("txtNote"))
          {
            Utilities.EnterSelectNextControl(this, this, focusedControl.Parent);

            if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Debug, Namespace.TraceCategory))
            {
              Tracer.Verbose(Namespace.TraceCategory,
                "Torderel.PeldeRel.DocTrayPlugIn.Presentation.CompanyMaskView.CompanyMaskView.ProcessKeyPreview() - Utilities.EnterSelectNextControl - FocusedControl: " + focusedControl.Name);
            }
          }
        }
      }

      bool result = base.ProcessKeyPreview(ref m);

      if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Debug, Namespace.TraceCategory))
      {
        Tracer.Verbose(Namespace.TraceCategory,
          "<- Torderel.PeldeRel.DocTrayPlugIn.Presentation.CompanyMaskView.CompanyMaskView.ProcessKeyPreview() - Result:" + result.ToString());
      }

      return result;
    }

    #endregion

    #region Data bindings

    protected override
      void SetBindings()
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
      {
        bindingSource.DataSource = Controller.CompanyMaskPresentation;
        this.collapsiblePanelGroup.DataBindings.Add("Enabled", bindingSource,
          "DocumentSelected", true,
          DataSourceUpdateMode.OnPropertyChanged);
        this.colPanelArchive.DataBindings.Add("Visible", bindingSource,
          "IndexDataVisible", true,
          DataSourceUpdateMode.OnPropertyChanged);

        Controller.CompanyMaskPresentation.PropertyChanged += (sender, e) =>
        {
          if (e.PropertyName == "IndexDataFormConfigurationKey"
              || e.PropertyName == "MaskConfigurationKey"
              || e.PropertyName == "VisibleExtenders")
          {
            UpdateFormConfiguration(e.PropertyName);
          }
        };

        // Configuration freischalten
        UpdateFormConfiguration(String.Empty);
      }
    }

    #endregion

    #region ShowExtenders

    private void ShowExtenders()
    {
      ShowExtender("ProgramPart.CompanyAccounting", colPanelAccounting,
        deckWorkspaceAccounting);
      ShowExtender("ProgramPart.CompanyControlProcess",
        colPanelControlProcess, deckWorkspaceControlProcess);
      ShowExtender("ProgramPart.CompanyHumanResources", colPanelPersonnel,
        deckWorkspacePersonnel);
      ShowExtender("ProgramPart.CompanyContracts", colPanelContracts,
        deckWorkspaceCompanyContracts);
      ShowExtender("ProgramPart.CompanyProducts", colPanelProducts,
        deckWorkspaceProducts);
      ShowExtender("ProgramPart.CompanyOrderRecords", colPanelOrderRecords,
        deckWorkspaceOrderRecords);
      ShowExtender("ProgramPart.CompanyOrderManagement", colPanelOrderManagement,
        deckWorkspaceOrderManagement);
      ShowExtender("ProgramPart.CompanyOrderProcessing", colPanelOrderProcessing,
        deckWorkspaceOrderProcessing);
      ShowExtender("ProgramPart.CustomFields", colPanelCustomFields,
        deckWorkspaceCustomFields);
    }

    private void ShowExtender(string configurationKey,
      ExtendedCollapsiblePanel collapsiblePanel,
      DeckWorkspace deckWorkspace)
    {
      var extender = Controller.CompanyMaskPresentation
        .GetActiveExtenders<IIndexMaskPresentationExtender>()
        .FirstOrDefault(activeExtender =>
          activeExtender.Key == collapsiblePanel.Tag.ToString());

      collapsiblePanel.Visible = extender != null && extender.Visible;

      if (extender != null)
      {
        collapsiblePanel.SuspendLayout();

        if (deckWorkspace.ActiveSmartPart == null
          && extender.SmartPartType != null)
        {
          var smartPart =
            Controller.WorkItem.Services.Get<ISmartPartManager>().AddNewSmartPart(
              extender.SmartPartType.FullName + Guid.NewGuid(),
              extender.SmartPartType, Controller.WorkItem);

          var baseView = smartPart.PlatformObject as CompanyMaskBaseView;

          if (baseView != null)
          {
            baseView.ResizeRequested += BaseView_ResizeRequested;
          }

          if (smartPart != null)
            deckWorkspace.Show(smartPart);
        }

        var configuration = MaskConfigurationManager.GetConfiguration(configurationKey, extender.MaskConfigurationKey);

        if (configuration != null)
        {
          MaskConfigurationManager.ApplyConfiguration(configuration, collapsiblePanel, extender.ConfirmConfigurationValue);
        }
        collapsiblePanel.ResumeLayout(true);
      }
    }

    #endregion

    private void BaseView_ResizeRequested(object sender, EventArgs e)
    {
      var control = sender as Control;
      foreach (var workspace in deckWorkspaces)
      {
        if (workspace.Controls.Contains(control))
        {
          CalculateHeight(workspace);
          return;
        }
      }
    }

    #region ScaleControl

    private SizeF ResizingFactor { get; set; }

    protected override void
      ScaleControl(SizeF factor, BoundsSpecified specified)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
      {
        ResizingFactor = factor;
        base.ScaleControl(factor, specified);
      }
    }

    #endregion

    #region CalculateHeight

    private void CalculateHeight(DeckWorkspace deckWorkspace)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
      {
        if (this.IsDisposed)
          return;

        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceArchiveData))
          CalculateDeckWorkspaceHeight(colPanelArchive, deckWorkspaceArchiveData);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceCompanyContracts))
          CalculateDeckWorkspaceHeight(colPanelContracts,
          deckWorkspaceCompanyContracts);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspacePersonnel))
          CalculateDeckWorkspaceHeight(colPanelPersonnel,
          deckWorkspacePersonnel);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceAccounting))
          CalculateDeckWorkspaceHeight(colPanelAccounting, deckWorkspaceAccounting);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceControlProcess))
          CalculateDeckWorkspaceHeight(colPanelControlProcess,
          deckWorkspaceControlProcess);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceProducts))
          CalculateDeckWorkspaceHeight(colPanelProducts, deckWorkspaceProducts);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceOrderRecords))
          CalculateDeckWorkspaceHeight(colPanelOrderRecords, deckWorkspaceOrderRecords);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceOrderManagement))
          CalculateDeckWorkspaceHeight(colPanelOrderManagement, deckWorkspaceOrderManagement);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceOrderProcessing))
          CalculateDeckWorkspaceHeight(colPanelOrderProcessing, deckWorkspaceOrderProcessing);
        if ((deckWorkspace == null) || (deckWorkspace == deckWorkspaceCustomFields))
          CalculateDeckWorkspaceHeight(colPanelCustomFields,
          deckWorkspaceCustomFields);

        // Gesamthöhe ermitteln
        int totalHeight = collapsiblePanelGroup.Controls.Cast<Control>()
          .Select(control => control as ExtendedCollapsiblePanel)
          .Where(control => control.Visible)
          .Sum(collapsiblePanel => collapsiblePanel.Height);

        // Buffer für die Maske meistens sind hier 25 angegeben
        int bottomBuffer = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 25);

        this.collapsiblePanelGroup.MinimumSize =
          new Size(this.collapsiblePanelGroup.MinimumSize.Width,
            totalHeight + bottomBuffer);
      }
    }

    private void CalculateDeckWorkspaceHeight(ExtendedCollapsiblePanel collapsiblePanel, DeckWorkspace deckWorkspace)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
      {
        if (deckWorkspace.ActiveSmartPart != null &&
          deckWorkspace.ActiveSmartPart.Controls.Count > 0)
        {
          var flowLayoutPanel = deckWorkspace.ActiveSmartPart.Controls[0] as FlowLayoutPanel;

          int intChildControlsHeight;
          int intPaddingHeightTop;

          if (flowLayoutPanel == null)
          {
            intChildControlsHeight = CalculateSmartPartHeight(deckWorkspace.ActiveSmartPart.Controls);
            intPaddingHeightTop = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 5);
          }
          else
          {
            intChildControlsHeight = CalculateSmartPartHeight(flowLayoutPanel.Controls);
            intPaddingHeightTop = flowLayoutPanel.Padding.Top + PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 5);
          }

          // Bottom Padding meistens werdem 25 als Wert angegeben 
          int bottomHeight = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 25);

          collapsiblePanel.Size =
            new Size(collapsiblePanel.Width,
              collapsiblePanel.CollapsedRemainingPanelHeight + intPaddingHeightTop + intChildControlsHeight + bottomHeight);
        }
      }
    }

    private int CalculateSmartPartHeight(Control.ControlCollection collection)
    {
      int maxBottom = 0;

      foreach (Control childControl in collection.Cast<Control>().Where(childControl => childControl.Visible))
      {
        if (childControl.Bottom > maxBottom)
          maxBottom = childControl.Bottom;
      }

      return maxBottom;
    }

    private void ControlSizeChanged(object sender, EventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this,
        sender, e))
      {
        CalculateHeight(null);
      }
    }
    #endregion

    #region Dispose
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    private BindingSource bindingSource;
    private ExtendedCollapsiblePanel colPanelArchive;
    private ExtendedCollapsiblePanelGroup collapsiblePanelGroup;
    private ExtendedCollapsiblePanel colPanelContracts;
    private ExtendedCollapsiblePanel colPanelAccounting;
    private ExtendedCollapsiblePanel colPanelPersonnel;
    private DeckWorkspace deckWorkspacePersonnel;
    private DeckWorkspace deckWorkspaceCompanyContracts;
    private DeckWorkspace deckWorkspaceAccounting;
    private DeckWorkspace deckWorkspaceArchiveData;
    private ExtendedCollapsiblePanel colPanelProducts;
    private DeckWorkspace deckWorkspaceProducts;
    private ExtendedCollapsiblePanel colPanelOrderRecords;
    private DeckWorkspace deckWorkspaceOrderRecords;
    private ExtendedCollapsiblePanel colPanelOrderManagement;
    private DeckWorkspace deckWorkspaceOrderManagement;
    private ExtendedCollapsiblePanel colPanelOrderProcessing;
    private DeckWorkspace deckWorkspaceOrderProcessing;
    private ExtendedCollapsiblePanel colPanelControlProcess;
    private DeckWorkspace deckWorkspaceControlProcess;
    private ExtendedCollapsiblePanel colPanelCustomFields;
    private DeckWorkspace deckWorkspaceCustomFields;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyMaskView));
      this.collapsiblePanelGroup = new ExtendedCollapsiblePanelGroup();
      this.colPanelCustomFields = new ExtendedCollapsiblePanel(63);
      this.deckWorkspaceCustomFields = new DeckWorkspace();
      this.colPanelControlProcess = new ExtendedCollapsiblePanel(60);
      this.deckWorkspaceControlProcess = new DeckWorkspace();
      this.colPanelOrderRecords = new ExtendedCollapsiblePanel(60);
      this.deckWorkspaceOrderRecords = new DeckWorkspace();
      this.colPanelAccounting = new ExtendedCollapsiblePanel(60);
      this.deckWorkspaceAccounting = new DeckWorkspace();
      this.colPanelPersonnel = new ExtendedCollapsiblePanel(60);
      this.deckWorkspacePersonnel = new DeckWorkspace();
      this.colPanelContracts = new ExtendedCollapsiblePanel(60);
      this.deckWorkspaceCompanyContracts = new DeckWorkspace();
      this.colPanelProducts = new ExtendedCollapsiblePanel(60);
      this.deckWorkspaceProducts = new DeckWorkspace();
      this.colPanelOrderProcessing = new ExtendedCollapsiblePanel(60);
      this.deckWorkspaceOrderProcessing = new DeckWorkspace();
      this.colPanelOrderManagement = new ExtendedCollapsiblePanel(60);
      this.deckWorkspaceOrderManagement = new DeckWorkspace();
      this.colPanelArchive = new ExtendedCollapsiblePanel(61);
      this.deckWorkspaceArchiveData = new DeckWorkspace();
      this.bindingSource = new BindingSource(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.collapsiblePanelGroup)).BeginInit();
      this.collapsiblePanelGroup.SuspendLayout();
      this.colPanelCustomFields.SuspendLayout();
      this.colPanelControlProcess.SuspendLayout();
      this.colPanelOrderRecords.SuspendLayout();
      this.colPanelAccounting.SuspendLayout();
      this.colPanelPersonnel.SuspendLayout();
      this.colPanelContracts.SuspendLayout();
      this.colPanelProducts.SuspendLayout();
      this.colPanelOrderProcessing.SuspendLayout();
      this.colPanelOrderManagement.SuspendLayout();
      this.colPanelArchive.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
      this.SuspendLayout();
      // 
      // collapsiblePanelGroup
      // 
      this.collapsiblePanelGroup.AutoScroll = true;
      this.collapsiblePanelGroup.AutoSize = true;
      this.collapsiblePanelGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.collapsiblePanelGroup.BackColor = Color.Transparent;
      this.collapsiblePanelGroup.Controls.Add(this.colPanelCustomFields);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelControlProcess);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelOrderRecords);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelAccounting);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelPersonnel);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelContracts);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelProducts);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelOrderProcessing);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelOrderManagement);
      this.collapsiblePanelGroup.Controls.Add(this.colPanelArchive);
      this.collapsiblePanelGroup.Location = new Point(0, 0);
      this.collapsiblePanelGroup.MinimumSize = new Size(502, 250);
      this.collapsiblePanelGroup.Name = "collapsiblePanelGroup";
      this.collapsiblePanelGroup.PanelGradient = ((GradientColor)(resources.GetObject("collapsiblePanelGroup.PanelGradient")));
      this.collapsiblePanelGroup.PanelGroupStyle = default(ExtendedCollapsiblePanelGroupStyles);
      this.presentationProvider.SetPresentationKey(this.collapsiblePanelGroup, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.collapsiblePanelGroup, null);
      this.collapsiblePanelGroup.Size = new Size(502, 607);
      this.collapsiblePanelGroup.TabIndex = 12;
      this.presentationProvider.SetUseImage(this.collapsiblePanelGroup, true);
      this.presentationProvider.SetUseText(this.collapsiblePanelGroup, true);
      this.presentationProvider.SetUseToolTip(this.collapsiblePanelGroup, true);
      // 
      // colPanelCustomFields
      // 
      this.colPanelCustomFields.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelCustomFields.BackColor = Color.Transparent;
      this.colPanelCustomFields.Caption = "Individuelle Felder";
      this.colPanelCustomFields.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelCustomFields.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelCustomFields.Controls.Add(this.deckWorkspaceCustomFields);
      this.colPanelCustomFields.CurveRadius = 1;
      this.colPanelCustomFields.ForeColor = SystemColors.WindowText;
      this.colPanelCustomFields.ImageItems.ExtendedImageSet = null;
      this.colPanelCustomFields.Location = new Point(0, 541);
      this.colPanelCustomFields.Name = "colPanelCustomFields";
      this.colPanelCustomFields.PanelGradient.End = Color.White;
      this.colPanelCustomFields.PanelGradient.Start = Color.White;
      this.colPanelCustomFields.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelCustomFields, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelCustomFields, null);
      this.colPanelCustomFields.Size = new Size(502, 63);
      this.colPanelCustomFields.TabIndex = 6;
      this.colPanelCustomFields.Tag = "ProgramPart.CustomFields";
      this.colPanelCustomFields.TextColors.Background = SystemColors.ControlText;
      this.colPanelCustomFields.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelCustomFields.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelCustomFields.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelCustomFields, true);
      this.presentationProvider.SetUseText(this.colPanelCustomFields, true);
      this.presentationProvider.SetUseToolTip(this.colPanelCustomFields, true);
      this.colPanelCustomFields.VertAlignment = StringAlignment.Center;
      this.colPanelCustomFields.Visible = false;
      // 
      // deckWorkspaceCustomFields
      // 
      this.deckWorkspaceCustomFields.Dock = DockStyle.Fill;
      this.deckWorkspaceCustomFields.Location = new Point(2, 22);
      this.deckWorkspaceCustomFields.Name = "deckWorkspaceCustomFields";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceCustomFields, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceCustomFields, null);
      this.deckWorkspaceCustomFields.Size = new Size(498, 39);
      this.deckWorkspaceCustomFields.TabIndex = 0;
      this.deckWorkspaceCustomFields.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceCustomFields, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceCustomFields, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceCustomFields, true);
      this.deckWorkspaceCustomFields.WorkItem = null;
      this.deckWorkspaceCustomFields.WorkspaceManager = null;
      // 
      // colPanelControlProcess
      // 
      this.colPanelControlProcess.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelControlProcess.BackColor = Color.Transparent;
      this.colPanelControlProcess.Caption = "Prüfungsprozess";
      this.colPanelControlProcess.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelControlProcess.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelControlProcess.Controls.Add(this.deckWorkspaceControlProcess);
      this.colPanelControlProcess.CurveRadius = 1;
      this.colPanelControlProcess.ForeColor = SystemColors.WindowText;
      this.colPanelControlProcess.ImageItems.ExtendedImageSet = null;
      this.colPanelControlProcess.Location = new Point(0, 481);
      this.colPanelControlProcess.Name = "colPanelControlProcess";
      this.colPanelControlProcess.PanelGradient.End = Color.White;
      this.colPanelControlProcess.PanelGradient.Start = Color.White;
      this.colPanelControlProcess.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelControlProcess, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelControlProcess, null);
      this.colPanelControlProcess.Size = new Size(502, 60);
      this.colPanelControlProcess.TabIndex = 5;
      this.colPanelControlProcess.Tag = "ProgramPart.CompanyControlProcess";
      this.colPanelControlProcess.TextColors.Background = SystemColors.ControlText;
      this.colPanelControlProcess.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelControlProcess.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelControlProcess.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelControlProcess, true);
      this.presentationProvider.SetUseText(this.colPanelControlProcess, true);
      this.presentationProvider.SetUseToolTip(this.colPanelControlProcess, true);
      this.colPanelControlProcess.VertAlignment = StringAlignment.Center;
      this.colPanelControlProcess.Visible = false;
      // 
      // deckWorkspaceControlProcess
      // 
      this.deckWorkspaceControlProcess.Dock = DockStyle.Fill;
      this.deckWorkspaceControlProcess.Location = new Point(2, 22);
      this.deckWorkspaceControlProcess.Name = "deckWorkspaceControlProcess";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceControlProcess, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceControlProcess, null);
      this.deckWorkspaceControlProcess.Size = new Size(498, 36);
      this.deckWorkspaceControlProcess.TabIndex = 0;
      this.deckWorkspaceControlProcess.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceControlProcess, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceControlProcess, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceControlProcess, true);
      this.deckWorkspaceControlProcess.WorkItem = null;
      this.deckWorkspaceControlProcess.WorkspaceManager = null;
      // 
      // colPanelOrderRecords
      // 
      this.colPanelOrderRecords.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelOrderRecords.BackColor = Color.Transparent;
      this.colPanelOrderRecords.Caption = "Auftragsverwaltung";
      this.colPanelOrderRecords.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelOrderRecords.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelOrderRecords.Controls.Add(this.deckWorkspaceOrderRecords);
      this.colPanelOrderRecords.CurveRadius = 1;
      this.colPanelOrderRecords.ForeColor = SystemColors.WindowText;
      this.colPanelOrderRecords.ImageItems.ExtendedImageSet = null;
      this.colPanelOrderRecords.Location = new Point(0, 421);
      this.colPanelOrderRecords.Name = "colPanelOrderRecords";
      this.colPanelOrderRecords.PanelGradient.End = Color.White;
      this.colPanelOrderRecords.PanelGradient.Start = Color.White;
      this.colPanelOrderRecords.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelOrderRecords, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelOrderRecords, null);
      this.colPanelOrderRecords.Size = new Size(502, 60);
      this.colPanelOrderRecords.TabIndex = 4;
      this.colPanelOrderRecords.Tag = "ProgramPart.CompanyOrderRecords";
      this.colPanelOrderRecords.TextColors.Background = SystemColors.ControlText;
      this.colPanelOrderRecords.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelOrderRecords.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelOrderRecords.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelOrderRecords, true);
      this.presentationProvider.SetUseText(this.colPanelOrderRecords, true);
      this.presentationProvider.SetUseToolTip(this.colPanelOrderRecords, true);
      this.colPanelOrderRecords.VertAlignment = StringAlignment.Center;
      this.colPanelOrderRecords.Visible = false;
      // 
      // deckWorkspaceOrderRecords
      // 
      this.deckWorkspaceOrderRecords.Dock = DockStyle.Fill;
      this.deckWorkspaceOrderRecords.Location = new Point(2, 22);
      this.deckWorkspaceOrderRecords.Name = "deckWorkspaceOrderRecords";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceOrderRecords, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceOrderRecords, null);
      this.deckWorkspaceOrderRecords.Size = new Size(498, 36);
      this.deckWorkspaceOrderRecords.TabIndex = 0;
      this.deckWorkspaceOrderRecords.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceOrderRecords, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceOrderRecords, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceOrderRecords, true);
      this.deckWorkspaceOrderRecords.WorkItem = null;
      this.deckWorkspaceOrderRecords.WorkspaceManager = null;
      // 
      // colPanelAccounting
      // 
      this.colPanelAccounting.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelAccounting.BackColor = Color.Transparent;
      this.colPanelAccounting.Caption = "Rechnungswesen";
      this.colPanelAccounting.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelAccounting.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelAccounting.Controls.Add(this.deckWorkspaceAccounting);
      this.colPanelAccounting.CurveRadius = 1;
      this.colPanelAccounting.ForeColor = SystemColors.WindowText;
      this.colPanelAccounting.ImageItems.ExtendedImageSet = null;
      this.colPanelAccounting.Location = new Point(0, 361);
      this.colPanelAccounting.Name = "colPanelAccounting";
      this.colPanelAccounting.PanelGradient.End = Color.White;
      this.colPanelAccounting.PanelGradient.Start = Color.White;
      this.colPanelAccounting.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelAccounting, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelAccounting, null);
      this.colPanelAccounting.Size = new Size(502, 60);
      this.colPanelAccounting.TabIndex = 4;
      this.colPanelAccounting.Tag = "ProgramPart.CompanyAccounting";
      this.colPanelAccounting.TextColors.Background = SystemColors.ControlText;
      this.colPanelAccounting.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelAccounting.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelAccounting.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelAccounting, true);
      this.presentationProvider.SetUseText(this.colPanelAccounting, true);
      this.presentationProvider.SetUseToolTip(this.colPanelAccounting, true);
      this.colPanelAccounting.VertAlignment = StringAlignment.Center;
      this.colPanelAccounting.Visible = false;
      // 
      // deckWorkspaceAccounting
      // 
      this.deckWorkspaceAccounting.Dock = DockStyle.Fill;
      this.deckWorkspaceAccounting.Location = new Point(2, 22);
      this.deckWorkspaceAccounting.Name = "deckWorkspaceAccounting";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceAccounting, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceAccounting, null);
      this.deckWorkspaceAccounting.Size = new Size(498, 36);
      this.deckWorkspaceAccounting.TabIndex = 1;
      this.deckWorkspaceAccounting.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceAccounting, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceAccounting, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceAccounting, true);
      this.deckWorkspaceAccounting.WorkItem = null;
      this.deckWorkspaceAccounting.WorkspaceManager = null;
      // 
      // colPanelPersonnel
      // 
      this.colPanelPersonnel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelPersonnel.BackColor = Color.Transparent;
      this.colPanelPersonnel.Caption = "Personalwesen";
      this.colPanelPersonnel.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelPersonnel.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelPersonnel.Controls.Add(this.deckWorkspacePersonnel);
      this.colPanelPersonnel.CurveRadius = 1;
      this.colPanelPersonnel.ForeColor = SystemColors.WindowText;
      this.colPanelPersonnel.ImageItems.ExtendedImageSet = null;
      this.colPanelPersonnel.Location = new Point(0, 301);
      this.colPanelPersonnel.Name = "colPanelPersonnel";
      this.colPanelPersonnel.PanelGradient.End = Color.White;
      this.colPanelPersonnel.PanelGradient.Start = Color.White;
      this.colPanelPersonnel.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelPersonnel, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelPersonnel, null);
      this.colPanelPersonnel.Size = new Size(502, 60);
      this.colPanelPersonnel.TabIndex = 4;
      this.colPanelPersonnel.Tag = "PersonnelExtender";
      this.colPanelPersonnel.TextColors.Background = SystemColors.ControlText;
      this.colPanelPersonnel.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelPersonnel.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelPersonnel.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelPersonnel, true);
      this.presentationProvider.SetUseText(this.colPanelPersonnel, true);
      this.presentationProvider.SetUseToolTip(this.colPanelPersonnel, true);
      this.colPanelPersonnel.VertAlignment = StringAlignment.Center;
      this.colPanelPersonnel.Visible = false;
      // 
      // deckWorkspacePersonnel
      // 
      this.deckWorkspacePersonnel.Dock = DockStyle.Fill;
      this.deckWorkspacePersonnel.Location = new Point(2, 22);
      this.deckWorkspacePersonnel.Name = "deckWorkspacePersonnel";
      this.presentationProvider.SetPresentationKey(this.deckWorkspacePersonnel, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspacePersonnel, null);
      this.deckWorkspacePersonnel.Size = new Size(498, 36);
      this.deckWorkspacePersonnel.TabIndex = 0;
      this.deckWorkspacePersonnel.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspacePersonnel, true);
      this.presentationProvider.SetUseText(this.deckWorkspacePersonnel, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspacePersonnel, true);
      this.deckWorkspacePersonnel.WorkItem = null;
      this.deckWorkspacePersonnel.WorkspaceManager = null;
      // 
      // colPanelContracts
      // 
      this.colPanelContracts.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelContracts.BackColor = Color.Transparent;
      this.colPanelContracts.Caption = "Vertragswesen";
      this.colPanelContracts.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelContracts.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelContracts.Controls.Add(this.deckWorkspaceCompanyContracts);
      this.colPanelContracts.CurveRadius = 1;
      this.colPanelContracts.ForeColor = SystemColors.WindowText;
      this.colPanelContracts.ImageItems.ExtendedImageSet = null;
      this.colPanelContracts.Location = new Point(0, 241);
      this.colPanelContracts.Name = "colPanelContracts";
      this.colPanelContracts.PanelGradient.End = Color.White;
      this.colPanelContracts.PanelGradient.Start = Color.White;
      this.colPanelContracts.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelContracts, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelContracts, null);
      this.colPanelContracts.Size = new Size(502, 60);
      this.colPanelContracts.TabIndex = 4;
      this.colPanelContracts.Tag = "ProgramPart.CompanyContracts";
      this.colPanelContracts.TextColors.Background = SystemColors.ControlText;
      this.colPanelContracts.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelContracts.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelContracts.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelContracts, true);
      this.presentationProvider.SetUseText(this.colPanelContracts, true);
      this.presentationProvider.SetUseToolTip(this.colPanelContracts, true);
      this.colPanelContracts.VertAlignment = StringAlignment.Center;
      this.colPanelContracts.Visible = false;
      // 
      // deckWorkspaceCompanyContracts
      // 
      this.deckWorkspaceCompanyContracts.Dock = DockStyle.Fill;
      this.deckWorkspaceCompanyContracts.Location = new Point(2, 22);
      this.deckWorkspaceCompanyContracts.Name = "deckWorkspaceCompanyContracts";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceCompanyContracts, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceCompanyContracts, null);
      this.deckWorkspaceCompanyContracts.Size = new Size(498, 36);
      this.deckWorkspaceCompanyContracts.TabIndex = 0;
      this.deckWorkspaceCompanyContracts.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceCompanyContracts, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceCompanyContracts, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceCompanyContracts, true);
      this.deckWorkspaceCompanyContracts.WorkItem = null;
      this.deckWorkspaceCompanyContracts.WorkspaceManager = null;
      // 
      // colPanelProducts
      // 
      this.colPanelProducts.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelProducts.BackColor = Color.Transparent;
      this.colPanelProducts.Caption = "Artikel";
      this.colPanelProducts.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelProducts.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelProducts.Controls.Add(this.deckWorkspaceProducts);
      this.colPanelProducts.CurveRadius = 1;
      this.colPanelProducts.ForeColor = SystemColors.WindowText;
      this.colPanelProducts.ImageItems.ExtendedImageSet = null;
      this.colPanelProducts.Location = new Point(0, 181);
      this.colPanelProducts.Name = "colPanelProducts";
      this.colPanelProducts.PanelGradient.End = Color.White;
      this.colPanelProducts.PanelGradient.Start = Color.White;
      this.colPanelProducts.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelProducts, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelProducts, null);
      this.colPanelProducts.Size = new Size(502, 60);
      this.colPanelProducts.TabIndex = 4;
      this.colPanelProducts.Tag = "ProgramPart.CompanyProducts";
      this.colPanelProducts.TextColors.Background = SystemColors.ControlText;
      this.colPanelProducts.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelProducts.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelProducts.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelProducts, true);
      this.presentationProvider.SetUseText(this.colPanelProducts, true);
      this.presentationProvider.SetUseToolTip(this.colPanelProducts, true);
      this.colPanelProducts.VertAlignment = StringAlignment.Center;
      this.colPanelProducts.Visible = false;
      // 
      // deckWorkspaceProducts
      // 
      this.deckWorkspaceProducts.Dock = DockStyle.Fill;
      this.deckWorkspaceProducts.Location = new Point(2, 22);
      this.deckWorkspaceProducts.Name = "deckWorkspaceProducts";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceProducts, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceProducts, null);
      this.deckWorkspaceProducts.Size = new Size(498, 36);
      this.deckWorkspaceProducts.TabIndex = 0;
      this.deckWorkspaceProducts.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceProducts, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceProducts, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceProducts, true);
      this.deckWorkspaceProducts.WorkItem = null;
      this.deckWorkspaceProducts.WorkspaceManager = null;
      // 
      // colPanelOrderProcessing
      // 
      this.colPanelOrderProcessing.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelOrderProcessing.BackColor = Color.Transparent;
      this.colPanelOrderProcessing.Caption = "Auftragsbearbeitung";
      this.colPanelOrderProcessing.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelOrderProcessing.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelOrderProcessing.Controls.Add(this.deckWorkspaceOrderProcessing);
      this.colPanelOrderProcessing.CurveRadius = 1;
      this.colPanelOrderProcessing.ForeColor = SystemColors.WindowText;
      this.colPanelOrderProcessing.ImageItems.ExtendedImageSet = null;
      this.colPanelOrderProcessing.Location = new Point(0, 121);
      this.colPanelOrderProcessing.Name = "colPanelOrderProcessing";
      this.colPanelOrderProcessing.PanelGradient.End = Color.White;
      this.colPanelOrderProcessing.PanelGradient.Start = Color.White;
      this.colPanelOrderProcessing.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelOrderProcessing, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelOrderProcessing, null);
      this.colPanelOrderProcessing.Size = new Size(502, 60);
      this.colPanelOrderProcessing.TabIndex = 3;
      this.colPanelOrderProcessing.Tag = "ProgramPart.CompanyOrderProcessing";
      this.colPanelOrderProcessing.TextColors.Background = SystemColors.ControlText;
      this.colPanelOrderProcessing.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelOrderProcessing.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelOrderProcessing.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelOrderProcessing, true);
      this.presentationProvider.SetUseText(this.colPanelOrderProcessing, true);
      this.presentationProvider.SetUseToolTip(this.colPanelOrderProcessing, true);
      this.colPanelOrderProcessing.VertAlignment = StringAlignment.Center;
      this.colPanelOrderProcessing.Visible = false;
      // 
      // deckWorkspaceOrderProcessing
      // 
      this.deckWorkspaceOrderProcessing.Dock = DockStyle.Fill;
      this.deckWorkspaceOrderProcessing.Location = new Point(2, 22);
      this.deckWorkspaceOrderProcessing.Name = "deckWorkspaceOrderProcessing";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceOrderProcessing, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceOrderProcessing, null);
      this.deckWorkspaceOrderProcessing.Size = new Size(498, 36);
      this.deckWorkspaceOrderProcessing.TabIndex = 0;
      this.deckWorkspaceOrderProcessing.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceOrderProcessing, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceOrderProcessing, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceOrderProcessing, true);
      this.deckWorkspaceOrderProcessing.WorkItem = null;
      this.deckWorkspaceOrderProcessing.WorkspaceManager = null;
      // 
      // colPanelOrderManagement
      // 
      this.colPanelOrderManagement.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelOrderManagement.BackColor = Color.Transparent;
      this.colPanelOrderManagement.Caption = "Auftragswesen";
      this.colPanelOrderManagement.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelOrderManagement.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelOrderManagement.Controls.Add(this.deckWorkspaceOrderManagement);
      this.colPanelOrderManagement.CurveRadius = 1;
      this.colPanelOrderManagement.ForeColor = SystemColors.WindowText;
      this.colPanelOrderManagement.ImageItems.ExtendedImageSet = null;
      this.colPanelOrderManagement.Location = new Point(0, 61);
      this.colPanelOrderManagement.Name = "colPanelOrderManagement";
      this.colPanelOrderManagement.PanelGradient.End = Color.White;
      this.colPanelOrderManagement.PanelGradient.Start = Color.White;
      this.colPanelOrderManagement.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelOrderManagement, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelOrderManagement, null);
      this.colPanelOrderManagement.Size = new Size(502, 60);
      this.colPanelOrderManagement.TabIndex = 2;
      this.colPanelOrderManagement.Tag = "ProgramPart.CompanyOrderManagement";
      this.colPanelOrderManagement.TextColors.Background = SystemColors.ControlText;
      this.colPanelOrderManagement.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelOrderManagement.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelOrderManagement.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelOrderManagement, true);
      this.presentationProvider.SetUseText(this.colPanelOrderManagement, true);
      this.presentationProvider.SetUseToolTip(this.colPanelOrderManagement, true);
      this.colPanelOrderManagement.VertAlignment = StringAlignment.Center;
      this.colPanelOrderManagement.Visible = false;
      // 
      // deckWorkspaceOrderManagement
      // 
      this.deckWorkspaceOrderManagement.Dock = DockStyle.Fill;
      this.deckWorkspaceOrderManagement.Location = new Point(2, 22);
      this.deckWorkspaceOrderManagement.Name = "deckWorkspaceOrderManagement";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceOrderManagement, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceOrderManagement, null);
      this.deckWorkspaceOrderManagement.Size = new Size(498, 36);
      this.deckWorkspaceOrderManagement.TabIndex = 0;
      this.deckWorkspaceOrderManagement.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceOrderManagement, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceOrderManagement, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceOrderManagement, true);
      this.deckWorkspaceOrderManagement.WorkItem = null;
      this.deckWorkspaceOrderManagement.WorkspaceManager = null;
      // 
      // colPanelArchive
      // 
      this.colPanelArchive.AccessibleDescription = "";
      this.colPanelArchive.AccessibleName = "";
      this.colPanelArchive.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.colPanelArchive.BackColor = Color.Transparent;
      this.colPanelArchive.Caption = "Archivierung";
      this.colPanelArchive.CaptionGradient.End = Color.FromArgb(206, 207, 206);
      this.colPanelArchive.CaptionGradient.Start = Color.FromArgb(206, 207, 206);
      this.colPanelArchive.Controls.Add(this.deckWorkspaceArchiveData);
      this.colPanelArchive.CurveRadius = 1;
      this.colPanelArchive.ForeColor = SystemColors.WindowText;
      this.colPanelArchive.ImageItems.ExtendedImageSet = null;
      this.colPanelArchive.Location = new Point(0, 0);
      this.colPanelArchive.Margin = new Padding(0, 0, 0, 5);
      this.colPanelArchive.Name = "colPanelArchive";
      this.colPanelArchive.PanelGradient.End = Color.White;
      this.colPanelArchive.PanelGradient.Start = Color.White;
      this.colPanelArchive.PanelStyle = default(ExtendedCollapsiblePanelStyle);
      this.presentationProvider.SetPresentationKey(this.colPanelArchive, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelArchive, null);
      this.colPanelArchive.Size = new Size(502, 61);
      this.colPanelArchive.TabIndex = 1;
      this.colPanelArchive.TextColors.Background = SystemColors.ControlText;
      this.colPanelArchive.TextColors.Foreground = SystemColors.ControlText;
      this.colPanelArchive.TextHighlightColors.Background = SystemColors.ControlText;
      this.colPanelArchive.TextHighlightColors.Foreground = SystemColors.ControlText;
      this.presentationProvider.SetUseImage(this.colPanelArchive, true);
      this.presentationProvider.SetUseText(this.colPanelArchive, true);
      this.presentationProvider.SetUseToolTip(this.colPanelArchive, true);
      this.colPanelArchive.VertAlignment = StringAlignment.Center;
      this.colPanelArchive.Visible = false;
      // 
      // deckWorkspaceArchiveData
      // 
      this.deckWorkspaceArchiveData.Dock = DockStyle.Fill;
      this.deckWorkspaceArchiveData.Location = new Point(2, 22);
      this.deckWorkspaceArchiveData.Name = "deckWorkspaceArchiveData";
      this.presentationProvider.SetPresentationKey(this.deckWorkspaceArchiveData, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceArchiveData, null);
      this.deckWorkspaceArchiveData.Size = new Size(498, 37);
      this.deckWorkspaceArchiveData.TabIndex = 1;
      this.deckWorkspaceArchiveData.TabStop = false;
      this.presentationProvider.SetUseImage(this.deckWorkspaceArchiveData, true);
      this.presentationProvider.SetUseText(this.deckWorkspaceArchiveData, true);
      this.presentationProvider.SetUseToolTip(this.deckWorkspaceArchiveData, true);
      this.deckWorkspaceArchiveData.WorkItem = null;
      this.deckWorkspaceArchiveData.WorkspaceManager = null;
      // 
      // CompanyMaskView
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this.collapsiblePanelGroup);
      this.MaximumSize = new Size(520, 1200);
      this.Name = "CompanyMaskView";
      this.presentationProvider.SetPresentationKey(this, null);
      this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
      this.Size = new Size(354, 364);
      this.presentationProvider.SetUseImage(this, true);
      this.presentationProvider.SetUseText(this, true);
      this.presentationProvider.SetUseToolTip(this, true);
      this.SizeChanged += new EventHandler(this.ControlSizeChanged);
      ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.collapsiblePanelGroup)).EndInit();
      this.collapsiblePanelGroup.ResumeLayout(false);
      this.colPanelCustomFields.ResumeLayout(false);
      this.colPanelControlProcess.ResumeLayout(false);
      this.colPanelOrderRecords.ResumeLayout(false);
      this.colPanelAccounting.ResumeLayout(false);
      this.colPanelPersonnel.ResumeLayout(false);
      this.colPanelContracts.ResumeLayout(false);
      this.colPanelProducts.ResumeLayout(false);
      this.colPanelOrderProcessing.ResumeLayout(false);
      this.colPanelOrderManagement.ResumeLayout(false);
      this.colPanelArchive.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
