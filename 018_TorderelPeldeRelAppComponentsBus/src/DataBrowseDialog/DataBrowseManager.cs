/*
 * Starts a data browse dialog for the search context named in a BrowseDialogContextInfo. Each call
 * first loads and activates the dialog's workflow and presentation plug-ins from a fixed
 * configuration context. It then maps the context to a workitem key through a fixed whitelist,
 * fetches that workitem from the injected Workitem's workitem manager, shows the dialog and
 * terminates the workitem. The context info is passed by reference the whole way, so the dialog
 * can hand its selection back to the caller. Errors on the main path are recorded and rethrown.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// The DataBrowseManager - manages the access to the DataBrowseDialog AppComponent
    /// </summary>
    [Service(typeof(IDataBrowseManager))]
    public class DataBrowseManager : IDataBrowseManager
    {
        #region Public methods

        /// <summary>
        /// Starts the Browsing using a BrowseDialogContextInfo
        /// </summary>
        /// <param name="browseDialogContextInfo">the BrowseDialogContextInfo</param>
        public void StartBrowsing(ref BrowseDialogContextInfo browseDialogContextInfo)
        {
            // The ref lets ShowDataBrowseDialog replace the caller's context info, which is how
            // the selected items get back to the caller. Workitem must already be injected.
            RunWorkitemByContext(browseDialogContextInfo.SearchContext, ref browseDialogContextInfo);
        }

        #endregion Public methods

        #region Service dependencies
        /// <summary>
        /// Gets or sets the Workitem.
        /// </summary>
        /// <value>The Workitem.</value>
        [ServiceDependency]
        public WorkItem Workitem { get; set; }

        #endregion Service dependencies

        #region Helpers

        /// <summary>
        /// Runs the workitem by context.
        /// </summary>
        /// <param name="searchContext">The search context.</param>
        /// <param name="browseDialogContextInfo">Input BrowseDialogContextInfo and return selected items</param>
        private void RunWorkitemByContext(AllowedContexts searchContext, ref BrowseDialogContextInfo browseDialogContextInfo)
        {
            try
            {
                // Loading and activation run on every call, before the lookup, so the workitem is
                // always requested from an activated plug-in set.
                LoadRequiredPlugIns();
                var contextWorkitemWhiteList = PrepareWorkitemWhiteList();
                // A context that is not in the whitelist yields a null key.
                var keyWorkitemStartUp = GetWorkitemStartUp(searchContext, contextWorkitemWhiteList);
                var workitemService = Workitem.Services.Get<IWorkItemManager>();
                // A missing IWorkItemManager, or a result that does not implement
                // IDataBrowseWorkitem, leaves workitem null, and then no dialog is shown.
                var workitem = workitemService?.GetWorkItem(Workitem, keyWorkitemStartUp) as IDataBrowseWorkitem;

                try
                {
                    if (workitem != null)
                    {
                        workitem.ShowDataBrowseDialog(ref browseDialogContextInfo);
                    }
                }
                finally
                {
                    // Called whether or not a dialog was shown. For a null workitem it only writes its
                    // log entries.
                    ShutDown(workitem);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from plug-in loading or from the dialog itself, is
                // recorded under the StartBrowsing opcode and rethrown.
                DmsRecorder.RecordError(DataBrowseModule.StartBrowsing, ex);
                throw;
            }
        }

        /// <summary>
        /// Loads the required PlugIns.
        /// </summary>
        private void LoadRequiredPlugIns()
        {
            var plugInManager = Workitem.Services.Get<IPlugInManager>();
            // The configuration manager must also implement IConfigurationContextManager. The
            // context is then found by its key, compared case-insensitively.
            var contextManager = Workitem.Services.Get<Framework.ConfigurationModel.IConfigurationManager>() as Framework.ConfigurationModel.IConfigurationContextManager;
            var configurationContext = contextManager.FindConfigurationContext(c => c.Key.Equals("Torderel.PeldeRel.AppComponents.DataBrowseDialog.PlugIn", StringComparison.OrdinalIgnoreCase));

            // Workflow is loaded before Presentation, and ActivatePlugIns runs only after both are
            // loaded.
            plugInManager.LoadPlugIn(configurationContext, "AppComponents.Workflow");
            plugInManager.LoadPlugIn(configurationContext, "AppComponents.Presentation");
            plugInManager.ActivatePlugIns();
        }

        /// <summary>
        /// Shuts down the specified workitem.
        /// </summary>
        /// <param name="workitem">The workitem.</param>
        private void ShutDown(IDataBrowseWorkitem workitem)
        {
            DmsRecorder.Record(Reasons.Info, DataBrowseModule.ShutDown, "Shutting down Workitem");

            try
            {
                // Only a workitem that is also a UIWorkItem is terminated. For anything else,
                // including null, the method just logs.
                var workitemToTerminate = workitem as UIWorkItem;
                workitemToTerminate?.Terminate();
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DataBrowseModule.ShutDown, ex);
                throw;
            }
            // Not written when Terminate throws, because the catch rethrows first.
            DmsRecorder.Record(Reasons.Info, DataBrowseModule.ShutDown, "Shutdown finished");
        }

        /// <summary>
        /// Prepares the whitelist of DataBrowse Workitems.
        /// </summary>
        /// <returns>the whitelist</returns>
        private IDictionary<AllowedContexts, string> PrepareWorkitemWhiteList()
        {
            // Built fresh on every call. Only these eight contexts can start a dialog, and Add
            // would throw if a context were listed twice.
            var whiteList = new Dictionary<AllowedContexts, string>();

            whiteList.Add(AllowedContexts.Clients,
                          "Torderel.PeldeRel.AppComponents.DataBrowseDialog.ClientDataBrowseWorkitem");
            whiteList.Add(AllowedContexts.CaseFiles,
                          "Torderel.PeldeRel.AppComponents.DataBrowseDialog.CasefileBrowseWorkitem");
            whiteList.Add(AllowedContexts.Orders,
                          "Torderel.PeldeRel.AppComponents.DataBrowseDialog.OrderBrowseWorkitem");
            whiteList.Add(AllowedContexts.DebCreds,
                          "Torderel.PeldeRel.AppComponents.DataBrowseDialog.DebCredBrowseWorkitem");
            whiteList.Add(AllowedContexts.CompanyNominalAccount,
                          "Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyNominalAccountWorkitem");
            whiteList.Add(AllowedContexts.CompanyCostUnits,
                          "Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyCostUnitWorkitem");
            whiteList.Add(AllowedContexts.CompanyCostCentres,
                          "Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyCostCentreWorkitem");
            whiteList.Add(AllowedContexts.Employees,
                          "Torderel.PeldeRel.AppComponents.DataBrowseDialog.EmployeeWorkitem");

            return whiteList;
        }


        /// <summary>
        /// Gets the Workitem startup key.
        /// </summary>
        /// <param name="searchContext">The search context.</param>
        /// <param name="contextWhiteList">The context white list.</param>
        /// <returns>the key of the Workitem to start</returns>
        private string GetWorkitemStartUp(AllowedContexts searchContext, IDictionary<AllowedContexts, string> contextWhiteList)
        {
            DmsRecorder.Record(Reasons.Info, DataBrowseModule.GetWorkItemStartUp, $"Reading Workitemkey by Context: '{searchContext}'");

            string workitemKey;
            // The bool result is ignored, so a miss leaves workitemKey null and the next log line
            // shows an empty key. Example: AllowedContexts.Employees gives the EmployeeWorkitem
            // key.
            contextWhiteList.TryGetValue(searchContext, out workitemKey);

            DmsRecorder.Record(Reasons.Info, DataBrowseModule.GetWorkItemStartUp, $"Found Workitem with key {workitemKey}");

            return workitemKey;
        }

        #endregion Helpers
    }
}
