/*
 * Strategy run against a mask object and its child control handle.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    public interface IDmsMaskInitializationStrategy
    {
        void Execute(object saperionMask, int hwndChildControl);
    }
}
