/*
 * Company-side automation hooks, each given the tray document and a company number as text, and
 * returning a bool.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business
{
    using Torderel.Framework.Extenders;

    public interface IIndexMaskAutomationExtenderCompany : IExtender
    {
        bool DoAutomationAfterCompanySelected(object trayDocument, string companyNumber);

        bool DoAutomationAfterFilingLocationSelected(object trayDocument, string companyNumber);

    }
}
