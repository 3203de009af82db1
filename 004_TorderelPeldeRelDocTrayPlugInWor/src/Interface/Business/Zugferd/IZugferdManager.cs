/*
 * Finds the DMS company that a ZUGFeRD e-invoice result belongs to.
 */
using Torderel.Framework.ServiceBus.Crosscut;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Zugferd
{
    public interface IZugferdManager
    {
        string FindCompany(OperationResult zugferdResult, string selectedCompany);
    }
}
