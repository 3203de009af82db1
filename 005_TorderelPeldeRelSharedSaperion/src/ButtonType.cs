/*
 * Button kinds reported by IControl.ButtonType, with Ok as zero.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum ButtonType
    {
        Ok = 0,
        Cancel,
        Result,
        Skip,
        Macro,
        Forward
    };
}
