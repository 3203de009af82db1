/*
 * Names the possible causes of a mask value change, with None meaning no cause.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    public enum ChangeReason
    {
        None,
        User,
        Client,
        Assignment,
        Lawfile,
        Company,
        InitializeWithData,
        InitializeWithFixedValue,
        EoClassicFiling
    }
}
