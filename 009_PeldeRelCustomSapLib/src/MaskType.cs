/*
 * Selects the mask kind: Suche pairs with the insert fields, Archivierung with the archiving
 * fields.
 */
namespace PeldeRel.Custom.SapLib
{
    /// <summary>
    /// Masken-Typ.
    /// </summary>
    public enum MaskType
    {
        Suche,
        Archivierung
    }
}
