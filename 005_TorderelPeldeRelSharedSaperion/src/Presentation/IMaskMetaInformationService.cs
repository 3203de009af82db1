namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Provides services for receiving information about mask fields.
    /// </summary>
    public interface IMaskMetaInformationService
    {
        /// <summary>
        /// Determines whether the given input field metadata contains a fixed preset information.
        /// </summary>
        /// <param name="nativeMask">The native mask.</param>
        /// <param name="fieldName">Name of the field to check for.</param>
        /// <returns>Value indicating whether the given field contains a preset.</returns>
        bool FieldHasFixedPreset(IMask nativeMask, string fieldName);

        /// <summary>
        /// Gets the name of fixed preset from the given input field metadata by querying for a field presetName attribute.
        /// If a preset is defined but does not exist, this method returns null.
        /// </summary>
        /// <param name="nativeMask">The native mask.</param>
        /// <param name="fieldName">Name of the field to read the preset name from.</param>
        /// <returns>A string containing the preset name.</returns>
        string GetFixedPresetFromField(IMask nativeMask, string fieldName);
    }
}
