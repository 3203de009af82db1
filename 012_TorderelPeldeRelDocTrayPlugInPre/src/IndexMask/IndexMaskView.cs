/*
 * Stacks five collapsible sections, each holding a deck workspace, and keeps every section as tall
 * as the plug-in view shown inside it. When the controller reports a new presentation state,
 * SetBindings binds the group to that presentation and reruns the form configuration whenever a
 * configuration key property changes. ShowExtender shows or hides one section according to its
 * matching active extender, creates that section's plug-in view once and applies the mask
 * configuration. CalculateHeight then sizes the sections from the lowest visible child of each
 * plug-in view, using the scale factor saved in ScaleControl. It runs on resizes, on a size-change
 * topic, on the IsZugferdInvoice flag and on child size events.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.Events.PresentationModel.ShellWorkspace;
using Torderel.Framework.Extenders;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
    [SmartPart("PeldeRel.Dokumentekorb.Presentation.DokumentekorbIndexMaskView")]
    public partial class IndexMaskView : IndexMaskBaseView
    {
        #region Dependency Injection

        /// <summary>
        /// Backing field for Controller; the getter and setter add tracing and the property-changed
        /// subscription around it.
        /// </summary>
        private IndexMaskController controller;

        /// <summary>
        /// Looks up and applies the mask configuration of each extender section in ShowExtender.
        /// </summary>
        [ServiceDependency]
        public IMaskConfigurationManager MaskConfigurationManager { get; set; }

        /// <summary>
        /// Almost everything here goes through this controller: the work item, the command bar host
        /// and the presentation. It must be set before the view loads or binds.
        /// </summary>
        [CreateNew]
        public IndexMaskController Controller
        {
            // Only traces the returned value; no controller is created here.
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(methodTrace, controller);

                    return controller;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    controller = value;

                    // Subscribing here means a presentation-state change on the controller
                    // rebuilds the bindings through ControllerPropertyChanged. A null assignment
                    // clears the field without subscribing.
                    if (controller != null)
                    {
                        controller.PropertyChanged += this.ControllerPropertyChanged;
                    }
                }
            }
        }

        #endregion

        #region control event handlers

        /// <summary>
        /// Reaction on shown event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [OnShown]
        public void OnShellWorkspaceShown(Object sender, WorkspaceEventArgs e)
        {
            // The context menu is attached only once the workspace is shown. When the controller
            // has no command bar host, the view simply gets no context menu.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
            {
                if (this.Controller.CommandbarHost != null)
                {
                    this.Controller.CommandbarHost.AttachContextMenu(this, "IndexMask.ContextMenu");
                }
            }
        }

        /// <summary>
        /// On recalculate panels event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("topic://Torderel.PFT.PeriodsPresentation.SizeChanged", ThreadOption.Caller)]
        public void OnDataChanged(Object sender, DataEventArgs<int> e)
        {
            // The event payload is ignored; passing null recomputes all five sections, and
            // suspending the group's layout keeps it from laying out after each single resize.
            this.collapsiblePanelGroup.SuspendLayout();
            this.CalculateHeight(null);
            this.collapsiblePanelGroup.ResumeLayout();
        }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new index mask view.
        /// </summary>
        public IndexMaskView()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                this.InitializeComponent();
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Override of on load.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, e))
            {
                // The base load runs first; the presentation provider then gets the controller's
                // work item, so Controller must already be set at this point.
                base.OnLoad(e);
                this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;
            }
        }

        /// <summary>
        /// Moves the focus to the next control when Enter is pressed inside the archive data.
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        protected override Boolean ProcessKeyPreview(ref Message m)
        {
            if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
            {
                Tracer.Verbose(Namespace.TraceCategory, "-> Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask.IndexMaskView.ProcessKeyPreview() - Message:" + m);
            }

            // Only key-down messages are looked at; key-up and character messages for Enter pass
            // through untouched.
            if (m.Msg == NativeMethods.WM_KEYDOWN)
            {
                // The check is on the view's active child, so Enter moves focus only while the
                // archive view holds it; in every other section Enter behaves normally.
                if (m.WParam.ToInt32() == (int)Keys.Enter && this.ActiveControl is ArchiveDataView)
                {
                    // The handle comes from the message, so this is the innermost control that has
                    // keyboard focus. It can be a child nested inside a composite control rather
                    // than the archive view itself.
                    Control controlWithFocus = Control.FromHandle(m.HWnd);
                    // When the focused control's parent is named txtNote, Enter keeps its normal
                    // effect there. A control with no parent is skipped as well.
                    if (controlWithFocus != null && controlWithFocus.Parent != null && !controlWithFocus.Parent.Name.Equals("txtNote"))
                    {
                        // Focus is moved, but the message is not marked as handled here: it still
                        // reaches the base method below, and the base method's result is what gets
                        // returned.
                        Utilities.EnterSelectNextControl(this, this, controlWithFocus);

                        if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                        {
                            Tracer.Verbose(Namespace.TraceCategory, "Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask.IndexMaskView.ProcessKeyPreview() - Utilities.EnterSelectNextControl - FocusedControl: " + controlWithFocus.Name);
                        }
                    }
                }
            }

            var returnValue = base.ProcessKeyPreview(ref m);

            if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
            {
                Tracer.Verbose(Namespace.TraceCategory, "<- Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask.IndexMaskView.ProcessKeyPreview() - Result:" + returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Override the method governing data binding.
        /// </summary>
        protected override void SetBindings()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // Every binding below reads from this binding source, so replacing the
                // presentation here rebinds all of them.
                this.bindingSource.DataSource = Controller.IndexMaskPresentation;

                // Formatting is on and updates follow property changes, so the whole group turns
                // enabled or disabled as DocumentSelected changes.
                Binding enabledBinding = this.collapsiblePanelGroup.DataBindings["Enabled"];
                if (enabledBinding != null)
                {
                    this.collapsiblePanelGroup.DataBindings.Remove(enabledBinding);
                }
                Binding visibleBinding = this.colPanelArchive.DataBindings["Visible"];
                if (visibleBinding != null)
                {
                    this.colPanelArchive.DataBindings.Remove(visibleBinding);
                }
                this.collapsiblePanelGroup.DataBindings.Add("Enabled", this.bindingSource, "DocumentSelected", true, DataSourceUpdateMode.OnPropertyChanged);
                this.colPanelArchive.DataBindings.Add("Visible", this.bindingSource, "IndexDataVisible", true, DataSourceUpdateMode.OnPropertyChanged);
                // The extender keys are read once, when binding. A property change is treated as a
                // configuration change only if its name was among these keys at that moment.
                List<string> extenderMaskConfigurationKeys = ((IExtendable)Controller.IndexMaskPresentation).Extenders
                    .OfType<IIndexMaskPresentationExtender>()
                    .Select(indexMaskPresentationExtender => indexMaskPresentationExtender.Key)
                    .ToList();

                // Configuration key changes reapply the form configuration for the changed
                // property. The IsZugferdInvoice flag only recomputes all section heights, since
                // it changes content and not configuration.
                Controller.IndexMaskPresentation.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(IIndexMaskPresentation.IndexDataFormConfigurationKey)
                        || e.PropertyName == nameof(IIndexMaskPresentationExtender.MaskConfigurationKey)
                        || extenderMaskConfigurationKeys.Contains(e.PropertyName))
                    {
                        this.UpdateFormConfiguration(e.PropertyName);
                    }
                    else if (e.PropertyName == nameof(IIndexMaskPresentation.IsZugferdInvoice))
                    {
                        this.CalculateHeight(null);
                    }
                };

                // An empty property name runs the first configuration pass as soon as the bindings
                // exist, without waiting for a property change.
                this.UpdateFormConfiguration(string.Empty);
            }
        }

        /// <summary>
        /// Shows or hides one section according to the active extender whose Key equals the panel's
        /// Tag text. It creates the section's plug-in view once and then applies the extender's
        /// mask configuration to the panel.
        /// </summary>
        private void ShowExtender(string formConfigurationKey, ExtendedCollapsiblePanel collapsiblePanel, DeckWorkspace deckWorkspace)
        {
            IIndexMaskPresentationExtender indexMaskPresentationExtender = Controller.IndexMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>().FirstOrDefault(extender => extender.Key == collapsiblePanel.Tag.ToString());

            // The panel is visible only when a matching extender exists and reports itself
            // visible. Without a match, the panel is hidden and nothing else changes.
            collapsiblePanel.Visible = indexMaskPresentationExtender != null && indexMaskPresentationExtender.Visible;

            if (indexMaskPresentationExtender != null)
            {
                collapsiblePanel.SuspendLayout();

                // The plug-in view is created only while the workspace is empty, so later calls
                // reuse it and only reapply the configuration.
                if (deckWorkspace.ActiveSmartPart == null)
                {
                    // Appending a new Guid to the type name gives each created smart part its own
                    // id. Two views of the same plug-in type therefore do not clash in the
                    // smart-part manager.
                    ISmartPart smartPart = this.Controller.WorkItem.Services.Get<ISmartPartManager>().AddNewSmartPart(indexMaskPresentationExtender.SmartPartType.FullName + Guid.NewGuid(), indexMaskPresentationExtender.SmartPartType, this.Controller.WorkItem);

                    if (smartPart != null)
                    {
                        deckWorkspace.Show(smartPart);
                    }

                    // Only views derived from IndexMaskBaseView report child size changes. For
                    // these, a change resizes just this section by passing its workspace to
                    // CalculateHeight.
                    if (deckWorkspace.ActiveSmartPart is IndexMaskBaseView indexMaskBaseView)
                    {
                        indexMaskBaseView.ChildControlSizeChanged += (object sender, EventArgs e) =>
                        {
                            this.CalculateHeight(deckWorkspace);
                        };
                    }
                }

                // The configuration is applied after the plug-in view exists, so it reaches the
                // controls inside the panel. A null result leaves the panel's current
                // configuration in place.
                IAvailableMaskConfiguration configuration = this.MaskConfigurationManager.GetConfiguration(formConfigurationKey, indexMaskPresentationExtender.MaskConfigurationKey);
                if (configuration != null)
                {
                    this.MaskConfigurationManager.ApplyConfiguration(configuration, collapsiblePanel, indexMaskPresentationExtender.ConfirmConfigurationValue);
                }
                // Passing true performs the layout held back since SuspendLayout at once, now that
                // the view and its configuration are in place.
                collapsiblePanel.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Stays (0, 0) until the first ScaleControl call, so any size computed before the view is
        /// scaled passes a zero factor to the helper.
        /// </summary>
        private SizeF ResizingFactor { get; set; }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, null))
            {
                // The factor is saved before the base scaling, so later height and width
                // computations scale their fixed design values the same way.
                ResizingFactor = factor;
                base.ScaleControl(factor, specified);
            }
        }

        /// <summary>
        /// Calculate overall size of the view.
        /// </summary>
        private void CalculateHeight(DeckWorkspace deckWorkspace)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // Size events from child views and the topic subscription call in here. After
                // disposal the method returns without touching any control.
                if (this.IsDisposed)
                {
                    return;
                }

                // A null argument recomputes every section; a specific workspace recomputes only
                // the section that holds it. An unknown workspace recomputes none, but the width
                // below is still reset.
                if (deckWorkspace == null || deckWorkspace == this.deckWorkspaceArchiveData)
                {
                    this.CalculateDeckWorkspaceHeight(this.colPanelArchive, this.deckWorkspaceArchiveData);
                }

                if (deckWorkspace == null || deckWorkspace == this.deckWorkspaceInboundCommunication)
                {
                    this.CalculateDeckWorkspaceHeight(this.colPanelInboundCommunicationData, this.deckWorkspaceInboundCommunication);
                }

                if (deckWorkspace == null || deckWorkspace == this.deckWorkspaceOutboundCommunication)
                {
                    this.CalculateDeckWorkspaceHeight(this.colPanelOutboundCommunicationData, this.deckWorkspaceOutboundCommunication);
                }

                if (deckWorkspace == null || deckWorkspace == this.deckWorkspacePeriodCalculation)
                {
                    this.CalculateDeckWorkspaceHeight(this.colPanelPeriodData, this.deckWorkspacePeriodCalculation);
                }

                if (deckWorkspace == null || deckWorkspace == this.deckWorkspaceCustomFields)
                {
                    this.CalculateDeckWorkspaceHeight(this.colPanelCustomFields, this.deckWorkspaceCustomFields);
                }

                var width = PresentationHelper.CalculateNewSizeUsingResizingFactor(this.ResizingFactor.Width, 500); // 500 is standard width
                // Only the width is set; the height stays as it is, since the group sizes itself
                // to its contents through AutoSize with GrowAndShrink.
                this.collapsiblePanelGroup.Size = new Size(width, this.collapsiblePanelGroup.Height);
            }
        }

        private void CalculateDeckWorkspaceHeight(ExtendedCollapsiblePanel collapsiblePanel, DeckWorkspace deckWorkspace)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // A section whose workspace is empty, or whose view has no children, keeps its
                // current size; hidden sections included.
                if (deckWorkspace.ActiveSmartPart != null && deckWorkspace.ActiveSmartPart.Controls.Count > 0)
                {
                    // Only direct children are searched. When the view wraps its fields in a flow
                    // panel, the fields are measured inside it and its top padding is added.
                    var mainControl = deckWorkspace.ActiveSmartPart.Controls.OfType<FlowLayoutPanel>().FirstOrDefault();
                    var newPadding = 0;
                    var controlHeight = 0;
                    var upperPadding = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 5); // Padding unter der Überschrift
                    if (mainControl is null)
                    {
                        controlHeight = CalculateSmartPartHeight(deckWorkspace.ActiveSmartPart.Controls);
                        newPadding = upperPadding;
                    }
                    else
                    {
                        // Hier wird die Höhe der UnterElemente ermittelt, um die Fenstergrößen der Mainform korrekt abstufen zu können.
                        controlHeight = CalculateSmartPartHeight(mainControl.Controls);                        
                        newPadding = mainControl.Padding.Top + upperPadding; // Padding oben für die einzelnen Bereiche (Komm-Eingang usw.)
                    }

                    if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                    {
                        Tracer.Verbose(Namespace.TraceCategory, String.Format("CalculateDeckWorkspaceHeight - Old: ColPanelName: {0} Height: {1} Width: {2}", collapsiblePanel.Name, collapsiblePanel.Height, collapsiblePanel.Width));
                    }
                    int lowerPadding = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 25);
                    // Example: with a CollapsedRemainingPanelHeight of 22, no flow panel, helper
                    // results of 5 and 25, and a lowest visible Bottom of 80, the section becomes
                    // 22 + 5 + 80 + 25 = 132 high. The width never changes here.
                    collapsiblePanel.Size = new Size(collapsiblePanel.Width, collapsiblePanel.CollapsedRemainingPanelHeight + newPadding + controlHeight + lowerPadding);
                    if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                    {
                        Tracer.Verbose(Namespace.TraceCategory, String.Format("CalculateDeckWorkspaceHeight - New: ColPanelName: {0} Height: {1} Width: {2}", collapsiblePanel.Name, collapsiblePanel.Height, collapsiblePanel.Width));
                    }

                }
            }
        }

        /// <summary>
        /// Returns the largest Bottom among visible controls, which includes the top offset of the
        /// first control; an empty collection or all-hidden controls give 0. In Windows Forms,
        /// Visible reads false while any parent is hidden, so a view that is not yet shown measures
        /// as 0.
        /// </summary>
        private int CalculateSmartPartHeight(Control.ControlCollection collection)
        {
            var largestBottom = 0;
            foreach (Control childControl in collection.Cast<Control>().Where(childControl => childControl.Visible))
            {
                if (childControl.Bottom > largestBottom)
                {
                    largestBottom = childControl.Bottom;
                }
            }

            return largestBottom;
        }

        #endregion

        #region event handler

        /// <summary>
        /// Wired to the view's own SizeChanged in InitializeComponent. Unlike OnDataChanged, it
        /// resumes with false, so pending layout is not forced at once.
        /// </summary>
        private void ControlSizeChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
            {
                this.collapsiblePanelGroup.SuspendLayout();
                this.CalculateHeight(null);
                this.collapsiblePanelGroup.ResumeLayout(false);
            }
        }

        private void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
            {
                switch(e.PropertyName)
                {
                    // Only a change of the presentation state key rebuilds the bindings; all other
                    // controller properties are ignored here.
                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation":
                        this.SetBindings();
                        break;
                }
            }
        }

        #endregion

        #region Winform Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not when
            // running from a finalizer; the base class then releases the rest.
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
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(IndexMaskView));
            this.pnlBugFix = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.tableLayoutPanelIndexMask = new System.Windows.Forms.TableLayoutPanel();
            this.collapsiblePanelGroup = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelGroup();
            this.colPanelCustomFields = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel(63);
            this.deckWorkspaceCustomFields = new DeckWorkspace();
            this.colPanelPeriodData = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel(60);
            this.deckWorkspacePeriodCalculation = new DeckWorkspace();
            this.colPanelOutboundCommunicationData = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel(60);
            this.deckWorkspaceOutboundCommunication = new DeckWorkspace();
            this.colPanelInboundCommunicationData = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel(60);
            this.deckWorkspaceInboundCommunication = new DeckWorkspace();
            this.colPanelArchive = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel(60);
            this.deckWorkspaceArchiveData = new DeckWorkspace();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBugFix)).BeginInit();
            this.pnlBugFix.SuspendLayout();
            this.tableLayoutPanelIndexMask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.collapsiblePanelGroup)).BeginInit();
            this.collapsiblePanelGroup.SuspendLayout();
            this.colPanelCustomFields.SuspendLayout();
            this.colPanelPeriodData.SuspendLayout();
            this.colPanelOutboundCommunicationData.SuspendLayout();
            this.colPanelInboundCommunicationData.SuspendLayout();
            this.colPanelArchive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBugFix
            // 
            this.pnlBugFix.AutoScroll = true;
            this.pnlBugFix.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBugFix.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.pnlBugFix.Controls.Add(this.tableLayoutPanelIndexMask);
            this.pnlBugFix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBugFix.FixNestedResizing = true;
            this.pnlBugFix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlBugFix.Location = new System.Drawing.Point(0, 0);
            this.pnlBugFix.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBugFix.MinimumSize = new System.Drawing.Size(2, 2);
            this.pnlBugFix.Name = "pnlBugFix";
            this.presentationProvider.SetPresentationKey(this.pnlBugFix, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.pnlBugFix, null);
            this.pnlBugFix.Size = new System.Drawing.Size(500, 270);
            this.pnlBugFix.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.pnlBugFix, true);
            this.presentationProvider.SetUseText(this.pnlBugFix, true);
            this.presentationProvider.SetUseToolTip(this.pnlBugFix, true);
            // 
            // tableLayoutPanelIndexMask
            // 
            this.tableLayoutPanelIndexMask.AutoScroll = true;
            this.tableLayoutPanelIndexMask.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelIndexMask.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelIndexMask.ColumnCount = 1;
            this.tableLayoutPanelIndexMask.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelIndexMask.Controls.Add(this.collapsiblePanelGroup, 0, 0);
            this.tableLayoutPanelIndexMask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelIndexMask.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelIndexMask.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelIndexMask.Name = "tableLayoutPanelIndexMask";
            this.presentationProvider.SetPresentationKey(this.tableLayoutPanelIndexMask, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.tableLayoutPanelIndexMask, null);            
            this.tableLayoutPanelIndexMask.RowCount = 1;
            this.tableLayoutPanelIndexMask.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelIndexMask.Size = new System.Drawing.Size(500, 270);
            this.tableLayoutPanelIndexMask.TabIndex = 7;
            this.presentationProvider.SetUseImage(this.tableLayoutPanelIndexMask, true);
            this.presentationProvider.SetUseText(this.tableLayoutPanelIndexMask, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutPanelIndexMask, true);
            // 
            // collapsiblePanelGroup
            // 
            this.collapsiblePanelGroup.AutoScroll = true;
            this.collapsiblePanelGroup.AutoSize = true;
            this.collapsiblePanelGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.collapsiblePanelGroup.BackColor = System.Drawing.Color.Transparent;
            this.collapsiblePanelGroup.Controls.Add(this.colPanelCustomFields);
            this.collapsiblePanelGroup.Controls.Add(this.colPanelPeriodData);
            this.collapsiblePanelGroup.Controls.Add(this.colPanelOutboundCommunicationData);
            this.collapsiblePanelGroup.Controls.Add(this.colPanelInboundCommunicationData);
            this.collapsiblePanelGroup.Controls.Add(this.colPanelArchive);
            this.collapsiblePanelGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collapsiblePanelGroup.Location = new System.Drawing.Point(0, 0);
            this.collapsiblePanelGroup.Margin = new System.Windows.Forms.Padding(0);
            this.collapsiblePanelGroup.MaximumSize = new System.Drawing.Size(500, 0);
            this.collapsiblePanelGroup.MinimumSize = new System.Drawing.Size(500, 0);
            this.collapsiblePanelGroup.Name = "collapsiblePanelGroup";
            this.collapsiblePanelGroup.PanelGradient = ((Torderel.Framework.Windows.Controls.GradientColor)(resources.GetObject("collapsiblePanelGroup.PanelGradient")));
            this.collapsiblePanelGroup.PanelGroupStyle = Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelGroupStyles.Office2010;
            this.presentationProvider.SetPresentationKey(this.collapsiblePanelGroup, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.collapsiblePanelGroup, null);
            this.collapsiblePanelGroup.Size = new System.Drawing.Size(500, 306);
            this.collapsiblePanelGroup.TabIndex = 12;
            this.presentationProvider.SetUseImage(this.collapsiblePanelGroup, true);
            this.presentationProvider.SetUseText(this.collapsiblePanelGroup, true);
            this.presentationProvider.SetUseToolTip(this.collapsiblePanelGroup, true);
            // 
            // colPanelCustomFields
            // 
            this.colPanelCustomFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colPanelCustomFields.BackColor = System.Drawing.Color.Transparent;
            this.colPanelCustomFields.Caption = "Individuelle Felder";
            this.colPanelCustomFields.CaptionGradient.End = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelCustomFields.CaptionGradient.Start = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelCustomFields.Controls.Add(this.deckWorkspaceCustomFields);
            this.colPanelCustomFields.CurveRadius = 1;
            this.colPanelCustomFields.ForeColor = System.Drawing.SystemColors.WindowText;
            this.colPanelCustomFields.ImageItems.ExtendedImageSet = null;
            this.colPanelCustomFields.Location = new System.Drawing.Point(0, 240);
            this.colPanelCustomFields.MaximumSize = new System.Drawing.Size(500, 0);
            this.colPanelCustomFields.MinimumSize = new System.Drawing.Size(500, 63);
            this.colPanelCustomFields.Name = "colPanelCustomFields";
            this.colPanelCustomFields.PanelGradient.End = System.Drawing.Color.White;
            this.colPanelCustomFields.PanelGradient.Start = System.Drawing.Color.White;
            this.colPanelCustomFields.PanelStyle = Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelStyle.RoundedCorners;
            this.presentationProvider.SetPresentationKey(this.colPanelCustomFields, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelCustomFields, null);
            this.colPanelCustomFields.Size = new System.Drawing.Size(500, 63);
            this.colPanelCustomFields.TabIndex = 6;
            this.colPanelCustomFields.Tag = "ProgramPart.CustomFields";
            this.colPanelCustomFields.TextColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelCustomFields.TextColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.colPanelCustomFields.TextHighlightColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelCustomFields.TextHighlightColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.presentationProvider.SetUseImage(this.colPanelCustomFields, true);
            this.presentationProvider.SetUseText(this.colPanelCustomFields, true);
            this.presentationProvider.SetUseToolTip(this.colPanelCustomFields, true);
            this.colPanelCustomFields.VertAlignment = System.Drawing.StringAlignment.Center;
            this.colPanelCustomFields.Visible = false;
            // 
            // deckWorkspaceCustomFields
            // 
            this.deckWorkspaceCustomFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceCustomFields.Location = new System.Drawing.Point(2, 22);
            this.deckWorkspaceCustomFields.Name = "deckWorkspaceCustomFields";
            this.presentationProvider.SetPresentationKey(this.deckWorkspaceCustomFields, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceCustomFields, null);
            this.deckWorkspaceCustomFields.Size = new System.Drawing.Size(496, 39);
            this.deckWorkspaceCustomFields.TabIndex = 0;
            this.deckWorkspaceCustomFields.TabStop = false;
            this.presentationProvider.SetUseImage(this.deckWorkspaceCustomFields, true);
            this.presentationProvider.SetUseText(this.deckWorkspaceCustomFields, true);
            this.presentationProvider.SetUseToolTip(this.deckWorkspaceCustomFields, true);
            this.deckWorkspaceCustomFields.WorkItem = null;
            this.deckWorkspaceCustomFields.WorkspaceManager = null;
            // 
            // colPanelPeriodData
            // 
            this.colPanelPeriodData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colPanelPeriodData.BackColor = System.Drawing.Color.Transparent;
            this.colPanelPeriodData.Caption = "Fristberechnung";
            this.colPanelPeriodData.CaptionGradient.End = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelPeriodData.CaptionGradient.Start = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelPeriodData.Controls.Add(this.deckWorkspacePeriodCalculation);
            this.colPanelPeriodData.CurveRadius = 1;
            this.colPanelPeriodData.ForeColor = System.Drawing.SystemColors.WindowText;
            this.colPanelPeriodData.ImageItems.ExtendedImageSet = null;
            this.colPanelPeriodData.Location = new System.Drawing.Point(0, 180);
            this.colPanelPeriodData.Margin = new System.Windows.Forms.Padding(0);
            this.colPanelPeriodData.MaximumSize = new System.Drawing.Size(500, 0);
            this.colPanelPeriodData.MinimumSize = new System.Drawing.Size(500, 60);
            this.colPanelPeriodData.Name = "colPanelPeriodData";
            this.colPanelPeriodData.PanelGradient.End = System.Drawing.Color.White;
            this.colPanelPeriodData.PanelGradient.Start = System.Drawing.Color.White;
            this.colPanelPeriodData.PanelStyle = Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelStyle.RoundedCorners;
            this.presentationProvider.SetPresentationKey(this.colPanelPeriodData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelPeriodData, null);
            this.colPanelPeriodData.Size = new System.Drawing.Size(500, 60);
            this.colPanelPeriodData.TabIndex = 3;
            this.colPanelPeriodData.Tag = "ProgramPart.Periods";
            this.colPanelPeriodData.TextColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelPeriodData.TextColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.colPanelPeriodData.TextHighlightColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelPeriodData.TextHighlightColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.presentationProvider.SetUseImage(this.colPanelPeriodData, true);
            this.presentationProvider.SetUseText(this.colPanelPeriodData, true);
            this.presentationProvider.SetUseToolTip(this.colPanelPeriodData, true);
            this.colPanelPeriodData.VertAlignment = System.Drawing.StringAlignment.Center;
            this.colPanelPeriodData.Visible = false;
            // 
            // deckWorkspacePeriodCalculation
            // 
            this.deckWorkspacePeriodCalculation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspacePeriodCalculation.Location = new System.Drawing.Point(2, 22);
            this.deckWorkspacePeriodCalculation.Name = "deckWorkspacePeriodCalculation";
            this.presentationProvider.SetPresentationKey(this.deckWorkspacePeriodCalculation, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspacePeriodCalculation, null);
            this.deckWorkspacePeriodCalculation.Size = new System.Drawing.Size(496, 36);
            this.deckWorkspacePeriodCalculation.TabIndex = 1;
            this.deckWorkspacePeriodCalculation.TabStop = false;
            this.presentationProvider.SetUseImage(this.deckWorkspacePeriodCalculation, true);
            this.presentationProvider.SetUseText(this.deckWorkspacePeriodCalculation, true);
            this.presentationProvider.SetUseToolTip(this.deckWorkspacePeriodCalculation, true);
            this.deckWorkspacePeriodCalculation.WorkItem = null;
            this.deckWorkspacePeriodCalculation.WorkspaceManager = null;
            // 
            // colPanelOutboundCommunicationData
            // 
            this.colPanelOutboundCommunicationData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colPanelOutboundCommunicationData.BackColor = System.Drawing.Color.Transparent;
            this.colPanelOutboundCommunicationData.Caption = "Postausgang";
            this.colPanelOutboundCommunicationData.CaptionGradient.End = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelOutboundCommunicationData.CaptionGradient.Start = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelOutboundCommunicationData.Controls.Add(this.deckWorkspaceOutboundCommunication);
            this.colPanelOutboundCommunicationData.CurveRadius = 1;
            this.colPanelOutboundCommunicationData.ForeColor = System.Drawing.SystemColors.WindowText;
            this.colPanelOutboundCommunicationData.ImageItems.ExtendedImageSet = null;
            this.colPanelOutboundCommunicationData.Location = new System.Drawing.Point(0, 120);
            this.colPanelOutboundCommunicationData.Margin = new System.Windows.Forms.Padding(0);
            this.colPanelOutboundCommunicationData.MaximumSize = new System.Drawing.Size(500, 0);
            this.colPanelOutboundCommunicationData.MinimumSize = new System.Drawing.Size(500, 60);
            this.colPanelOutboundCommunicationData.Name = "colPanelOutboundCommunicationData";
            this.colPanelOutboundCommunicationData.PanelGradient.End = System.Drawing.Color.White;
            this.colPanelOutboundCommunicationData.PanelGradient.Start = System.Drawing.Color.White;
            this.colPanelOutboundCommunicationData.PanelStyle = Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelStyle.RoundedCorners;
            this.presentationProvider.SetPresentationKey(this.colPanelOutboundCommunicationData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelOutboundCommunicationData, null);
            this.colPanelOutboundCommunicationData.Size = new System.Drawing.Size(500, 60);
            this.colPanelOutboundCommunicationData.TabIndex = 4;
            this.colPanelOutboundCommunicationData.Tag = "ProgramPart.OutboundCommunication";
            this.colPanelOutboundCommunicationData.TextColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelOutboundCommunicationData.TextColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.colPanelOutboundCommunicationData.TextHighlightColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelOutboundCommunicationData.TextHighlightColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.presentationProvider.SetUseImage(this.colPanelOutboundCommunicationData, true);
            this.presentationProvider.SetUseText(this.colPanelOutboundCommunicationData, true);
            this.presentationProvider.SetUseToolTip(this.colPanelOutboundCommunicationData, true);
            this.colPanelOutboundCommunicationData.VertAlignment = System.Drawing.StringAlignment.Center;
            this.colPanelOutboundCommunicationData.Visible = false;
            // 
            // deckWorkspaceOutboundCommunication
            // 
            this.deckWorkspaceOutboundCommunication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceOutboundCommunication.Location = new System.Drawing.Point(2, 22);
            this.deckWorkspaceOutboundCommunication.Name = "deckWorkspaceOutboundCommunication";
            this.presentationProvider.SetPresentationKey(this.deckWorkspaceOutboundCommunication, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceOutboundCommunication, null);
            this.deckWorkspaceOutboundCommunication.Size = new System.Drawing.Size(496, 36);
            this.deckWorkspaceOutboundCommunication.TabIndex = 0;
            this.deckWorkspaceOutboundCommunication.TabStop = false;
            this.presentationProvider.SetUseImage(this.deckWorkspaceOutboundCommunication, true);
            this.presentationProvider.SetUseText(this.deckWorkspaceOutboundCommunication, true);
            this.presentationProvider.SetUseToolTip(this.deckWorkspaceOutboundCommunication, true);
            this.deckWorkspaceOutboundCommunication.WorkItem = null;
            this.deckWorkspaceOutboundCommunication.WorkspaceManager = null;
            // 
            // colPanelInboundCommunicationData
            // 
            this.colPanelInboundCommunicationData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colPanelInboundCommunicationData.BackColor = System.Drawing.Color.Transparent;
            this.colPanelInboundCommunicationData.Caption = "Posteingang";
            this.colPanelInboundCommunicationData.CaptionGradient.End = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelInboundCommunicationData.CaptionGradient.Start = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelInboundCommunicationData.Controls.Add(this.deckWorkspaceInboundCommunication);
            this.colPanelInboundCommunicationData.CurveRadius = 1;
            this.colPanelInboundCommunicationData.ForeColor = System.Drawing.SystemColors.WindowText;
            this.colPanelInboundCommunicationData.ImageItems.ExtendedImageSet = null;
            this.colPanelInboundCommunicationData.Location = new System.Drawing.Point(0, 60);
            this.colPanelInboundCommunicationData.Margin = new System.Windows.Forms.Padding(0);
            this.colPanelInboundCommunicationData.MaximumSize = new System.Drawing.Size(500, 0);
            this.colPanelInboundCommunicationData.MinimumSize = new System.Drawing.Size(500, 60);
            this.colPanelInboundCommunicationData.Name = "colPanelInboundCommunicationData";
            this.colPanelInboundCommunicationData.PanelGradient.End = System.Drawing.Color.White;
            this.colPanelInboundCommunicationData.PanelGradient.Start = System.Drawing.Color.White;
            this.colPanelInboundCommunicationData.PanelStyle = Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelStyle.RoundedCorners;
            this.presentationProvider.SetPresentationKey(this.colPanelInboundCommunicationData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelInboundCommunicationData, null);
            this.colPanelInboundCommunicationData.Size = new System.Drawing.Size(500, 60);
            this.colPanelInboundCommunicationData.TabIndex = 2;
            this.colPanelInboundCommunicationData.Tag = "ProgramPart.InboundCommunication";
            this.colPanelInboundCommunicationData.TextColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelInboundCommunicationData.TextColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.colPanelInboundCommunicationData.TextHighlightColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelInboundCommunicationData.TextHighlightColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.presentationProvider.SetUseImage(this.colPanelInboundCommunicationData, true);
            this.presentationProvider.SetUseText(this.colPanelInboundCommunicationData, true);
            this.presentationProvider.SetUseToolTip(this.colPanelInboundCommunicationData, true);
            this.colPanelInboundCommunicationData.VertAlignment = System.Drawing.StringAlignment.Center;
            this.colPanelInboundCommunicationData.Visible = false;
            // 
            // deckWorkspaceInboundCommunication
            // 
            this.deckWorkspaceInboundCommunication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceInboundCommunication.Location = new System.Drawing.Point(2, 22);
            this.deckWorkspaceInboundCommunication.Name = "deckWorkspaceInboundCommunication";
            this.presentationProvider.SetPresentationKey(this.deckWorkspaceInboundCommunication, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceInboundCommunication, null);
            this.deckWorkspaceInboundCommunication.Size = new System.Drawing.Size(496, 36);
            this.deckWorkspaceInboundCommunication.TabIndex = 0;
            this.deckWorkspaceInboundCommunication.TabStop = false;
            this.presentationProvider.SetUseImage(this.deckWorkspaceInboundCommunication, true);
            this.presentationProvider.SetUseText(this.deckWorkspaceInboundCommunication, true);
            this.presentationProvider.SetUseToolTip(this.deckWorkspaceInboundCommunication, true);
            this.deckWorkspaceInboundCommunication.WorkItem = null;
            this.deckWorkspaceInboundCommunication.WorkspaceManager = null;
            // 
            // colPanelArchive
            // 
            this.colPanelArchive.AccessibleDescription = "";
            this.colPanelArchive.AccessibleName = "";
            this.colPanelArchive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colPanelArchive.BackColor = System.Drawing.Color.Transparent;
            this.colPanelArchive.Caption = "Archivierung";
            this.colPanelArchive.CaptionGradient.End = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelArchive.CaptionGradient.Start = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelArchive.Controls.Add(this.deckWorkspaceArchiveData);
            this.colPanelArchive.CurveRadius = 1;
            this.colPanelArchive.ForeColor = System.Drawing.SystemColors.WindowText;
            this.colPanelArchive.ImageItems.ExtendedImageSet = null;
            this.colPanelArchive.Location = new System.Drawing.Point(0, 0);
            this.colPanelArchive.Margin = new System.Windows.Forms.Padding(0);
            this.colPanelArchive.MaximumSize = new System.Drawing.Size(500, 0);
            this.colPanelArchive.MinimumSize = new System.Drawing.Size(500, 60);
            this.colPanelArchive.Name = "colPanelArchive";
            this.colPanelArchive.PanelGradient.End = System.Drawing.Color.White;
            this.colPanelArchive.PanelGradient.Start = System.Drawing.Color.White;
            this.colPanelArchive.PanelStyle = Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelStyle.RoundedCorners;
            this.presentationProvider.SetPresentationKey(this.colPanelArchive, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelArchive, null);
            this.colPanelArchive.Size = new System.Drawing.Size(500, 60);
            this.colPanelArchive.TabIndex = 1;
            this.colPanelArchive.TextColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelArchive.TextColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.colPanelArchive.TextHighlightColors.Background = System.Drawing.SystemColors.ControlText;
            this.colPanelArchive.TextHighlightColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.presentationProvider.SetUseImage(this.colPanelArchive, true);
            this.presentationProvider.SetUseText(this.colPanelArchive, true);
            this.presentationProvider.SetUseToolTip(this.colPanelArchive, true);
            this.colPanelArchive.VertAlignment = System.Drawing.StringAlignment.Center;
            this.colPanelArchive.Visible = false;
            // 
            // deckWorkspaceArchiveData
            // 
            this.deckWorkspaceArchiveData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceArchiveData.Location = new System.Drawing.Point(2, 22);
            this.deckWorkspaceArchiveData.Name = "deckWorkspaceArchiveData";
            this.presentationProvider.SetPresentationKey(this.deckWorkspaceArchiveData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceArchiveData, null);
            this.deckWorkspaceArchiveData.Size = new System.Drawing.Size(496, 36);
            this.deckWorkspaceArchiveData.TabIndex = 1;
            this.deckWorkspaceArchiveData.TabStop = false;
            this.presentationProvider.SetUseImage(this.deckWorkspaceArchiveData, true);
            this.presentationProvider.SetUseText(this.deckWorkspaceArchiveData, true);
            this.presentationProvider.SetUseToolTip(this.deckWorkspaceArchiveData, true);
            this.deckWorkspaceArchiveData.WorkItem = null;
            this.deckWorkspaceArchiveData.WorkspaceManager = null;
            // 
            // IndexMaskView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBugFix);
            this.Name = "IndexMaskView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(500, 270);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            this.SizeChanged += new System.EventHandler(this.ControlSizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBugFix)).EndInit();
            this.pnlBugFix.ResumeLayout(false);
            this.tableLayoutPanelIndexMask.ResumeLayout(false);
            this.tableLayoutPanelIndexMask.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.collapsiblePanelGroup)).EndInit();
            this.collapsiblePanelGroup.ResumeLayout(false);
            this.colPanelCustomFields.ResumeLayout(false);
            this.colPanelPeriodData.ResumeLayout(false);
            this.colPanelOutboundCommunicationData.ResumeLayout(false);
            this.colPanelInboundCommunicationData.ResumeLayout(false);
            this.colPanelArchive.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Owns components created with it, such as the binding source and the outer panel, so
        /// Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the controller's current presentation; set in SetBindings and read by the Enabled
        /// and Visible bindings.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        /// <summary>
        /// Its visibility is bound to IndexDataVisible, and it is the only section without a Tag in
        /// the designer code.
        /// </summary>
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel colPanelArchive;
        /// <summary>
        /// Its Enabled state follows DocumentSelected, and CalculateHeight resets its width after
        /// every height pass.
        /// </summary>
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelGroup collapsiblePanelGroup;
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel colPanelInboundCommunicationData;
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel colPanelPeriodData;
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel colPanelOutboundCommunicationData;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceOutboundCommunication;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceInboundCommunication;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspacePeriodCalculation;
        /// <summary>
        /// Entering this workspace's view is what makes ProcessKeyPreview move focus on Enter.
        /// </summary>
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceArchiveData;
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel colPanelCustomFields;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceCustomFields;
        /// <summary>
        /// Outer fill panel with auto-scroll that holds the table layout and, through it, the
        /// section group.
        /// </summary>
        private Torderel.Framework.Windows.Controls.ExtendedPanel pnlBugFix;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelIndexMask;

        #endregion
    }
}
