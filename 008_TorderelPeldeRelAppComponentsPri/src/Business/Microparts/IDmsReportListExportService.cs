/*
 * Exports the table of the current report dialog to an HTML and a CSV file.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsReportListExportService
    {
        IDmsReportListExportServiceSetup Setup { get; }

        void ExportReportList(bool autoOpenHtml = true);
    }
}
