/*
 * An application adapter told the Outlook send mode chosen on the ribbon.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeOutlookSendModeSupporter
    {
        void SetCurrentSendMode(OutlookSendMode sendMode);
    }
}
