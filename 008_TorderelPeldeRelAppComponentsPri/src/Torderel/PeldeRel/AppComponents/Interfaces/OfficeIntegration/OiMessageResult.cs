/*
 * The answer a user gave to an office-integration message or dialog.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum OiMessageResult
    {
        Undefined,
        Ok,
        Cancel,
        Yes,
        No
    }
}
