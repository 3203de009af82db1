/*
 * Adds a filing-mask branch to the document tray settings dialog. The branch appears only for
 * administrators and operators under an active security manager. LoadSettingsWorkItems registers
 * one shared mask-configuration work item under a fixed key. It then builds a node per mask part,
 * with a child page per configuration, all bound to that one work item and view.
 * UpdateSettingsPage settles unsaved edits through a yes/no prompt, then selects the requested
 * configuration and passes the presentation to the work item through its State.
 */
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.Interface;
using Torderel.PeldeRel.Interface.Nuko;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.Framework.Messages;
using Torderel.Framework.MicroParts.SettingsDialog;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;
using System.Linq;
using System;
using System.Threading;
using System.Resources;
using Torderel.Framework.Security;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    [WorkItem(Extends = typeof(IDocTraySettingsExtension))]
    public class DocTraySettingsExtension : UIWorkItem, IDocTraySettingsExtension
    {
        private IMaskConfigurationWorkItem maskConfigurationWorkItem;
        private IMaskConfigurationPresentation maskConfigurationPresentation;
        private ISecurityManager nukoSecurityManager;
        
        private ISecurityManager NukoSecurityManager
        {
            get
            {
                return nukoSecurityManager ?? (nukoSecurityManager = Services.Get<ISecurityManager>());
            }
        }
        /// <summary>
        /// Looked up by the key that LoadSettingsWorkItems registers, so that method must run
        /// first; the result is cached until DisposeSettingsWorkItems clears it.
        /// </summary>
        private IMaskConfigurationWorkItem MaskConfigurationWorkItem { get { return maskConfigurationWorkItem ?? (maskConfigurationWorkItem = WorkItems.Get<MaskConfigurationWorkItem>("Torderel.PeldeRel.DocTrayPlugIn.Workflow.MaskConfigurationWorkItem"));} }
        private IMaskConfigurationPresentation MaskConfigurationPresentation
        {
            get
            {
                // Built once from the mask configuration manager and the installed environment
                // manager; ResetAllSettings may replace the cached instance with the one kept in
                // the work item's State.
                return maskConfigurationPresentation ??
                       (maskConfigurationPresentation = new MaskConfigurationPresentation(Services.Get<IMaskConfigurationManager>(), Services.Get<Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager>()));
            }
        }


        private bool IsNuko { get { return NukoSecurityManager.IsActive; } }

        /// <summary>
        /// True only when the security manager is active and the thread principal is a
        /// NukoPrincipal in the Administrator or Operator role; otherwise every public entry point
        /// returns early.
        /// </summary>
        private bool IsAdmin
        {
            get
            {
                if (IsNuko)
                {
                    var nukoPrincipal = Thread.CurrentPrincipal as NukoPrincipal;
                    if (nukoPrincipal != null)
                    {
                        if (nukoPrincipal.Identity.UserRole == NukoBuiltInRole.Administrator ||
                            nukoPrincipal.Identity.UserRole == NukoBuiltInRole.Operator)
                        {
                            return true;
                        }
                    }

                    return false;
                }
                return false;
            }
        }

        private void LoadMaskConfigurationSettingsNode(ISettingsDialogItem settingsRootItem)
        {
            var root = settingsRootItem.AddItem("Ablagemaske", "Ablagemaske", null, new WorkItem());
            root.Description = "Konfiguration der Ablagemaske";

            LoadConfigurationHierarchyForMaskConfiguration(root);
        }

        private void LoadConfigurationHierarchyForMaskConfiguration(ISettingsDialogItem dialogItem)
        {
            foreach (var maskPart in MaskConfigurationPresentation.MaskParts)
            {
                var maskPartItem = dialogItem.AddItem(maskPart.Type, maskPart.Name, null, new WorkItem());
                maskPartItem.Description = maskPart.Name;
                foreach (IAvailableMaskConfiguration configuration in maskPart.Configurations)
                {
                    // Configurations are skipped unless the work item is a UIWorkItem, because Run
                    // and SmartParts are taken from that type.
                    if (!(MaskConfigurationWorkItem is UIWorkItem workItem))
                    {
                        continue;
                    }

                    // Run is called once per configuration on the same work item, and every page
                    // gets that one view, so pages differ only by the configuration
                    // UpdateSettingsPage later selects.
                    workItem.Run();
                    var smartPart = workItem.SmartParts["Torderel.PeldeRel.DocTrayPlugIn.Presentation.MaskConfigurationView"] as ISettingsDialogSmartPart;
                    var item = maskPartItem.AddItem(configuration.Id, configuration.Name, smartPart, (WorkItem)MaskConfigurationWorkItem);
                    item.Description = configuration.Name;
                }
            }
        }

        #region IDocTraySettingsExtension Members

        public void SaveSettings()
        {
            if (MaskConfigurationWorkItem != null)
            {
                MaskConfigurationWorkItem.SaveFormConfiguration();
            }
        }

        public void DisposeSettingsWorkItems()
        {
            if (MaskConfigurationWorkItem is UIWorkItem workItem)
            {
                workItem.Terminate();
                // Clearing the field makes the next property access fetch the work item again by
                // key instead of returning the terminated one.
                maskConfigurationWorkItem = null;
            }
        }

        public void UpdateSettingsPage(string key)
        {
            if (!IsAdmin)
            {
                return;
            }

            // Pending edits are settled before switching pages: Yes saves them, any other answer
            // restores the stored configuration for the current context.
            if (MaskConfigurationPresentation.IsDirty)
            {
                var result = Services.Get<IMessageManager>().Show<MessageResult>(this, "DKO10042", MessageAnswerSet.YesNo);
                if (result == MessageResult.Yes)
                {
                    MaskConfigurationWorkItem.SaveFormConfiguration();
                }
                else
                {
                    MaskConfigurationWorkItem.RestoreFormConfigurationForCurrentContext();
                }
            }

            // Each visited part overwrites SelectedConfiguration and the State entry, and the loop
            // stops at the first part holding the key. For example, a key found only in the second
            // of three parts sets null, then that configuration. A key found nowhere leaves the
            // selection null.
            foreach (var maskPart in MaskConfigurationPresentation.MaskParts)
            {
                var configuration = maskPart.Configurations.FirstOrDefault(c => c.Id == key);
                MaskConfigurationPresentation.SelectedConfiguration = configuration;
                ((WorkItem)MaskConfigurationWorkItem).State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] = MaskConfigurationPresentation;
                if (configuration != null)
                {
                    return;
                }
            }
        }


        public void LoadSettingsWorkItems(ISettingsDialogItem settingsDialogItem)
        {
            if (!IsAdmin)
            {
                return;
            }

            var maskConfigurationnode = settingsDialogItem;

            // The guard keeps the work item from being added twice when the dialog loads again; it
            // is registered even when no node is passed.
            if (!WorkItems.Contains("Torderel.PeldeRel.DocTrayPlugIn.Workflow.MaskConfigurationWorkItem"))
            {
                WorkItems.AddNew<MaskConfigurationWorkItem>("Torderel.PeldeRel.DocTrayPlugIn.Workflow.MaskConfigurationWorkItem");
            }

            if (maskConfigurationnode == null)
                return;

            LoadMaskConfigurationSettingsNode(maskConfigurationnode);

        }

        public void ResetAllSettings()
        {

            if (!IsAdmin)
            {
                return;
            }

            // The selected Id is captured before the reset so the same page can be reselected
            // afterwards.
            var key = string.Empty;
            if (MaskConfigurationPresentation != null && MaskConfigurationPresentation.SelectedConfiguration != null)
                key = MaskConfigurationPresentation.SelectedConfiguration.Id;

            MaskConfigurationWorkItem.ResetFormConfiguration();
            // If the State entry is missing or of another type, the field becomes null and the
            // property builds a fresh presentation on next access.
            maskConfigurationPresentation = ((WorkItem)MaskConfigurationWorkItem).State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] as MaskConfigurationPresentation;

            UpdateSettingsPage(key);

        }

        #endregion
    }
}
