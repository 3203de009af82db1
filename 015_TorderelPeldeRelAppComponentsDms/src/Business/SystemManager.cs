/*
 * Gives the diagnostics add-in its access to installed components. Every query looks up a
 * component by id through an IEnvironmentManager fetched once from the injected WorkItem, then
 * reads that component's paths, display name, install state or tracing detail info. The settings
 * object is deserialized from an XML file in one component's program folder on first access and
 * cached. Tracing reads fetch the whole "Tracing" dictionary and pick one key, falling back to a
 * default; writes send a one-entry dictionary to the same place. WorkItem must be injected before
 * any member that reaches the environment manager is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Interfaces;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business
{
	/// <summary>
	/// The system manager encapsulates all features to the underlying system.
	/// </summary>
	[Service(typeof(ISystemManager))]
	public class SystemManager : ISystemManager
	{
		#region Service References
        /// <summary>
        /// Cache for the environment manager service, filled by the EnvironmentManager getter on
        /// first use.
        /// </summary>
        private IEnvironmentManager _environmentManager;
		#endregion

        #region Dependency Injected Services
        /// <summary>
        /// Set by the framework's dependency injection; the EnvironmentManager getter dereferences
        /// it, so it must be set before that getter is used.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
        #endregion

        /// <summary>
        /// Null until the first read of Configuration; after a successful load it holds that object
        /// for the life of this instance.
        /// </summary>
        private ProDiagConfiguration _configuration;

		#region Services
        private IEnvironmentManager EnvironmentManager
        {
            get
            {
                // Looks the service up only once; if the lookup yields null, the field stays null
                // and the next access looks it up again.
                return _environmentManager ?? (_environmentManager = WorkItem.Services.Get<IEnvironmentManager>());
            }
        }
		#endregion

		#region Properties
        /// <summary>
        /// Returns the Configuration.
        /// </summary>
        public ProDiagConfiguration Configuration
        {
            get
            {
                // If ReadConfiguration throws, nothing is cached, so the next access retries the
                // file read.
                if (_configuration == null)
                {
                    _configuration = ReadConfiguration();
                }
                return _configuration;
            }
        }
		#endregion

		#region Public Methods

        /// <summary>
        /// Reads the configuration.
        /// </summary>
        /// <returns></returns>
        public ProDiagConfiguration ReadConfiguration()
        {
            // Each call rereads the file and returns a new object without touching the cached
            // _configuration. The settings file lives in the program folder of this component id.
            const string progId = "K0005198";

            const string configDiagFileName = "Torderel.PeldeRel.AppComponents.Diagostics.TorderelProDiag.PlugIn.Configuration.config";
            var configFileName = GetProgPath(progId) + "\\" + configDiagFileName;

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ProDiagConfiguration));
            ProDiagConfiguration configuration;
            // File.ReadAllText throws if the file is missing or unreadable, and the exception
            // propagates to the caller, including through Configuration.
            var xmlString = File.ReadAllText(configFileName, Encoding.UTF8);
            using (TextReader reader = new StringReader(xmlString))
            {
                configuration = serializer.Deserialize(reader) as ProDiagConfiguration;
            }

            return configuration;
        }

        public string GetProgPath(string componentId)
        {
            // No try block here, so any exception from the component lookup reaches the caller,
            // unlike GetLogPath and GetUserConfigPath.
            return EnvironmentManager.GetComponent(componentId).ProgPath;
        }

        public string GetLogPath(string componentId, ref bool logPathNotFound)
        {
            string logPath = string.Empty;

            try
            {
                logPath = EnvironmentManager.GetComponent(componentId).LogPath;
            }
            catch (Exception)
            {
                // The flag is only ever set to true, never reset, so callers must pass it in as
                // false; on failure the result is an empty string.
                logPathNotFound = true;
            }

            return logPath;
        }

        public string GetUserConfigPath(string componentId)
        {
            string userConfigPath = string.Empty;

            try
            {
                // Failures are swallowed without any signal, so an empty result can mean either a
                // failed lookup or an empty path.
                userConfigPath = EnvironmentManager.GetComponent(componentId).ConfigPathCurrentUser;
            }
            catch (Exception)
            {
            }

            return userConfigPath;
        }

        public bool IsInstalled(string componentId)
        {
            return EnvironmentManager.GetComponent(componentId).IsSuccessfullyInstalled();
        }

        public string GetDisplayName(string componentId)
        {
            return EnvironmentManager.GetComponent(componentId).Name;
        }

        public bool ReadTracingEnabledFlag(string componentId)
        {
            bool enabled = false;
            var detailInfo = ReadTracingDetailInfo(componentId);

            if (detailInfo.ContainsKey("Enabled"))
            {
                // Convert.ToBoolean accepts "True"/"False" in any case and throws FormatException
                // on other text; a missing key leaves the result false.
                enabled = Convert.ToBoolean(detailInfo["Enabled"]);
            }

            return enabled;
        }

        public bool ReadFirstChanceExpTracingEnabledFlag(string componentId)
        {
            bool enabled = false;

            var detailInfo = ReadTracingDetailInfo(componentId);
            if (detailInfo.ContainsKey("ExceptionTrace"))
            {
                // Parsed the same way as the Enabled flag; an absent "ExceptionTrace" key means
                // false.
                enabled = Convert.ToBoolean(detailInfo["ExceptionTrace"]);
            }

            return enabled;
        }

        public string ReadTracingLevel(string componentId)
        {
            // "None" is returned when no Level key exists; a stored value is returned as is,
            // without validation.
            var level = "None";

            var detailInfo = ReadTracingDetailInfo(componentId);
            if (detailInfo.ContainsKey("Level"))
            {
                level = detailInfo["Level"];
            }

            return level;
        }

        public void WriteTracingEnabledProperty(string componentId, bool enabled)
        {
            var detailInfo = new Dictionary<string, string>();
            // bool.ToString yields "True" or "False", which the read methods turn back into the
            // same value with Convert.ToBoolean.
            detailInfo.Add("Enabled", enabled.ToString());
            WriteTracingProperty(componentId, detailInfo);
        }

        public void WriteFirstChanceExpTracingEnabledFlagProperty(string componentId, bool enabled)
        {
            var detailInfo = new Dictionary<string, string>();
            detailInfo.Add("ExceptionTrace", enabled.ToString());
            WriteTracingProperty(componentId, detailInfo);
        }

        public void WriteTracingLevelProperty(string componentId, string level)
        {
            var detailInfo = new Dictionary<string, string>();
            // The level string is written exactly as given; ReadTracingLevel later returns it
            // unchanged.
            detailInfo.Add("Level", level);
            WriteTracingProperty(componentId, detailInfo);
        }
        #endregion

        #region Private Methods
        private Dictionary<string, string> ReadTracingDetailInfo(string componentId)
        {
            // Reads and writes both address the "Tracing" entry of the Registry section in the
            // environment XML, so the key names "Enabled", "Level" and "ExceptionTrace" must match
            // on both sides.
            return EnvironmentManager.GetComponent(componentId).GetDetailInfo(DetailInfoLocation.EnvironmentXml, DetailInfoSection.Registry, "Tracing");
        }

        private void WriteTracingProperty(string componentId, Dictionary<string, string> detailInfo)
        {
            EnvironmentManager.GetComponent(componentId).SetDetailInfo(DetailInfoLocation.EnvironmentXml, DetailInfoSection.Registry, "Tracing", detailInfo);
        }
        #endregion
    }
}
