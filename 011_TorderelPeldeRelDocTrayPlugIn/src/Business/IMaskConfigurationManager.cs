using System.Collections.Generic;
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    /// <summary>
    /// Confirmation the aplly of configurated Properties
    /// </summary>
    /// <param name="key">the name of the configurated Control</param>
    /// <param name="configuredProperty">the name of the configuration</param>
    /// <param name="preferredValue">the prefered value of the configuration </param>
    /// <returns>true if the given configuration is allowed</returns>
    public delegate bool ConfirmConfigurationValue(string key, ConfiguredProperty configuredProperty, bool preferredValue);

    /// <summary>
    /// Valid configuration values
    /// </summary>
    public enum ConfiguredProperty
    {
        /// <summary>
        /// Mandatory
        /// </summary>
        Mandatory,

        /// <summary>
        /// Sticky
        /// </summary>
        Sticky,

        /// <summary>
        /// Visible
        /// </summary>
        Visible,
        Enabled,
        Bindable,
        Visibility = Visible,
        IsVisible = Visible,
        Enable = Enabled
    }

    /// <summary>
    /// Manages the available configurations
    /// </summary>
    public interface IMaskConfigurationManager
    {
        /// <summary>
        /// Gets all available mask parts.
        /// </summary>
        /// <returns>The list of availble mask parts</returns>
        IList<string> GetAvailableMaskParts();

        /// <summary>
        /// Gets a certain instance of the IAvailableMaskConfiguration
        /// </summary>
        /// <param name="maskPart">mask key</param>
        /// <param name="configurationId">Id of the configuration to return</param>
        /// <returns>IAvailableMaskConfiguration</returns>
        IAvailableMaskConfiguration GetConfiguration(string maskPart, string configurationId);

        /// <summary>
        /// Describes the apply method
        /// </summary>
        /// <param name="configuration">configurations which should applied</param>
        /// <param name="parentControl">control wich should looked</param>
        /// <param name="confirmConfigurationDelegate">delegate for the configuration</param>
        /// <returns>true on successfull apllying</returns>
        bool ApplyConfiguration(IAvailableMaskConfiguration configuration, Control parentControl, ConfirmConfigurationValue confirmConfigurationDelegate);

        /// <summary>
        /// Returns the pathes to the mandatory Controls
        /// </summary>
        /// <param name="configuration">The configuration</param>
        /// <param name="confirmConfigurationDelegate">a delegate is called after every control is validated</param>
        /// <returns>A list of the paths of the mandatory controls</returns>
        IList<string> GetMandatoryControls(IAvailableMaskConfiguration configuration, ConfirmConfigurationValue confirmConfigurationDelegate);

        /// <summary>
        /// Gets a instance of a BindinList of the IConfigurableMaskPart iterface of a certain Mask-Part
        /// </summary>
        /// <param name="maskPart">mask key</param>
        /// <returns>IConfigurableMaskPart</returns>
        IMaskPresentation GetConfigurationPresentation(string maskPart);

        /// <summary>
        /// Resets the configuration
        /// </summary>
        /// <returns>true if the default configuration has been applied</returns>
        bool ResetConfiguration();

        /// <summary>
        /// Gets a value indicationg whether the default configuration can be applied
        /// </summary>
        /// <returns>true if the default configuration can be applied</returns>
        bool CanResetConfiguration();

        /// <summary>
        /// Can apply the given configuration 
        /// </summary>
        /// <param name="configuration">Configuration to save.</param>
        /// <returns>true if the configuration has been successfully saved</returns>
        bool SaveConfiguration(IAvailableMaskConfiguration configuration);
    }
}
