/*
 * Builds the settings screen at load time from the work item's field map. It creates one hidden
 * collapsible panel per category, then one view item per setting, choosing text, choice or yes/no
 * mode from the validation rule with the same Name. Normal settings are added first. Expert
 * settings follow in a second pass, either at once if expert mode is already on, or when a 2.5
 * second timer later sees it switched on. Every edit goes through ViewItem_OnValueChanged, which
 * checks INT ranges and writes accepted values back into the field map. The reset button asks the
 * controller for defaults and pushes the model values back into the view items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.XmlSerializer;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;
using Torderel.ProDiag.PlugInInterfaces;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
    [SmartPart("Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.OiConfigurationSmartPart")]
    public partial class OiConfigurationSmartPart : UserControl, ISmartPartInfoProvider
    {
        #region Member

        /// <summary>
        /// Panels are created per category; AddViewItemToPanel finds a panel by comparing its
        /// Caption with a setting's Categorie.
        /// </summary>
        private IList<ExtendedCollapsiblePanel> _currentPanels;
        /// <summary>
        /// Every view item created; the reset button looks these up by name to copy values back.
        /// </summary>
        private IList<OiPropertyViewItem> _currentViewÍtems;
        private Timer _advancedModeTimer;

        #endregion

        #region Properties

        [CreateNew]
        public OiConfigurationController Controller { get; set; }

        private IList<ExtendedCollapsiblePanel> CurrentPanels
        {
            get
            {
                if (_currentPanels == null)
                    _currentPanels = new List<ExtendedCollapsiblePanel>();
                return _currentPanels;
            }
        }

        private IList<OiPropertyViewItem> CurrentViewÍtems
        {
            get
            {
                if (_currentViewÍtems == null)
                    _currentViewÍtems = new List<OiPropertyViewItem>();
                return _currentViewÍtems;
            }
        }

        /// <summary>
        /// Resolved from the work item's services on each access rather than cached; used to add
        /// and remove the shell's message entries.
        /// </summary>
        private IProDiagShellManager ProDiagShellManager
        {
            get { return ((WorkItem) Controller.WorkItem).Services.Get<IProDiagShellManager>(); }
        }

        /// <summary>
        /// Created lazily on first use with a 2500 ms interval; a Windows Forms timer ticks on the
        /// UI thread, so its handler may build controls directly.
        /// </summary>
        private Timer AdvancedModeTimer
        {
            get
            {
                if (_advancedModeTimer == null)
                {
                    _advancedModeTimer = new Timer();
                    _advancedModeTimer.Tick += AdvancedModeTimer_Tick;
                    _advancedModeTimer.Interval = 2500;
                }
                return _advancedModeTimer;
            }
        }

        #endregion

        #region Constructor

        public OiConfigurationSmartPart()
        {
            InitializeComponent();
            Disposed += (sender, e) => _advancedModeTimer?.Dispose();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// The normal entries are built first; expert entries either follow at once or wait for the
        /// timer, which keeps polling until expert mode turns on.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            CreateDynamicGui();
            if (Controller.OiConfigurationWorkItem.IsAdvancedMode)
                HandleAdvancedMode();
            else
                AdvancedModeTimer.Start();
        }

        #endregion

        #region Private methods

        private void CreateDynamicGui()
        {
            var oiSettingsFieldMap = Controller.OiConfigurationWorkItem.OiSettingsFieldMap;
            // Panels must exist before entries, because AddViewItemToPanel places an item only in
            // a panel that already exists.
            CreateCollapsablePanels(oiSettingsFieldMap);
            CreatePanelEntries(oiSettingsFieldMap, false);
        }

        /// <summary>
        /// Creates one panel per distinct Categorie. Panels start expanded but hidden and become
        /// visible only when an entry is added, so a category whose settings are all ignored or
        /// expert-only stays hidden until expert mode.
        /// </summary>
        private void CreateCollapsablePanels(IList<OiPropertyItem> oiSettingsFieldMap)
        {
            var categories = oiSettingsFieldMap.Select(g => g.Categorie).Distinct().ToList();
            foreach (string category in categories)
            {
                ExtendedCollapsiblePanel collapsablePanel = new ExtendedCollapsiblePanel();
                collapsablePanel.Caption = category;
                collapsablePanel.Width = (FlowPanel.Width - 20);
                collapsablePanel.Margin = new Padding(0, 0, 0, 15);
                collapsablePanel.PanelState = ExtendedCollapsiblePanelState.Expand;
                collapsablePanel.Refresh();
                collapsablePanel.Visible = false;

                // The inner flow panel must be the panel's first control, because
                // AddViewItemToPanel reaches it through Controls[0].
                FlowLayoutPanel panelContainer = new FlowLayoutPanel();
                panelContainer.Dock = DockStyle.Fill;
                panelContainer.WrapContents = false;
                panelContainer.FlowDirection = FlowDirection.TopDown;
                panelContainer.Margin = new Padding(0);
                collapsablePanel.Controls.Add(panelContainer);

                FlowPanel.Controls.Add(collapsablePanel);
                CurrentPanels.Add(collapsablePanel);
            }
        }

        /// <summary>
        /// Runs at most twice: with false for normal settings at load, and with true for expert
        /// settings once expert mode is on. The equality test against NeedAdvancedMode keeps the
        /// two passes apart, so a rule with NeedAdvancedMode true is skipped in the first pass and
        /// added in the second.
        /// </summary>
        private void CreatePanelEntries(IList<OiPropertyItem> oiSettingsFieldMap, bool advnacedModeFields)
        {
            // Clears these warnings before the loop reports again, so the messages from an earlier
            // pass do not remain.
            ProDiagShellManager.RemoveMessageEntry(
            "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.Messages.DMS99003");
            ProDiagShellManager.RemoveMessageEntry(
            "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.Messages.DMS99007");

            foreach (OiPropertyItem oiPropertyItem in oiSettingsFieldMap)
            {
                OiPropertyViewItem viewItem = new OiPropertyViewItem();
                // The first rule whose Name matches is used; a setting with no rule is reported
                // under DMS99003 and gets no control.
                OiSettingsValidationItem currentValidationItem =
                Controller.OiConfigurationWorkItem.Configuration.OiSettingsValidation.FirstOrDefault(
                v => v.Name == oiPropertyItem.Name);
                if (currentValidationItem != null)
                {
                    if ((!currentValidationItem.Ignore) && (advnacedModeFields == currentValidationItem.NeedAdvancedMode))
                    {
                        // Type is compared without regard to case. INT gets a text field whose
                        // range is checked on edit, STRING gets a choice list limited to
                        // AcceptedStringValues, and BOOL gets a yes/no field.
                        switch (currentValidationItem.Type.ToUpperInvariant())
                        {
                            case "INT":
                            viewItem.SetMode(OiPropertyViewItemMode.Text);
                            viewItem.SelectValue(oiPropertyItem.Value);
                            break;
                            case "STRING":
                            viewItem.SetMode(OiPropertyViewItemMode.Combo);
                            viewItem.SetValues(currentValidationItem.AcceptedStringValues);
                            viewItem.SelectValue(oiPropertyItem.Value);
                            break;
                            case "BOOL":
                            viewItem.SetMode(OiPropertyViewItemMode.Boolean);
                            viewItem.SelectValue(oiPropertyItem.Value);
                            break;
                            default:
                            // An unknown type is reported under DMS99007, but the item is still
                            // named and placed, with no SetMode call.
                            ProDiagShellManager.AddListMessageEntry(
                            "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.Messages.DMS99007",
                            new object[] { oiPropertyItem.Name },
                            "Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.OiConfigurationWorkItem");
                            break;
                        }
                        viewItem.SetName(oiPropertyItem.Name);
                        CurrentViewÍtems.Add(viewItem);
                        AddViewItemToPanel(oiPropertyItem, viewItem);
                        viewItem.OnValueChanged += ViewItem_OnValueChanged;
                    }
                }
                else
                {
                    ProDiagShellManager.AddListMessageEntry(
                    "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.Messages.DMS99003",
                    new object[] { oiPropertyItem.Name },
                    "Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.OiConfigurationWorkItem");
                }
            }
        }

        /// <summary>
        /// Expands the panel while the item is added and sized, then restores the previous state,
        /// so a panel the user collapsed stays collapsed when expert entries arrive. If no panel
        /// carries the category, nothing is added.
        /// </summary>
        private void AddViewItemToPanel(OiPropertyItem oiPropertyItem, OiPropertyViewItem viewItem)
        {
            ExtendedCollapsiblePanel panel = CurrentPanels.FirstOrDefault(p => p.Caption == oiPropertyItem.Categorie);
            FlowLayoutPanel panelContainer = panel?.Controls[0] as FlowLayoutPanel;
            if (panelContainer != null)
            {
                ExtendedCollapsiblePanelState currentState = panel.PanelState;
                panel.PanelState = ExtendedCollapsiblePanelState.Expand;
                panel.Visible = true;
                panel.Refresh();
                panelContainer.Controls.Add(viewItem);
                viewItem.Width = panel.Width - 20;
                // The height grows by 32 pixels per entry plus 25, so three entries give 3*32+25 =
                // 121.
                panel.ExpandedHeight = panelContainer.Controls.Count*32 + 25;
                panel.PanelState = currentState;
            }
        }

        /// <summary>
        /// Clears the earlier DMS99004 warning, then checks only INT rules; every other type
        /// returns true. The value must parse as an integer and lie within MinValue and MaxValue
        /// inclusive: with bounds 1 and 10, "10" passes, while "11" and "abc" fail. If either bound
        /// does not parse, DMS99004 is reported and the entry fails whatever its value.
        /// </summary>
        private bool IsFieldEntryValid(OiSettingsValidationItem currentValidationItem, string value)
        {
            ProDiagShellManager.RemoveMessageEntry(
            "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.Messages.DMS99004");
            bool entryIsValid = true;
            if (currentValidationItem.Type.ToUpperInvariant() == "INT")
            {
                int intValue;
                if (int.TryParse(value, out intValue))
                {
                    int intMinValue;
                    bool hasMinValue = int.TryParse(currentValidationItem.MinValue, out intMinValue);
                    int intMaxValue;
                    bool hasMaxValue = int.TryParse(currentValidationItem.MaxValue, out intMaxValue);
                    if (!hasMinValue || !hasMaxValue)
                    {
                        ProDiagShellManager.AddListMessageEntry(
                        "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.Messages.DMS99004",
                        new object[] { currentValidationItem.Name },
                        "Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.OiConfigurationWorkItem");
                        return false;
                    }
                    if ((intValue < intMinValue) || (intValue > intMaxValue))
                    {
                        entryIsValid = false;
                    }
                }
                else
                {
                    entryIsValid = false;
                }
            }
            return entryIsValid;
        }

        /// <summary>
        /// Reads the flag again because the timer calls this on every tick; the timer is stopped
        /// before the entries are added, so the expert pass runs only once.
        /// </summary>
        private void HandleAdvancedMode()
        {
            if (Controller.OiConfigurationWorkItem.IsAdvancedMode)
            {
                AdvancedModeTimer.Stop();
                CreatePanelEntries(Controller.OiConfigurationWorkItem.OiSettingsFieldMap, true);
            }
        }

        #endregion

        #region EventHandling

        private void AdvancedModeTimer_Tick(object sender, EventArgs e)
        {
            HandleAdvancedMode();
        }

        /// <summary>
        /// Finds the rule and the model item by the view item's name and ignores the edit if either
        /// is missing. A valid value clears the error and is written back only when it differs, so
        /// re-entering the current value marks nothing dirty. An invalid value sets IsValid to
        /// false, keeps the stored Value and shows the allowed range.
        /// </summary>
        private void ViewItem_OnValueChanged(object sender, DataEventArgs<string> e)
        {
            OiPropertyViewItem item = sender as OiPropertyViewItem;
            if (item != null)
            {
                OiSettingsValidationItem currentValidationItem =
                Controller.OiConfigurationWorkItem.Configuration.OiSettingsValidation.FirstOrDefault(
                v => v.Name == item.GetName());
                OiPropertyItem oiPropertyItem =
                Controller.OiConfigurationWorkItem.OiSettingsFieldMap.FirstOrDefault(p => p.Name == item.GetName());

                if ((currentValidationItem != null) && (oiPropertyItem != null))
                {
                    if (IsFieldEntryValid(currentValidationItem, e.Data))
                    {
                        item.ResetErrorProvider();
                        oiPropertyItem.IsValid = true;
                        if (oiPropertyItem.Value != e.Data)
                        {
                            oiPropertyItem.Value = e.Data;
                            oiPropertyItem.IsDirty = true;
                            Controller.SetDirty();
                        }
                    }
                    else
                    {
                        oiPropertyItem.IsValid = false;
                        item.SetErrorProvider(string.Format("Der eingetragene Wert muss zwischen '{0}' und '{1}' liegen.",currentValidationItem.MinValue,currentValidationItem.MaxValue));
                    }
                }
            }
        }

        /// <summary>
        /// After the controller resets, reads the values back from the field map and pushes them
        /// into the view items. The filter matches the items that exist: not ignored, and either
        /// not expert-only or expert mode on. A setting with no view item is skipped.
        /// </summary>
        private void ButtonReset_Click(object sender, EventArgs e)
        {
            Controller.ResetConfiguration();
            foreach (OiPropertyItem oiPropertyItem in Controller.OiConfigurationWorkItem.OiSettingsFieldMap)
            {
                OiSettingsValidationItem currentValidationItem =
                Controller.OiConfigurationWorkItem.Configuration.OiSettingsValidation.FirstOrDefault(
                v => v.Name == oiPropertyItem.Name);
                if ((currentValidationItem != null) && (!currentValidationItem.Ignore))
                {
                    if ((!currentValidationItem.NeedAdvancedMode) || Controller.OiConfigurationWorkItem.IsAdvancedMode)
                    {
                        OiPropertyViewItem viewItem =
                        CurrentViewÍtems.FirstOrDefault(v => v.GetName() == currentValidationItem.Name);
                        viewItem?.SelectValue(oiPropertyItem.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the designer's infoProvider, which carries this part's window title.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        public event EventHandler RefreshSmartPartInfo;

        #endregion
    }
}
