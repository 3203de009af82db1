/*
 * The Office application an adapter, a profile or a settings component belongs to.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum OiApplication
    {
        None,
        Word,
        Excel,
        PowerPoint,
        Outlook,
        OpenOffice,
        Goal
    }
}
