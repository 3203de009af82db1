/*
 * Mandatory mode of an IControl, with Optional as zero.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum MandatoryValues
    {
        Optional = 0,
        Mandatory,
        ResetOriginal
    }
}
