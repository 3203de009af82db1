/*
 * What happens to a mail sent from Outlook: only sent, only filed as a DMS version, or both.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum OutlookSendMode
    {
        NotSet,
        SendMessageOnly,
        CreateVersionOnly,
        SendAndCreateVersion,
        SendAndCreateVersionOnlyWhenMoveAttachmentToDms
    }
}
