/*
 * The work item of the data browse dialogs, registered in the type catalog under the key of each
 * kind of data. It shows the rows that the reader of the asked kind finds for the search text
 * (narrowed by the context's filter object, e.g. the orders of one client) and hands the data
 * object of the chosen row back in the context info; the empty row or Cancel hand back nothing.
 */
namespace Torderel.PeldeRel.AppComponents.Workflow.DataBrowseDialog
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using Torderel.Framework.Collections;
    using Torderel.Framework.PresentationModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
    using Torderel.PeldeRel.AppComponents.Presentation.DataBrowseDialog;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;

    /// <summary>
    /// One class serves all eight catalog keys. The reader it uses is decided by the context info's
    /// SearchContext, not by the key it was created under.
    /// </summary>
    [TypeCatalogEntry("Torderel.PeldeRel.AppComponents.DataBrowseDialog.ClientDataBrowseWorkitem")]
    [TypeCatalogEntry("Torderel.PeldeRel.AppComponents.DataBrowseDialog.CasefileBrowseWorkitem")]
    [TypeCatalogEntry("Torderel.PeldeRel.AppComponents.DataBrowseDialog.OrderBrowseWorkitem")]
    [TypeCatalogEntry("Torderel.PeldeRel.AppComponents.DataBrowseDialog.DebCredBrowseWorkitem")]
    [TypeCatalogEntry("Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyNominalAccountWorkitem")]
    [TypeCatalogEntry("Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyCostUnitWorkitem")]
    [TypeCatalogEntry("Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyCostCentreWorkitem")]
    [TypeCatalogEntry("Torderel.PeldeRel.AppComponents.DataBrowseDialog.EmployeeWorkitem")]
    public class DataBrowseWorkitem : UIWorkItem, IDataBrowseWorkitem
    {
        /// <summary>
        /// The caller gets the result through the ref parameter. ResultDto is written only for a
        /// chosen, non-empty row after OK; otherwise it stays as the caller set it.
        /// </summary>
        public void ShowDataBrowseDialog(ref BrowseDialogContextInfo browseDialogContextInfo)
        {
            // Each case binds these three delegates to one reader, so the view below works with
            // any kind of data without knowing the reader types.
            Func<string, int> count;
            Func<string, IList> read;
            Func<object, object> resolve;
            // The count and read delegates of every case capture this, except Clients, whose
            // reader is called with the search text alone.
            var filter = (object)browseDialogContextInfo.FilterDto;
            switch (browseDialogContextInfo.SearchContext)
            {
                case AllowedContexts.Clients:
                    // The reader is looked up in this work item's services on each call, when the
                    // dialog is about to open.
                    var clients = Services.Get<IDataBrowseClientReader>(true);
                    count = text => clients.GetClientCount(text);
                    // The reader's result is cast to IList, the type the read delegate returns;
                    // the other cases do the same.
                    read = text => (IList)clients.ReadBrowseClients(text);
                    resolve = row => clients.ReadClientByBrowseClient((IBrowseClient)row);
                    break;
                case AllowedContexts.CaseFiles:
                    var caseFiles = Services.Get<IDataBrowseCasefileReader>(true);
                    count = text => caseFiles.GetCasefileCount(text, filter);
                    read = text => (IList)caseFiles.ReadBrowseCasefiles(text, filter);
                    resolve = row => caseFiles.ReadCasefileByBrowseCasefile((IBrowseCasefile)row);
                    break;
                case AllowedContexts.Orders:
                    var orders = Services.Get<IDataBrowseOrderReader>(true);
                    count = text => orders.GetOrderCount(text, filter);
                    read = text => (IList)orders.ReadBrowseOrders(text, filter);
                    resolve = row => orders.ReadOrderByBrowseOrder((IBrowseOrder)row);
                    break;
                case AllowedContexts.DebCreds:
                    var debCreds = Services.Get<IDataBrowseDebCredReader>(true);
                    count = text => debCreds.GetDebCredCount(text, filter);
                    read = text => (IList)debCreds.ReadBrowseDebCred(text, filter);
                    resolve = row => debCreds.ReadDebCredByBrowseDebCred((IBrowseDebCred)row);
                    break;
                case AllowedContexts.CompanyNominalAccount:
                    var accounts = Services.Get<IDataBrowseCompanyNominalAccountReader>(true);
                    count = text => accounts.GetCompanyNominalAccountCount(text, filter);
                    read = text => (IList)accounts.ReadBrowseCompanyNominalAccount(text, filter);
                    resolve = row => accounts.ReadCompanyNominalAccountByBrowseCompanyNominalAccount((IBrowseCompanyNominalAccount)row);
                    break;
                case AllowedContexts.CompanyCostUnits:
                    var costUnits = Services.Get<IDataBrowseCompanyCostUnitReader>(true);
                    count = text => costUnits.GetCompanyCostUnitCount(text, filter);
                    read = text => (IList)costUnits.ReadBrowseCompanyCostUnits(text, filter);
                    resolve = row => costUnits.ReadCompanyCostCentreByBrowseCompanyCostCentre((IBrowseCompanyCostUnit)row);
                    break;
                case AllowedContexts.CompanyCostCentres:
                    var costCentres = Services.Get<IDataBrowseCompanyCostCentreReader>(true);
                    count = text => costCentres.GetCompanyCostCentreCount(text, filter);
                    read = text => (IList)costCentres.ReadBrowseCompanyCostCentres(text, filter);
                    resolve = row => costCentres.ReadCompanyCostCentreByBrowseCompanyCostCentre((IBrowseCompanyCostCentre)row);
                    break;
                // Employees and any context not named above fall through to the employee reader.
                default:
                    var employees = Services.Get<IDataBrowseEmployeeReader>(true);
                    count = text => employees.GetEmployeeCount(text, filter);
                    read = text => (IList)employees.ReadBrowseEmployees(text, filter);
                    resolve = row => employees.ReadEmployeeByBrowseEmployee((IBrowseEmployee)row);
                    break;
            }

            // The view gets only counting, reading and the threshold, while resolving stays here.
            // That way the list deals only in browse rows, and the full object is read just for
            // the one chosen row. The context's enum name, e.g. "Orders", is the first argument.
            using (var view = new DataBrowseView(browseDialogContextInfo.SearchContext.ToString(), count, read, browseDialogContextInfo.CountThreshold))
            {
                // Three checks in order: OK was pressed, a row is selected, and it is not the
                // IBrowseEmpty row. If any of them fails, nothing is handed back.
                if (view.ShowDialog() == DialogResult.OK && view.SelectedRow != null && !(view.SelectedRow is IBrowseEmpty))
                {
                    // This runs inside the using block, so SelectedRow is read before the view is
                    // disposed. resolve casts the row to the browse type of the case chosen above.
                    browseDialogContextInfo.ResultDto = resolve(view.SelectedRow);
                }
            }
        }
    }
}
