/*
 * Hosts an archive-data panel and an optional multi-entry panel, each a collapsible panel around a
 * deck workspace, inside a panel group fixed at 500 pixels wide. Once the controller's
 * presentation exists, SetBindings ties the group's Enabled and the archive panel's Visible to it
 * and reruns the form configuration whenever a configuration key changes. ShowExtender fills a
 * deck workspace with a new smart part once and then applies the matching mask configuration on
 * every call. Size changes of the view or of a hosted sub-view lead to CalculateHeight, which fits
 * each panel to its content and then sets the group to the sum of the visible panels. Both size
 * calculations use the factor stored by ScaleControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Events.PresentationModel.ShellWorkspace;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
    /// <summary>
    /// Die Index-Maske GUI
    /// </summary>
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Association.IndexMask")]
    public partial class AssociationMaskView : AssociationMaskBaseView
    {
        /// <summary>
        /// Windows-Nachricht für einen Tastendruck
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// Der Service "Maskenkonfiguration Manager":
        /// </summary>
        [ServiceDependency]
        public IMaskConfigurationManager MaskConfigurationManager { get; set; }

        /// <summary>
        /// Die Prenstation-Controller-Referenz
        /// </summary>
        [CreateNew]
        public AssociationMaskController Controller
        {
            get { return controller; }
            // Detaches from the previous controller only when a different one is assigned, so the
            // view never keeps reacting to a controller it no longer holds.
            set
            {
                // von alten Controller abkoppeln:
                if (controller != null && controller != value)
                {
                    controller.PropertyChanged -= ControllerPropertyChanged;
                }

                // Auf neuen Controller überwachen:
                controller = value;
                if (controller != null)
                {
                    // Removing before adding keeps exactly one subscription when the same
                    // controller is assigned again; a second subscription would run
                    // ControllerPropertyChanged, and so SetBindings, twice per change.
                    controller.PropertyChanged -= ControllerPropertyChanged;
                    controller.PropertyChanged += ControllerPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Die Controller-Referenz
        /// </summary>
        private AssociationMaskController controller;

        #region SmartParts

        /// <summary>
        /// Wird aufgerufen wenn der Docktray angezeigt wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [OnShown]
        public void OnShellWorkspaceShown(object sender, WorkspaceEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { sender, e }))
            {
                // The context menu is attached only when the controller has a command bar host;
                // without one the view is shown with no context menu.
                if (Controller.CommandbarHost != null)
                {
                    Controller.CommandbarHost.AttachContextMenu(this, "IndexMask.ContextMenu");
                }
            }
        }

        #endregion

        #region colored Index-Section workaround
        /// <summary>
        /// Klassene Deckworkspaces mit direktem Index
        /// </summary>
        private readonly List<DeckWorkspace> _deckWorkspaces = new List<DeckWorkspace>();
        #endregion

        /// <summary>
        /// Erzeugt eine neue Instanz von <see cref="AssociationMaskView"/>
        /// </summary>
        public AssociationMaskView()
        {
            // Only designer setup runs here; Controller is first used in OnLoad and in the event
            // handlers.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                InitializeComponent();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { e }))
            {
                base.OnLoad(e);
                presentationProvider.OwnerWorkItem = Controller.WorkItem;

                // Binds here only if nothing is bound yet and the presentation already exists; if
                // the presentation arrives later, ControllerPropertyChanged calls SetBindings
                // instead.
                if (bindingSource.DataSource == null && Controller.AssociationMaskPresentation != null)
                {
                    SetBindings();
                }

                // The archive deck workspace is recorded in _deckWorkspaces on every load.
                _deckWorkspaces.Add(deckWorkspaceArchiveData);
            }
        }

        /// <summary>
        /// Behandelt die Enter-Taste, um entsprechende Felder zu überspringen
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Both checks guard the trace, so the message text is only built when verbose tracing
            // is on.
            if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
            {
                Tracer.Verbose(Namespace.TraceCategory, "-> Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.AssociationMaskView.ProcessKeyPreview() - Message:" + m);
            }
            // For WM_KEYDOWN the virtual key code is in WParam, so it can be compared with
            // Keys.Enter directly.
            if (m.Msg == WM_KEYDOWN)
            {
                if (m.WParam.ToInt32() == (Int32)Keys.Enter)
                {
                    // Einen Enter-Event auf dem Index-Formular zum nächsten Control springen lassen wenn das Parent-Control
                    // nicht 'txtNote' heißt.
                    if (this.ActiveControl is AssociationArchiveDataView)
                    {
                        // FromHandle returns null when the handle belongs to no control, and such
                        // a message passes on unchanged.
                        Control window = Control.FromHandle(m.HWnd);
                        if ((window != null) && (window.Parent != null) && (!window.Parent.Name.Equals("txtNote")))
                        {
                            // Focus moves in addition to the normal handling: the message still
                            // reaches base.ProcessKeyPreview below, and that result is what this
                            // method returns.
                            Utilities.EnterSelectNextControl(this, this, window);
                            if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                            {
                                Tracer.Verbose(Namespace.TraceCategory, "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.AssociationMaskView.ProcessKeyPreview() - Utilities.EnterSelectNextControl - FocusedControl: " + window.Name);
                            }
                        }
                    }
                }
            }
            bool res = base.ProcessKeyPreview(ref m);
            if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
            {
                Tracer.Verbose(Namespace.TraceCategory, "<- Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.AssociationMaskView.ProcessKeyPreview() - Result:" + res);
            }
            return res;
        }

        /// <summary>
        /// Stellt die Bindings für die Steuerelemente bereit.
        /// </summary>
        protected override void SetBindings()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // Once this is set, OnLoad no longer calls SetBindings because DataSource is no
                // longer null.
                bindingSource.DataSource = Controller.AssociationMaskPresentation;

                // Both bindings use formatting and update on property change; while no document is
                // selected the whole group is disabled, and the archive panel, hidden by the
                // designer, appears only when IndexDataVisible is true.
                collapsiblePanelGroup.DataBindings.Add("Enabled", bindingSource, "DocumentSelected", true, DataSourceUpdateMode.OnPropertyChanged);
                colPanelArchive.DataBindings.Add("Visible", bindingSource, "IndexDataVisible", true, DataSourceUpdateMode.OnPropertyChanged);

                // The extender keys are taken once, here; an extender added to the presentation
                // later does not trigger a reconfiguration through this handler.
                var extenderMaskConfigurationKeys = Controller.AssociationMaskPresentation.Extenders.OfType<IIndexMaskPresentationExtender>().Select(indexMaskPresentationExtender => indexMaskPresentationExtender.Key).ToList();

                Controller.AssociationMaskPresentation.PropertyChanged +=
                    delegate(object sender, PropertyChangedEventArgs e)
                        {
                            // Only the index data form key, the mask key or one of those extender
                            // keys reruns the form configuration, and the changed property name is
                            // passed on.
                            if (e.PropertyName == "IndexDataFormConfigurationKey" || e.PropertyName == "MaskConfigurationKey" || extenderMaskConfigurationKeys.Contains(e.PropertyName))
                            {
                                UpdateFormConfiguration(e.PropertyName);
                            }
                        };
                // The empty name runs the configuration once for the current state right after
                // binding.
                UpdateFormConfiguration(string.Empty);
            }
        }


        /// <summary>
        /// Zeigt die Extender an, die in AssociationMaskPresentation enthalten sind
        /// </summary>
        private void ShowExtenders()
        {
            // Only the multi-entry panel is driven by an extender; the archive panel gets its
            // visibility from the binding.
            ShowExtender("ProgramPart.AssociationMultiIndexingData", colPanelMultiIndexingData, deckWorkspaceMultiIndexingData);
        }

        /// <summary>
        /// Sorgt dafür, dass die entsprechend übergebene Extender-Presentation angezeigt wird.
        /// </summary>
        /// <param name="formConfigurationKey">Der FormConfiguration-Key für die Extenderpresentation</param>
        /// <param name="collapsiblePanel">Das ExtendedCollapsiblePanel in dem die <see cref="ISmartPart"/> angezeigt wird</param>
        /// <param name="deckWorkspace">Die <see cref="DeckWorkspace"/> in der die <see cref="ISmartPart"/> angezeigt wird</param>
        private void ShowExtender(string formConfigurationKey, ExtendedCollapsiblePanel collapsiblePanel,
                                  DeckWorkspace deckWorkspace)
        {
            // The extender is matched by the panel's Tag, not by formConfigurationKey; for
            // colPanelMultiIndexingData the designer sets the Tag to the same text, and if several
            // active extenders match, the first one wins.
            var extender = Controller.AssociationMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>().FirstOrDefault(
                    extend => extend.Key == collapsiblePanel.Tag.ToString());

            // The panel is shown only if a matching extender exists and reports itself visible;
            // with no match the panel is hidden and the method does nothing more.
            collapsiblePanel.Visible = extender != null && extender.Visible;
            if (extender != null)
            {
                // Layout is suspended while the sub-view and the mask configuration change the
                // panel, and it is resumed once at the end.
                collapsiblePanel.SuspendLayout();
                // A sub-view is created only for an empty deck workspace, so later calls reuse the
                // first one and only reapply the mask configuration.
                if (deckWorkspace.ActiveSmartPart == null)
                {
                    var smartPartManager = Controller.WorkItem.Services.Get<ISmartPartManager>();
                    // The smart part id is the type's full name followed by a new Guid, so every
                    // created sub-view gets a distinct id.
                    var newSmartPart = smartPartManager.AddNewSmartPart(extender.SmartPartType.FullName + Guid.NewGuid(),extender.SmartPartType,Controller.WorkItem);
                    if (newSmartPart != null)
                    {
                        deckWorkspace.Show(newSmartPart);
                    }
                    var associationMaskBaseView = deckWorkspace.ActiveSmartPart as AssociationMaskBaseView;
                    if (associationMaskBaseView != null)
                    {
                        // A hosted AssociationMaskBaseView reports its child size changes, and
                        // each report refits only this deck workspace's panel before the group
                        // height.
                        associationMaskBaseView.ChildControlSizeChanged += (sender, e) => CalculateHeight(deckWorkspace);
                    }
                }
                // The configuration is looked up by the form key and the extender's mask key; when
                // none is found, the panel keeps its current settings.
                IAvailableMaskConfiguration maskConfiguration = MaskConfigurationManager.GetConfiguration(formConfigurationKey, extender.MaskConfigurationKey);
                if (maskConfiguration != null)
                {
                    MaskConfigurationManager.ApplyConfiguration(maskConfiguration, collapsiblePanel, extender.ConfirmConfigurationValue);
                }
                collapsiblePanel.ResumeLayout();
            }
        }

        /// <summary>
        /// Ruft den resizing-factor aus der scaleControl-Methode ab.
        /// </summary>
        private SizeF ResizingFactor { get; set; }

        /// <summary>
        /// Überschreibt, um die größe der enthaltenen Controls evtl. anpassen zu können. Auf Änderungen der Factor- oder Specificed-Werte zu reagieren lohnt sich nicht, da die Werte immer wieder überschrieben werden.
        /// </summary>
        /// <param name="factor">Der Faktor mit dem skaliert wird.</param>
        /// <param name="specified">The bounds of the control that are being adjusted.</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, null))
            {
                // The factor is kept for CalculateHeight and CalculateDeckWorkspaceHeight; until
                // this runs, ResizingFactor is the default SizeF, with zero width and height.
                ResizingFactor = factor;
                base.ScaleControl(factor, specified);
            }
        }

        /// <summary>
        /// Fits one or both panels to their content and then sizes the group to their total height.
        /// A null deckWorkspace, as ControlSizeChanged passes, refits both panels; a specific one
        /// refits only its own panel.
        /// </summary>
        private void CalculateHeight(Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspace)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // Returns at once after disposal, so a late size event does not resize disposed
                // controls.
                if (IsDisposed)
                {
                    return;
                }

                if (deckWorkspace == null || deckWorkspace == deckWorkspaceArchiveData)
                {
                    CalculateDeckWorkspaceHeight(colPanelArchive, deckWorkspaceArchiveData);
                }
                if (deckWorkspace == null || deckWorkspace == deckWorkspaceMultiIndexingData)
                {
                    CalculateDeckWorkspaceHeight(colPanelMultiIndexingData, deckWorkspaceMultiIndexingData);
                }
                // The group height is the sum of the heights of the visible panels: archive at 98
                // with multi-entry hidden gives 98, and both visible at 98 and 60 give 158. The
                // width comes from PresentationHelper with the width factor and 500, the group
                // width fixed by the designer.
                int height = collapsiblePanelGroup.Controls.Cast<Control>().Select(control => control as ExtendedCollapsiblePanel).Where(control => control.Visible).Select(collapsiblePanel => collapsiblePanel.Height).Sum();
                int newWidht = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Width, 500);
                collapsiblePanelGroup.Size = new Size(newWidht, height);
            }
        }

        /// <summary>
        /// Sets the panel height from the content of the active smart part in the deck workspace;
        /// an empty workspace, or a smart part without controls, leaves the panel unchanged.
        /// </summary>
        private void CalculateDeckWorkspaceHeight(ExtendedCollapsiblePanel collapsiblePanel, DeckWorkspace deckWorkspace)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                if (deckWorkspace.ActiveSmartPart != null && deckWorkspace.ActiveSmartPart.Controls.Count > 0)
                {
                    // If the smart part holds a FlowLayoutPanel, the first one is measured and its
                    // top padding is added; otherwise the smart part's own controls are measured.
                    FlowLayoutPanel smartPartControlContainer = deckWorkspace.ActiveSmartPart.Controls.OfType<FlowLayoutPanel>().FirstOrDefault();

                    int smartPartControlHeight;
                    // Worked example: if the helper returns 5 here and 25 for adjustNewHeight, the
                    // container's top padding is 3, the tallest visible child ends at 45 and
                    // CollapsedRemainingPanelHeight is 20, the panel height becomes 20 + (3 + 5) +
                    // 45 + 25 = 98.
                    int smartPartControlPaddingTop = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 5);
                    if (smartPartControlContainer == null)
                    {
                        smartPartControlHeight = CalculateSmartPartHeight(deckWorkspace.ActiveSmartPart.Controls);
                        smartPartControlPaddingTop = smartPartControlPaddingTop;
                    }
                    else
                    {
                        smartPartControlHeight = CalculateSmartPartHeight(smartPartControlContainer.Controls);
                        smartPartControlPaddingTop = smartPartControlContainer.Padding.Top + smartPartControlPaddingTop;
                    }

                    if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                    {
                        Tracer.Verbose(Namespace.TraceCategory, "CalculateDeckWorkspaceHeight - Old: ColPanelName: {0} Height: {1} Width: {2}", collapsiblePanel.Name, collapsiblePanel.Height, collapsiblePanel.Width);
                    }
                    // die neue Höhe ist der verkleinerte CollapsiblePanelHeader + Höhe aller Kind-Controls + Padding-Oben + Padding-Unten.

                    int adjustNewHeight = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 25);
                    // Fix für Problem: Der Header für die Direeingabe bewegt sich bei kleinem Fenster nach oben
                    collapsiblePanel.Size = new Size(collapsiblePanel.Width, collapsiblePanel.CollapsedRemainingPanelHeight + smartPartControlPaddingTop + smartPartControlHeight + adjustNewHeight);

                    if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                    {
                        Tracer.Verbose(Namespace.TraceCategory, "CalculateDeckWorkspaceHeight - New: ColPanelName: {0} Height: {1} Width: {2}", collapsiblePanel.Name, collapsiblePanel.Height, collapsiblePanel.Width);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the largest Bottom among the visible children, which is the content height when
        /// the children start at the top; an empty or all-hidden collection gives 0. Bottoms of 20
        /// and 45, plus a hidden child ending at 80, give 45.
        /// </summary>
        private int CalculateSmartPartHeight(Control.ControlCollection collection)
        {
            int height = 0;
            foreach (var childControl in collection.Cast<Control>().Where(childControl => childControl.Visible))
            {
                if (childControl.Bottom > height)
                {
                    height = childControl.Bottom;
                }
            }
            return height;
        }

        #region Events
        /// <summary>
        /// Wird aufgerufen bei Änderung der Größe des Panels.
        /// </summary>
        /// <param name="sender">Der Auslöser - kann hier ignoriert werden.</param>
        /// <param name="e">Das Event-Param - kann hier ignoriert werden.</param>
        private void ControlSizeChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { sender, e }))
            {
                // Wired to this view's SizeChanged in InitializeComponent; null makes
                // CalculateHeight refit both panels.
                this.CalculateHeight(null);
            }
        }

        /// <summary>
        /// Wird aufgerufen wenn das Property vom Controller grändert wird. So können wir auch noch viel später ein BindngSource zuweisen. 
        /// </summary>
        /// <param name="sender">Der Auslöser - kann hier ignoriert werden.</param>
        /// <param name="e">Das Event-Param - kann hier ignoriert werden.</param>
        private void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { sender, e }))
            {
                // Only the presentation state key leads to a rebind; all other property names are
                // ignored.
                switch (e.PropertyName)
                {
                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation":
                        {
                            // This is the path for a presentation that is assigned after OnLoad
                            // has run.
                            SetBindings();
                            break;
                        }
                }
            }
        }
        #endregion

        #region Generated Code

        /// <summary>
        /// Owns bindingSource and pnlBugFix, which are created with it, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bindingSource;
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel colPanelArchive;
        /// <summary>
        /// Its minimum and maximum size fix it at 500 wide; CalculateHeight sets its height and
        /// recomputes its width.
        /// </summary>
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelGroup collapsiblePanelGroup;
        /// <summary>
        /// Hosts the archive sub-view; CalculateHeight matches it by reference.
        /// </summary>
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceArchiveData;
        /// <summary>
        /// Hidden by the designer; ShowExtender sets its visibility, and its Tag is the key that a
        /// matching extender must carry.
        /// </summary>
        private Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel colPanelMultiIndexingData;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceMultiIndexingData;
        private Torderel.Framework.Windows.Controls.ExtendedPanel pnlBugFix;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelIndexMask;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssociationMaskView));
            this.collapsiblePanelGroup = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelGroup();
            this.colPanelMultiIndexingData = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel(60);
            this.deckWorkspaceMultiIndexingData = new Torderel.Framework.Windows.Forms.DeckWorkspace();
            this.colPanelArchive = new Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanel(60);
            this.deckWorkspaceArchiveData = new Torderel.Framework.Windows.Forms.DeckWorkspace();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlBugFix = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.tableLayoutPanelIndexMask = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.collapsiblePanelGroup)).BeginInit();
            this.collapsiblePanelGroup.SuspendLayout();
            this.colPanelMultiIndexingData.SuspendLayout();
            this.colPanelArchive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBugFix)).BeginInit();
            this.pnlBugFix.SuspendLayout();
            this.tableLayoutPanelIndexMask.SuspendLayout();
            this.SuspendLayout();
            // 
            // collapsiblePanelGroup
            // 
            this.collapsiblePanelGroup.AutoScroll = true;
            this.collapsiblePanelGroup.AutoSize = true;
            this.collapsiblePanelGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.collapsiblePanelGroup.BackColor = System.Drawing.Color.Transparent;
            this.collapsiblePanelGroup.Controls.Add(this.colPanelMultiIndexingData);
            this.collapsiblePanelGroup.Controls.Add(this.colPanelArchive);
            this.collapsiblePanelGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collapsiblePanelGroup.Location = new System.Drawing.Point(0, 0);
            this.collapsiblePanelGroup.Margin = new System.Windows.Forms.Padding(0);
            this.collapsiblePanelGroup.MaximumSize = new System.Drawing.Size(500, 0);
            this.collapsiblePanelGroup.MinimumSize = new System.Drawing.Size(500, 0);
            this.collapsiblePanelGroup.Name = "collapsiblePanelGroup";
            collapsiblePanelGroup.PanelGradient = ((Torderel.Framework.Windows.Controls.GradientColor)(resources.GetObject("collapsiblePanelGroup.PanelGradient")));
            collapsiblePanelGroup.PanelGroupStyle = ((Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelGroupStyles)(0));
            this.presentationProvider.SetPresentationKey(this.collapsiblePanelGroup, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.collapsiblePanelGroup, null);
            this.collapsiblePanelGroup.Size = new System.Drawing.Size(500, 250);
            this.collapsiblePanelGroup.TabIndex = 12;
            this.presentationProvider.SetUseImage(this.collapsiblePanelGroup, true);
            this.presentationProvider.SetUseText(this.collapsiblePanelGroup, true);
            this.presentationProvider.SetUseToolTip(this.collapsiblePanelGroup, true);
            // 
            // colPanelMultiIndexingData
            // 
            this.colPanelMultiIndexingData.AccessibleDescription = "";
            this.colPanelMultiIndexingData.AccessibleName = "";
            this.colPanelMultiIndexingData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colPanelMultiIndexingData.BackColor = System.Drawing.Color.Transparent;
            this.colPanelMultiIndexingData.Caption = "Mehrfacherfassung";
            this.colPanelMultiIndexingData.CaptionGradient.End = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelMultiIndexingData.CaptionGradient.Start = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(206)))));
            this.colPanelMultiIndexingData.Controls.Add(this.deckWorkspaceMultiIndexingData);
            this.colPanelMultiIndexingData.CurveRadius = 1;
            this.colPanelMultiIndexingData.ForeColor = System.Drawing.SystemColors.WindowText;
            colPanelMultiIndexingData.ImageItems.ExtendedImageSet = null;
            this.colPanelMultiIndexingData.Location = new System.Drawing.Point(0, 60);
            this.colPanelMultiIndexingData.Margin = new System.Windows.Forms.Padding(0);
            this.colPanelMultiIndexingData.Name = "colPanelMultiIndexingData";
            colPanelMultiIndexingData.PanelGradient.End = System.Drawing.Color.White;
            colPanelMultiIndexingData.PanelGradient.Start = System.Drawing.Color.White;
            colPanelMultiIndexingData.PanelStyle = ((Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelStyle)(0));
            this.presentationProvider.SetPresentationKey(this.colPanelMultiIndexingData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelMultiIndexingData, null);
            this.colPanelMultiIndexingData.Size = new System.Drawing.Size(500, 60);
            this.colPanelMultiIndexingData.TabIndex = 2;
            this.colPanelMultiIndexingData.Tag = "ProgramPart.AssociationMultiIndexingData";
            colPanelMultiIndexingData.TextColors.Background = System.Drawing.SystemColors.ControlText;
            colPanelMultiIndexingData.TextColors.Foreground = System.Drawing.SystemColors.ControlText;
            colPanelMultiIndexingData.TextHighlightColors.Background = System.Drawing.SystemColors.ControlText;
            colPanelMultiIndexingData.TextHighlightColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.presentationProvider.SetUseImage(this.colPanelMultiIndexingData, true);
            this.presentationProvider.SetUseText(this.colPanelMultiIndexingData, true);
            this.presentationProvider.SetUseToolTip(this.colPanelMultiIndexingData, true);
            colPanelMultiIndexingData.VertAlignment = System.Drawing.StringAlignment.Center;
            this.colPanelMultiIndexingData.Visible = false;
            // 
            // deckWorkspaceMultiIndexingData
            // 
            this.deckWorkspaceMultiIndexingData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceMultiIndexingData.Location = new System.Drawing.Point(2, 22);
            this.deckWorkspaceMultiIndexingData.Name = "deckWorkspaceMultiIndexingData";
            this.presentationProvider.SetPresentationKey(this.deckWorkspaceMultiIndexingData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.deckWorkspaceMultiIndexingData, null);
            this.deckWorkspaceMultiIndexingData.Size = new System.Drawing.Size(496, 36);
            this.deckWorkspaceMultiIndexingData.TabIndex = 1;
            this.deckWorkspaceMultiIndexingData.TabStop = false;
            this.presentationProvider.SetUseImage(this.deckWorkspaceMultiIndexingData, true);
            this.presentationProvider.SetUseText(this.deckWorkspaceMultiIndexingData, true);
            this.presentationProvider.SetUseToolTip(this.deckWorkspaceMultiIndexingData, true);
            this.deckWorkspaceMultiIndexingData.WorkItem = null;
            this.deckWorkspaceMultiIndexingData.WorkspaceManager = null;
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
            colPanelArchive.ImageItems.ExtendedImageSet = null;
            this.colPanelArchive.Location = new System.Drawing.Point(0, 0);
            this.colPanelArchive.Margin = new System.Windows.Forms.Padding(0);
            this.colPanelArchive.Name = "colPanelArchive";
            colPanelArchive.PanelGradient.End = System.Drawing.Color.White;
            colPanelArchive.PanelGradient.Start = System.Drawing.Color.White;
            colPanelArchive.PanelStyle = ((Torderel.Framework.Windows.Controls.ExtendedCollapsiblePanelStyle)(0));
            this.presentationProvider.SetPresentationKey(this.colPanelArchive, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.colPanelArchive, null);
            this.colPanelArchive.Size = new System.Drawing.Size(500, 60);
            this.colPanelArchive.TabIndex = 1;
            colPanelArchive.TextColors.Background = System.Drawing.SystemColors.ControlText;
            colPanelArchive.TextColors.Foreground = System.Drawing.SystemColors.ControlText;
            colPanelArchive.TextHighlightColors.Background = System.Drawing.SystemColors.ControlText;
            colPanelArchive.TextHighlightColors.Foreground = System.Drawing.SystemColors.ControlText;
            this.presentationProvider.SetUseImage(this.colPanelArchive, true);
            this.presentationProvider.SetUseText(this.colPanelArchive, true);
            this.presentationProvider.SetUseToolTip(this.colPanelArchive, true);
            colPanelArchive.VertAlignment = System.Drawing.StringAlignment.Center;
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
            this.pnlBugFix.Size = new System.Drawing.Size(500, 138);
            this.pnlBugFix.TabIndex = 13;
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
            this.tableLayoutPanelIndexMask.Size = new System.Drawing.Size(500, 138);
            this.tableLayoutPanelIndexMask.TabIndex = 7;
            this.presentationProvider.SetUseImage(this.tableLayoutPanelIndexMask, true);
            this.presentationProvider.SetUseText(this.tableLayoutPanelIndexMask, true);
            this.presentationProvider.SetUseToolTip(this.tableLayoutPanelIndexMask, true);
            // 
            // AssociationMaskView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlBugFix);
            this.Name = "AssociationMaskView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(500, 138);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            this.SizeChanged += new System.EventHandler(this.ControlSizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.collapsiblePanelGroup)).EndInit();
            this.collapsiblePanelGroup.ResumeLayout(false);
            this.colPanelMultiIndexingData.ResumeLayout(false);
            this.colPanelArchive.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBugFix)).EndInit();
            this.pnlBugFix.ResumeLayout(false);
            this.tableLayoutPanelIndexMask.ResumeLayout(false);
            this.tableLayoutPanelIndexMask.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
