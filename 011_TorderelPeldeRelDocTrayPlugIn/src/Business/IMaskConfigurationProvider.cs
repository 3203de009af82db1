using System.Collections.ObjectModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    /// <summary>
    /// Provides a MaskConfiguration for the given program part.
    /// </summary>
    public interface IMaskConfigurationProvider
    {
        /// <summary>
        /// Gets a collection of program parts supported by the provider.
        /// </summary>
        ReadOnlyCollection<string> ProvidedProgramParts { get; }

        /// <summary>
        /// Get the <see cref="IConfigurableMaskPart"/> with configurations for the specified program part.
        /// </summary>
        /// <param name="programPart">The program part name.</param>
        /// <returns>The <see cref="IConfigurableMaskPart"/> for the specified program part or null if the part is unknown by the provider.</returns>
        IConfigurableMaskPart GetProgramPart(string programPart);

        /// <summary>
        /// Can apply the given configuration 
        /// </summary>
        /// <param name="configuration">Configuration to save.</param>
        /// <returns>true if the configuration has been successfully saved</returns>
        bool SaveConfiguration(IAvailableMaskConfiguration configuration);

        /// <summary>
        /// Resets the Configurations of the given program part
        /// </summary>
        /// <param name="String">The program part where the configurationen should be reseted</param>
        /// <returns>If the Reset was successfully</returns>
        bool ResetConfiguration(string String);

        /// <summary>
        /// Gets a value indicationg whether the default configuration can be applied
        /// </summary>
        /// <param name="String">The program part where the configurationen should be reseted</param>
        /// <returns>If the default configuration can applied</returns>
        bool CanResetConfiguration(string String);

        /// <summary>
        ///  Gets a certain instance of the IAvailableMaskConfiguration
        /// </summary>
        /// <param name="String">The program part where the configurationen should be reseted</param>
        /// <param name="configurationId">The confiuration Id.</param>
        /// <returns>IAvailableMaskConfiguration</returns>
        IAvailableMaskConfiguration GetConfiguration(string String, string configurationId);

        /// <summary>
        /// Gets the default configuration of the mask part
        /// </summary>
        /// <param name="String">the program part where the configurationen should be reseted</param>
        /// <returns>IAvailableMaskConfiguration</returns>
        IAvailableMaskConfiguration GetDefaultConfiguration(string String);
    }
}
