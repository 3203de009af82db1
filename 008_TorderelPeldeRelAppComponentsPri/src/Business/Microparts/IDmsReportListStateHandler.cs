/*
 * The state of one report dialog: its table.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsReportListStateHandler
    {
        IDmsReportListModel ReportListModel { get; set; }

        void Reset();
    }
}
