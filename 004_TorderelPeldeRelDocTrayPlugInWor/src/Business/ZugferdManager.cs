/*
 * Finds the DMS company of a ZUGFeRD e-invoice: the company that the e-invoice service matched the
 * invoice to, when the DMS knows a company of that number; otherwise the company already selected.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System.Globalization;
    using System.Linq;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceBus.Crosscut;
    using Torderel.Framework.ServiceModel;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Zugferd;

    [Service(typeof(IZugferdManager))]
    public class ZugferdManager : IZugferdManager
    {
        [ServiceDependency]
        public IDmsDataAccess DmsDataAccess { get; set; }

        public string FindCompany(OperationResult zugferdResult, string selectedCompany)
        {
            var company = zugferdResult == null ? null : zugferdResult.Results.OfType<Torderel.ZUGFeRD.Interface.BusinessObjects.Company>().FirstOrDefault();
            if (company == null)
                return selectedCompany;

            var number = company.Number.ToString(CultureInfo.InvariantCulture);
            return DmsDataAccess.ReadAlleMandanten().Any(mandant => mandant.Number == number) ? number : selectedCompany;
        }
    }
}
