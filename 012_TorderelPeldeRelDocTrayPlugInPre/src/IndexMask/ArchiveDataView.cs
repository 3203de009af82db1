/*
 * Binds the document tray's input mask to an ArchiveDataController and shapes it at load time.
 * OnLoad fills the option sets, keeps one of two topic editors, marks the combos as loading and
 * builds two tooltips and two 16x16 icon overlays. The client-difference and missing-mapping
 * methods position those icons next to cmbTaxClient and cmbTopicDescription. Client changes arrive
 * from event subscriptions and from tooltip link clicks, and each entry point traces its own key
 * before delegating to a shared method. OnLoad must run before the Show methods, which do nothing
 * while the overlays are still null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Globals;
using OfficeComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.DmsExtendedTooltip;
using PeldeRel.Dokumentekorb.Common;
using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Messages;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using RealTimeTracing = Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
    [SmartPart("PeldeRel.Dokumentekorb.Presentation.ArchiveDataView")]
    public partial class ArchiveDataView : IndexMaskBaseView
    {
        private object peaRelevantSender;
        private bool archiveDataViewLeave;
        private DateTime leaveTime;

        private DmsExtendedTooltip.DmsExtendedTooltip taxClientChangeTooltip;
        private DmsExtendedTooltip.DmsExtendedTooltip documentTypeTooltip;
        private UserControl layerControlClientDifference;
        private UserControl layerControlDocumentType;

        /// <summary>
        /// Interval in milliseconds that OnLoad gives to both focus timers, focusTimerClient and
        /// focusTimerTopicDescription.
        /// </summary>
        private int focusDelay = 500;

        /// <summary>
        /// Backing field for Controller, which the container fills with a new instance because of
        /// the CreateNew attribute.
        /// </summary>
        private ArchiveDataController controller;
        private Timer focusTimerTopicDescription;
        private Timer focusTimerClient;

        private IContainer components;
        private ExtendedGridComboBox cmbTaxClient;
        private Label lblTaxClient;
        private Button btnBrowseTaxClient;
        private BindingSource bindingSource;
        private TableLayoutPanel panelClient;
        private FlowLayoutPanel flowLayoutArchiveData;
        private Panel panelArchiveOptions;
        private Panel panelAssignment;
        private ExtendedGridComboBox cmbAssignment;
        private Label lblAssignment;
        private Panel panelLawFile;
        private Label lblLawfile;
        private ExtendedGridComboBox cmbLawfile;
        private Button btnBrowseLawfile;
        private Panel panelYearOfAssessment;
        private ExtendedTextBox txtYearOfAssessment;
        private Panel panelMonthOfAssessment;
        private ExtendedGridComboBox cmbMonthOfAssessment;
        private Label lblMonthOfAssessment;
        private Panel panelArea;
        private ExtendedGridComboBox cmbArea;
        private Label lblAreaFolderRegister;
        private Panel panelTopic;
        private ExtendedTextBox txtTopic;
        private Panel panelDocumentState;
        private ExtendedGridComboBox cmbDocumentState;
        private Label lblDocumentState;
        private Panel panelResponsible;
        private ExtendedGridComboBox cmbResponsible;
        private Label lblResponsible;
        private Panel panelNote;
        private ExtendedTextBox txtNote;
        private Panel panelRecordState;
        private ExtendedGridComboBox cmbRecordState;
        private Label lblRecordState;
        private ExtendedOptionSet optArchiveDataType;
        private Button btnBrowseEmployee;
        private Panel panelInboundOutboundOptions;
        private Panel panelTopicRules;
        private ExtendedTextBox txtTopicExtension;
        private Label lblTopicDescription;
        private ExtendedGridComboBox cmbTopicDescription;
        private Panel panelReferenceFile;
        private CheckBox chkReferenceFile;
        private ExtendedOptionSet optMailType;
        private ExtendedGridComboBox cmbTopic;
        private Label lblTopic;
        private ExtendedTextBox dtDocumentDate;
        private Panel panelDocumentDate;
        private Panel panelNoticeEmployees;
        private ExtendedTextBox txtNoticeEmployee;
        private Button btnBrowseNoticeEmployee;
        private Panel panelAccessControlList;
        private ExtendedGridComboBox cmbAccessControlList;
        private Label lblAccessControlList;
        private Panel panelFolder;
        private ExtendedGridComboBox cmbFolder;
        private Panel panelRegister;
        private ExtendedGridComboBox cmbRegister;
        private CheckBox chkShowNote;
        private Panel panelWorker;
        private Label lblWorker;
        private ExtendedGridComboBox cmbWorker;
        private Panel panelReminderDate;
        private ExtendedTextBox dtReminderDate;
        private Button btnChangeTaxClient;
        private Panel panelYearOfAssessmentList;
        private ExtendedTextBox txtYearOfAssessmentList;
        private Panel panelZugferd;
        private ExtendedGroupBox extendedGroupBoxZugferd;
        private ExtendedTextBox txtInvoiceAmount;
        private ExtendedTextBox txtInvoiceNumber;
        private ExtendedTextBox txtInvoiceDate;
        private Panel panelCreateTask;
        private CheckBox chkCreateTaskLinks;
        private Label lblCurrency;
        private ToolTip toolTipTayClient;
        private BindingSource bindingSourceComboTopicDescription;
        private BindingSource bindingSourceComboTopic;
        private BindingSource bindingSourceComboRecordState;
        private BindingSource bindingSourceComboDocumentState;
        private BindingSource bindingSourceComboArea;
        private BindingSource bindingSourceComboFolder;
        private BindingSource bindingSourceComboRegister;
        private BindingSource bindingSourceComboTaxClients;
        private BindingSource bindingSourceComboLawfiles;
        private BindingSource bindingSourceComboMonthOfAssessment;
        private BindingSource bindingSourceComboEmployees;
        private BindingSource bindingSourceComboAccessControlList;
        private BindingSource bindingSourceComboWorkers;
        private BindingSource bindingSourceComboAssignment;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveDataView"/> class.
        /// </summary>
        public ArchiveDataView()
        {
            // InitializeComponent builds only the designer controls. Tooltips, overlay icons and
            // timers are created later in OnLoad.
            using (Tracer.TraceMethod(level: Level.FullInfo, source: Namespace.TraceCategory, sender: this))
            {
                this.InitializeComponent();
            }
        }

        /// <summary>
        /// Gets or sets the controller. Erhält per <see cref="CreateNewAttribute"/> eine neue Instanz des angegenen Zieltyps.
        /// </summary>
        /// <value>The controller.</value>
        [CreateNew]
        public ArchiveDataController Controller
        {
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod(level: Level.FullInfo, source: Namespace.TraceCategory, sender: this))
                {
                    Tracer.SetMethodReturnValue(methodTrace, controller);
                    return controller;
                }
            }
            // Every assignment of a non-null controller hooks ControllerPropertyChanged on that
            // instance. Assigning null leaves the field empty and hooks nothing.
            set
            {
                using (Tracer.TraceMethod(level: Level.FullInfo, source: Namespace.TraceCategory, sender: this, methodParameterValues: value))
                {
                    controller = value;

                    if (controller != null)
                    {
                        controller.PropertyChanged += this.ControllerPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the message manager.
        /// </summary>
        /// <value>The message manager.</value>
        [ServiceDependency]
        public IMessageManager MessageManager { get; set; }

        /// <summary>
        /// Gets or sets the help manager.
        /// </summary>
        /// <value>The help manager.</value>
        [ServiceDependency]
        public IHelpManager HelpManager { get; set; }

        /// <summary>
        /// Gets or sets the installed environment manager.
        /// </summary>
        /// <value>The installed environment manager.</value>
        [ServiceDependency]
        public IInstalledEnvironmentManager InstalledEnvironmentManager { get; set; }

        /// <summary>
        /// Gets or sets the resource data manager.
        /// </summary>
        /// <value>The resource data manager.</value>
        [ServiceDependency]
        public IResourceDataManager ResourceDataManager { get; set; }

        /// <summary>
        /// Gets or sets the shell work item.
        /// </summary>
        /// <value>The shell work item.</value>
        [ServiceDependency]
        public IShellWorkItem ShellWorkItem { get; set; }

        /// <summary>
        /// Published under the viewer highlighting-reset key, so subscribers to that topic receive
        /// it whenever this view raises it.
        /// </summary>
        [EventPublication("PeldeRel.Dokumentekorb.DocTrayGlobals.EventKeys.ViewerResetHighlightingRequested")]
        public event EventHandler DeleteOCRMarker;

        /// <summary>
        /// Published with the Guid of a newly created client as event data.
        /// </summary>
        [EventPublication("Torderel.PeldeRel.DocTrayPlugIn.Globals.DocTrayGlobalsEventKeys.NewClientCreated")]
        public event EventHandler<DataEventArgs<Guid>> NewClientCreated;

        /// <summary>
        /// Published with the Guid of an updated client as event data.
        /// </summary>
        [EventPublication("Torderel.PeldeRel.DocTrayPlugIn.Globals.DocTrayGlobalsEventKeys.ClientUpdated")]
        public event EventHandler<DataEventArgs<Guid>> ClientUpdated;

        /// <summary>
        /// Reacts to a company or branch change on the UI thread. It refreshes the client list only
        /// if that list is already an SddLazyLoadCollection that has been loaded. A list not yet
        /// loaded, or any other data source, is left alone.
        /// </summary>
        [EventSubscription("PeldeRel.Dokumentekorb.DocTrayGlobals.EventKey.CompanyOrBranchChanged", ThreadOption.UserInterface)]
        public void OnSelectedCompanyBranchChanged(object sender, CompanyStructureChangedEventArgs e)
        {
            BindingSource bindingSourceClients = this.cmbTaxClient.DataSource as BindingSource;
            if (bindingSourceClients != null)
            {
                SddLazyLoadCollection<IBrowseClient> browseClientsCollection = bindingSourceClients.DataSource as SddLazyLoadCollection<IBrowseClient>;
                if (browseClientsCollection != null && browseClientsCollection.IsLoaded)
                {
                    // The full list is reloaded first. The same BindingSource is then assigned
                    // again so the combo rebinds to the new rows, and FormatCombo reapplies the
                    // display format.
                    browseClientsCollection.ReloadFullList();
                    this.cmbTaxClient.DataSource = bindingSourceClients;
                    this.FormatCombo(this.cmbTaxClient);
                }
            }
        }

        /// <summary>
        /// Shows or hides the warning icon to the left of cmbTaxClient. The request is ignored
        /// before OnLoad has created the icon. A request to show is also ignored while panelClient
        /// is hidden, but a request to hide always goes through.
        /// </summary>
        public void ShowClientDataDifference(bool showClientDataDifference)
        {
            if (layerControlClientDifference == null || !this.panelClient.Visible && showClientDataDifference)
            {
                return;
            }

            Point position = this.cmbTaxClient.Location;
            Point panelLocation = this.panelClient.Location;
            // ResizingFactor here is the SizeF property, so its Width and Height are passed to the
            // helper together with the base offsets 2 and 3.
            int distanceLeft = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Width, 2);
            int distanceTop = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 3);

            // The combo's location is relative to panelClient, so the panel's location is added to
            // get view coordinates, and the icon's width plus the gap is subtracted to place it to
            // the left. Example: combo at (100, 4), panel at (0, 20), icon width 16, with the
            // helper returning 2 and 3, gives an icon position of (82, 27).
            layerControlClientDifference.Location = new Point(
                position.X + panelLocation.X - layerControlClientDifference.Width - distanceLeft,
                position.Y + panelLocation.Y + distanceTop);
            // Child index 0 puts the icon at the front of the z-order, so it is drawn above
            // panelClient and not hidden behind it.
            Controls.SetChildIndex(layerControlClientDifference, 0);
            layerControlClientDifference.Visible = showClientDataDifference;

            // Showing the icon is traced as an interaction event. Hiding it is not traced.
            if (showClientDataDifference)
            {
                RealTimeTracing.TraceEvent.Trace(
                    OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                    "PeldeRel.Pea.Client.DocTray.ClientDifference.ShowIcon");
            }
        }

        /// <summary>
        /// Does the same for the info icon next to cmbTopicDescription, with panelTopicRules as the
        /// visibility guard. Unlike the client icon, it is positioned, brought to the front and
        /// given its tooltip text only when shown. Hiding just clears Visible.
        /// </summary>
        public void ShowMissingDocTypeMapping(bool showMissingDocTypeMapping)
        {
            if (layerControlDocumentType == null || !this.panelTopicRules.Visible && showMissingDocTypeMapping)
            {
                return;
            }

            layerControlDocumentType.Visible = showMissingDocTypeMapping;

            if (showMissingDocTypeMapping)
            {
                // Uses the same offset arithmetic as ShowClientDataDifference, relative to
                // panelTopicRules instead of panelClient.
                Point position = this.cmbTopicDescription.Location;
                Point panelLocation = this.panelTopicRules.Location;
                int distanceLeft = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Width, 2);
                int distanceTop = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Height, 3);

                layerControlDocumentType.Location = new Point(
                    position.X + panelLocation.X - layerControlDocumentType.Width - distanceLeft,
                    position.Y + panelLocation.Y + distanceTop);
                Controls.SetChildIndex(layerControlDocumentType, 0);

                this.SetMissingDocumentTypeTooltipText();
            }
        }

        /// <summary>
        /// Shows the controller's current VgsMessage under cmbTaxClient in taxClientChangeTooltip,
        /// expanding to the right, with 7000 as the display duration argument. It does nothing if
        /// no message is set or if MessageManager cannot resolve it.
        /// </summary>
        public void VgsMessageChanged()
        {
            if (this.Controller.VgsMessage == null)
            {
                return;
            }

            IMessageObject messageObject = this.MessageManager.GetMessageObject(this.Controller.VgsMessage);

            if (messageObject == null)
            {
                return;
            }

            // The empty link-text and handler lists and the empty argument array leave the tooltip
            // with plain text only and no clickable links.
            this.taxClientChangeTooltip.SetTooltipContent(
                messageObject.Text,
                new List<string>(),
                new List<LinkLabelLinkClickedEventHandler>(),
                new object[0]);
            this.taxClientChangeTooltip.Show(this.cmbTaxClient, DmsExtendedTooltipPosition.Under, DmsExtendedTooltipExpand.ToRight, 7000);
        }

        /// <summary>
        /// This entry point and the tooltip click handlers below share one pattern: trace a
        /// distinct interaction key, then call a shared method. The key records where the action
        /// came from, and the boolean passed on is false for subscribed events and true for tooltip
        /// clicks.
        /// </summary>
        [EventSubscription("VgsEvents.ChangeTaxClient", ThreadOption.UserInterface)]
        public void OnChangeTaxClient(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.ClientDifference.ChangeTaxClient.Vgs.Immediatelly.QualityWindow");

            this.ChangeTaxClient(false);
        }

        [EventSubscription("VgsEvents.ChangeTaxClientLater", ThreadOption.UserInterface)]
        public void OnChangeTaxClientLater(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.ClientDifference.ChangeTaxClient.Vgs.Later.QualityWindow");

            this.ChangeTaxClientLater(false);
        }

        [EventSubscription("EditHostEvents.ChangeTaxClient", ThreadOption.UserInterface)]
        public void OnEditHostChangeTaxClient(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.ClientDifference.ChangeTaxClient.Sdd.QualityWindow");

            this.ChangeTaxClientEditHost();
        }

        [EventSubscription("EditHostEvents.CreateTaxClient", ThreadOption.UserInterface)]
        public void OnEditHostCreateTaxClient(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.ClientDifference.CreateTaxClient.Sdd.QualityWindow");

            this.CreateNewTaxClientEditHost();
        }

        /// <summary>
        /// Runs on the UI thread when another component publishes a newly created client, and hands
        /// the client data to InsertNewClientFromData.
        /// </summary>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.NewTaxClientCreated", ThreadOption.UserInterface)]
        public void OnNewTaxClientCreated(object sender, DataEventArgs<ITaxClient> e)
        {
            this.InsertNewClientFromData(e.Data);
        }

        /// <summary>
        /// Runs on the UI thread when a client is changed elsewhere, and passes the changed client
        /// to UpdateClientFromData.
        /// </summary>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.TaxClientChanged", ThreadOption.UserInterface)]
        public void OnTaxClientChanged(object sender, DataEventArgs<ITaxClient> e)
        {
            this.UpdateClientFromData(e.Data);
        }

        /// <summary>
        /// Tooltip link handler. It passes true, whereas the event-driven OnChangeTaxClient passes
        /// false for the same action.
        /// </summary>
        public void ChangeTaxClientImmediatellyClick(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.ClientDifference.ChangeTaxClient.Vgs.Immediatelly.ToolTip");

            this.ChangeTaxClient(true);
        }

        /// <summary>
        /// Tooltip counterpart of OnChangeTaxClientLater, calling ChangeTaxClientLater with true.
        /// </summary>
        public void ChangeTaxClientLaterClick(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.ClientDifference.ChangeTaxClient.Vgs.Later.ToolTip");

            this.ChangeTaxClientLater(true);
        }

        public void CreateNewTaxClientEditHostClick(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.ClientDifference.CreateTaxClient.Sdd.ToolTip");

            this.CreateNewTaxClientEditHost();
        }

        /// <summary>
        /// Opens the help page for the document-type mapping settings, with the shell's main window
        /// given as the help owner.
        /// </summary>
        public void CallDocumentTypeHelpClick(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.MissingDocumentType.CallHelpLink");

            var link = this.HelpManager.GetHelpLink("HelpLink.PeldeRel.Pea.ClientBase.Presentation.SettingsPeaKniggeAssignmentMapping");
            link.Execute(new HelpObjectInfo(this.ShellWorkItem.Shell.MainWindow.PlatformObject));
        }

        public void ChangeTaxClientEditHostClick(object sender, EventArgs e)
        {
            RealTimeTracing.TraceEvent.Trace(
                OfficeComponent.PresentationModule.PeaPerfAnalyzerInteraction,
                "PeldeRel.Pea.Client.DocTray.ClientDifference.ChangeTaxClient.Sdd.ToolTip");

            this.ChangeTaxClientEditHost();
        }

        /// <summary>
        /// One-time setup of the mask. Order matters: bindings, then option entries, then the topic
        /// editor choice, then loading states, then the tooltips and icon overlays. The
        /// PropertyChanged hook is attached last, once the controls it touches exist.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(level: Level.FullInfo, source: Namespace.TraceCategory, sender: this, methodParameterValues: e))
            {
                base.OnLoad(e);

                // Bindings are set only once, while bindingSource still has no data source, and
                // only if the controller already has an IndexMaskPresentation.
                if (this.bindingSource.DataSource == null && this.Controller.IndexMaskPresentation != null)
                {
                    this.SetBindings();
                }

                // Option entries are added in display order. The file option appears only when the
                // installed environment reports IsPhantasyPro, so the option set has either two or
                // three entries.
                this.optArchiveDataType.Items.Add(new ControlEntry("TAXCLIENT", "Erfassung zu Mandant"));
                if (InstalledEnvironmentManager.GetInstalledEnvironment().IsPhantasyPro)
                {
                    this.optArchiveDataType.Items.Add(new ControlEntry("LAWFILE", "Erfassung zu Akte"));
                }

                this.optArchiveDataType.Items.Add(new ControlEntry("RECORD", "Belegerfassung"));

                // The no-mail entry is always present. Inbound and outbound entries are added only
                // when the matching communication extender is active, so a presentation of null
                // yields the single no-mail option.
                this.optMailType.Items.Add(new ControlEntry(MailType.NoMail, "kein Postein-/ausgang"));
                if (this.Controller.IndexMaskPresentation != null && this.Controller.IndexMaskPresentation.IsInboundCommunicationExtenderActive)
                {
                    this.optMailType.Items.Add(new ControlEntry(MailType.InboundMail, "Posteingang anlegen"));
                }

                if (this.Controller.IndexMaskPresentation != null && this.Controller.IndexMaskPresentation.IsOutboundCommunicationExtenderActive)
                {
                    this.optMailType.Items.Add(new ControlEntry(MailType.OutboundMail, "Postausgang anlegen"));
                }

                this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;

                // Exactly one topic editor stays in panelTopic. With UseLegacyBetreff, the
                // free-text txtTopic is removed and lblTopic with cmbTopic stay. Otherwise the
                // label and combo are removed and txtTopic stays.
                if (this.Controller.GlobalSettings.UseLegacyBetreff)
                {
                    this.panelTopic.Controls.Remove(this.txtTopic);
                }
                else
                {
                    this.panelTopic.Controls.Remove(this.lblTopic);
                    this.panelTopic.Controls.Remove(this.cmbTopic);
                }

                // Every combo is put into its loading state before data arrives, including
                // cmbTopic, which may already have been removed from panelTopic above.
                this.SetComboBoxLoading(this.cmbTaxClient);
                this.SetComboBoxLoading(this.cmbLawfile);
                this.SetComboBoxLoading(this.cmbMonthOfAssessment);
                this.SetComboBoxLoading(this.cmbResponsible);
                this.SetComboBoxLoading(this.cmbTopicDescription);
                this.SetComboBoxLoading(this.cmbTopic);
                this.SetComboBoxLoading(this.cmbDocumentState);
                this.SetComboBoxLoading(this.cmbArea);
                this.SetComboBoxLoading(this.cmbFolder);
                this.SetComboBoxLoading(this.cmbRegister);
                this.SetComboBoxLoading(this.cmbAssignment);
                this.SetComboBoxLoading(this.cmbRecordState);
                this.SetComboBoxLoading(this.cmbAccessControlList);
                this.SetComboBoxLoading(this.cmbWorker);

                this.taxClientChangeTooltip = new DmsExtendedTooltip.DmsExtendedTooltip();
                // Both tooltips share the width computed from the stored horizontal resizing
                // factor and the base width 344.
                int tooltipWidth = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Width, 344);
                this.taxClientChangeTooltip.Width = tooltipWidth;
                // The client-difference text is set once here. The document-type tooltip gets its
                // text on each show through SetMissingDocumentTypeTooltipText.
                this.SetClientDifferenceTooltipText();
                this.Controls.Add(this.taxClientChangeTooltip);

                this.documentTypeTooltip = new DmsExtendedTooltip.DmsExtendedTooltip();
                this.documentTypeTooltip.Width = tooltipWidth;
                this.Controls.Add(this.documentTypeTooltip);

                this.toolTipTayClient.SetToolTip(this.btnChangeTaxClient, this.ResourceDataManager.Get<string>("Vgs.ClientCareButton.Tooltip_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default"));

                // Icon overlay for a client that differs from the document. It uses the common
                // warning image, reacts to hover and click, and starts hidden until
                // ShowClientDataDifference makes it visible.
                this.layerControlClientDifference = new UserControl();
                this.layerControlClientDifference.Size = new Size(16, 16);
                this.layerControlClientDifference.BackgroundImage = this.ResourceDataManager.Get<Bitmap>("ErrorProvider.Warning_Image", "Torderel.Framework.Resources.CommonResources");
                this.layerControlClientDifference.MouseHover += LayerControlClientDifferenceMouseHover;
                this.layerControlClientDifference.MouseClick += LayerControlClientDifferenceMouseClick;
                this.layerControlClientDifference.Visible = false;
                Controls.Add(layerControlClientDifference);

                // Created and wired here but not started. The tick handler runs only after some
                // other code starts the timer.
                this.focusTimerClient = new Timer();
                this.focusTimerClient.Interval = focusDelay;
                this.focusTimerClient.Tick += this.OnFocusClientTimerElapsed;

                // Info icon for a missing document-type mapping, built the same way as the client
                // icon but with the common info image.
                this.layerControlDocumentType = new UserControl();
                this.layerControlDocumentType.Size = new Size(16, 16);
                this.layerControlDocumentType.BackgroundImage = this.ResourceDataManager.Get<Bitmap>("ErrorProvider.Info_Image", "Torderel.Framework.Resources.CommonResources");
                this.layerControlDocumentType.MouseHover += this.LayerControlDocumentTypeMouseHover;
                this.layerControlDocumentType.MouseClick += this.LayerControlDocumentTypeMouseClick;
                this.layerControlDocumentType.Visible = false;
                Controls.Add(this.layerControlDocumentType);

                this.focusTimerTopicDescription = new Timer();
                this.focusTimerTopicDescription.Interval = focusDelay;
                this.focusTimerTopicDescription.Tick += this.OnFocusTopicDescriptionTimerElapsed;

                // Subscribes to presentation changes so the responsible-person drop-down can be
                // re-sorted when the employee list changes.
                if (this.Controller != null && this.Controller.IndexMaskPresentation != null)
                {
                    this.Controller.IndexMaskPresentation.PropertyChanged += this.IndexMaskPresentation_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Scale factor last passed to ScaleControl. It stays at (0, 0) until Windows Forms has
        /// scaled this control, and the offset and width calculations above read it.
        /// </summary>
        private SizeF ResizingFactor { get; set; }

        /// <summary>
        /// Windows Forms calls this during automatic scaling. The factor is stored before the base
        /// scaling runs, so later size calculations can use it.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            using (Tracer.TraceMethod(level: Level.DebugVerbose, source: Namespace.TraceCategory, sender: this))
            {
                this.ResizingFactor = factor;
                base.ScaleControl(factor, specified);
            }
        }

        /// <summary>
        /// Only the "Employees" property is handled. It re-applies the sort of cmbResponsible's
        /// drop-down with argument 0, and every other property name is ignored.
        /// </summary>
        private void IndexMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Employees":
                    cmbResponsible.DropDownControl.RefreshSort(0);
                    break;
            }
        }
    }
}
