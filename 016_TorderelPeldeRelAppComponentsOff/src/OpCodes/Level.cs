/*
 * The level part of the extension's trace opcodes.
 */
namespace Torderel.PeldeRel.AppComponents.Office.Extension.OpCodes
{
    public enum Level
    {
        None = 0,

        Implementation = 1,
    }
}
