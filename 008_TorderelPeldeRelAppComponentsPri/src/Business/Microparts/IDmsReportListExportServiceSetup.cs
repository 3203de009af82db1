/*
 * The configuration of the report export.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using Torderel.PeldeRel.AppComponents.Business.Microparts;

    public interface IDmsReportListExportServiceSetup
    {
        IDmsReportListExportServiceSetupData Configuration { get; }
    }
}
