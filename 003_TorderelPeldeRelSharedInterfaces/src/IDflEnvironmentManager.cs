namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Interface for a dms environment manager
    /// </summary>
    public interface IDflEnvironmentManager
    {
        #region Methods

        /// <summary>
        /// Gets a service interface from the DFL to provide relevant services of the infrastructure
        /// </summary>
        /// <param name="key">The services operator key</param>
        /// <param name="continueSearch">Flag that indicates whether the environment manager should keep searching for a handler or return its service</param>
        /// <returns>The service object to be referenced by the type cast</returns>
        object GetService(string key, out bool continueSearch);

        /// <summary>
        /// Loads a custom plugin into the running DFL environment which may then be used as an infrastructur service afterwards.
        /// </summary>
        /// <param name="plugInName">The name of the plugin</param>
        /// <param name="plugInLocation">The location of the plugin</param>
        /// <param name="plugInType">The type of the plugin</param>
        void LoadPlugIn(string plugInName, string plugInLocation, DflPlugInType plugInType);

        /// <summary>
        /// Verifies the security context of the loaded plugins
        /// </summary>
        /// <returns>True whenever the plugins are secured, otherwise an exception is thrown</returns>
        /// <exception cref="DmsException">Thrown when the security context is corrupted</exception>
        bool GuardSecurityPlugin();

        /// <summary>
        /// Verify the plug in to be of a particular file type
        /// </summary>
        /// <param name="plugInName">The name of the plugin</param>
        /// <param name="plugInLocation">The location of the plugin</param>
        void GuardComponentPlugIn(string plugInName, string plugInLocation);

        #endregion
    }
}
