namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Provides services avoiding legacy errorneous saperion mask behavior.
    /// </summary>
    public interface IMaskSemanticInitialValuesCorrection
    {
        /// <summary>
        /// Initializes the temporary topic.
        /// </summary>
        /// <param name="nativeMask">The saperion mask.</param>
        void InitializeTemporaryTopic(IMask nativeMask);
    }
}
