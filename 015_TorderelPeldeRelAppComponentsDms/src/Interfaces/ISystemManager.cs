/*
 * Contract for the service that looks up components by id and reads or writes their tracing
 * settings; SystemManager implements it and registers under this type, so consumers request
 * ISystemManager and never the class itself.
 */
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Interfaces
{
    /// <summary>
    /// The ISystemManager interface service offers functionality which queries the system using the TORDEREL Framework provided Interfaces and extensions.
    /// </summary>
    public interface ISystemManager
    {
        /// <summary>
        /// Returns the Configuration.
        /// </summary>
        ProDiagConfiguration Configuration { get; }

        /// <summary>
        /// In SystemManager this and the other lookups without a flag or default pass exceptions
        /// from the component lookup up to the caller.
        /// </summary>
        string GetProgPath(string componentId);

        /// <summary>
        /// Gets the log path of the component with the given id. 
        /// </summary>
        /// <param name="componentId">Container id of the component.</param>
        /// <param name="logPathNotFound">Indicates if the log path was not found.</param>
        /// <returns>Log Path</returns>
        string GetLogPath(string componentId, ref bool logPathNotFound);

        /// <summary>
        /// The implementation returns an empty string when the lookup fails.
        /// </summary>
        string GetUserConfigPath(string componentId);

        bool IsInstalled(string componentId);

        string GetDisplayName(string componentId);


        /// <summary>
        /// The three Read methods return false, false and "None" when the matching key is absent.
        /// </summary>
        bool ReadTracingEnabledFlag(string componentId);

        bool ReadFirstChanceExpTracingEnabledFlag(string componentId);

        string ReadTracingLevel(string componentId);

        /// <summary>
        /// Each Write method stores a single key of the component's tracing settings.
        /// </summary>
        void WriteTracingEnabledProperty(string componentId, bool enabled);

        void WriteTracingLevelProperty(string componentId, string level);

        void WriteFirstChanceExpTracingEnabledFlagProperty(string componentId, bool enabled);

    }
}
