/*
 * Which bounds a field uses; IMask.FieldId and IControl.Limit use it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum FieldLimits
    {
        None = 0,
        Lower,
        Upper,
        Both
    };
}
