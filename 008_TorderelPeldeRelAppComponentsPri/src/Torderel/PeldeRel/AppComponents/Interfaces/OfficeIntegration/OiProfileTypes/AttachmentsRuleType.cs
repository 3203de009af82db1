/*
 * Which mail attachments are filed: all (None), only those on the list (WhiteList), or all but
 * those on the list (BlackList).
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public enum AttachmentsRuleType
    {
        Invalid,
        None,
        WhiteList,
        BlackList
    }
}
