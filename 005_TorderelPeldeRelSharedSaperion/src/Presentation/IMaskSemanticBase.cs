namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Implements access to mask based functionality in the legacy mask semantics
    /// The newer version is implemented as a MaskAdapterService the interface
    /// implemented by derived classes must be changed brutally
    /// </summary>
    /// <remarks>
    /// moved here from legacy code
    /// </remarks>
    public interface IMaskSemanticBase
    {
        /// <summary>
        /// Executes the functionality implemented by the inheriting type.
        /// </summary>
        /// <param name="sourceField">Triggering event source</param>
        /// <param name="nativeMask">Saperion masks</param>
        void Execute(string sourceField, IMask nativeMask);
    }
}
