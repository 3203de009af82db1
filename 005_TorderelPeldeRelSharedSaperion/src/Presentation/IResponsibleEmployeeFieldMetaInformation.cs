/*
 * Answers two questions about a given mask's responsible employee field: whether that field
 * carries a fixed preset, and which preset it holds. Both members take the native mask as input,
 * so the answers can differ from one mask to another.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    public interface IResponsibleEmployeeFieldMetaInformation
    {
        /// <summary>
        /// Gets the fixed preset.
        /// </summary>
        /// <param  name="mask">The mask.</param>
        /// <returns>The fixed preset of the responsible employee field.</returns>
        string ResponsibleEmployeePreset(IMask mask);

        /// <summary>
        /// Responsibles the employee has preset.
        /// </summary>
        /// <param name="mask">The mask.</param>
        /// <returns>True if the responsible employee field has a preset.</returns>
        bool ResponsibleEmployeeHasPreset(IMask mask);
    }
}
