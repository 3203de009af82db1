/*
 * The kinds of data that a data browse dialog can show.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog
{
    public enum AllowedContexts
    {
        Clients,
        CaseFiles,
        Orders,
        DebCreds,
        CompanyNominalAccount,
        CompanyCostUnits,
        CompanyCostCentres,
        Employees
    }
}
