/*
 * Reads component folders, installation state and settings from the configuration store through
 * TORDEREL ConfigDB, and writes user settings back to it. Every public method follows one pattern:
 * check the arguments, open a DmsRecorder performance scope, create a fresh ConfigDBApplication,
 * and do the work inside the callback passed to Run. The callback writes its result into a
 * captured local, which the method reads after Run returns. Failures are recorded; exceptions
 * classed as system exceptions are rethrown unchanged, and all others are wrapped in
 * DmsInfrastructureException. Setting reads go through GetSettingsValueFromSettingsKey and the
 * lazily resolved type converter, and writes go through SetSettingsValueForSettingsKey inside a
 * store transaction. The cached converter is the only state shared between calls.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using Torderel.ConfigDB;
    using Recorder;
    using Recorder.Implementation;
    using OpCodes = Recorder.OpCodes;

    /// <summary>
    /// provider for config-DB (TORDERELConfig.dll)
    /// </summary>
    public static class DmsConfigDb
    {
        /// <summary>
        /// Version used by the overloads that take no version parameter. Because it is non-empty,
        /// those overloads always look the component up with GetComponent(id, "1.0") and never with
        /// the version-less GetComponent.
        /// </summary>
        private const string DefaultVersionNumber = "1.0";
        /// <summary>
        /// Category that GuardDataCategory substitutes when GetComponentActiveDataPath receives a
        /// null or empty data category.
        /// </summary>
        private const string DefaultDataCategory = "Data";
        /// <summary>
        /// Converter resolved once through the TypeConverter property. It stays null until the
        /// first setting is read and is then reused by every later conversion.
        /// </summary>
        private static IDmsTypeConverter _typeConverter;

        #region AppName related methods

        /// <summary>
        /// determines the prog-path value for the given software-component
        /// </summary>
        /// <returns>prog-path for the component</returns>
        public static string GetComponentProgPath(string componentId)
        {
            // Stays null until the callback assigns it. Every failure path throws, so a normal
            // return carries whatever value ProgPathLocal held.
            string progPath = null;

            // An empty id is rejected with ArgumentNullException as well as a null one, before any
            // trace scope or store session is opened.
            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "NO componentId given!");
            }

            // The scope is disposed by using even when an exception leaves the block, but
            // SetScopeReturnValue below is reached only on success.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentProgPath, componentId))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            // A new ConfigDBApplication is created for each call, so no store
                            // session is kept between calls. Here the component is looked up
                            // without a version.
                            IConfigComponent ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);

                            // A component that is missing and one that is present but not
                            // available are handled alike: both are reported as "NO component".
                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                // When ProgPathExists reports false, the call fails instead of
                                // returning ProgPathLocal.
                                if (ennComponentEntity.ProgPathExists())
                                {
                                    progPath = ennComponentEntity.ProgPathLocal;
                                }
                                else
                                {
                                    string message = string.Format(CultureInfo.CurrentCulture, "prog-path for component {0} does NOT exist!", componentId);

                                    // The specific message is recorded here, before the exception
                                    // leaves the callback, so the trace names the component and
                                    // the reason.
                                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentProgPath, message);

                                    throw new DmsInfrastructureException(message);
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentProgPath, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                }
                catch (Exception ex)
                {
                    // If Run passes callback exceptions on, the DmsInfrastructureException thrown
                    // inside the callback also arrives here. It is then recorded a second time
                    // and, unless it is classed as a system exception, wrapped again with
                    // "GetComponentProgPath" as the outer message.
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentProgPath, ex);

                    // Exceptions that DmsExceptionHelper classes as system exceptions are rethrown
                    // with their original stack. Everything else is wrapped, so callers see a
                    // single infrastructure exception type.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetComponentProgPath", ex);
                }

                // Reached only when Run returned normally, so the trace shows the path that is
                // actually returned.
                scope.SetScopeReturnValue(progPath);
            }

            return progPath;
        }

        /// <summary>
        /// Returns the current user's configuration folder for the component, read from
        /// ConfigPathCurrentUser. It fails in the same cases as GetComponentConfigPath: a missing
        /// or unavailable component, or a config path that does not exist.
        /// </summary>
        public static string GetComponentUserConfigPath(string componentId)
        {
            string configPath = null;

            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "NO componentId given!");
            }

            // This method shares the GetComponentConfigPath trace code with the machine-wide
            // variant; the extra "USER" argument is what tells the two apart in the trace.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentConfigPath, "{0} | {1}", componentId, "USER"))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            IConfigComponent ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);

                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                if (ennComponentEntity.ConfigPathExists())
                                {
                                    // The existence check is the same as in the machine-wide
                                    // variant, but the per-user value is returned.
                                    configPath = ennComponentEntity.ConfigPathCurrentUser;
                                }
                                else
                                {
                                    string message = string.Format(CultureInfo.CurrentCulture, "config-path for component {0} does NOT exist!", componentId);

                                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentConfigPath, message);

                                    throw new DmsInfrastructureException(message);
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentConfigPath, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentConfigPath, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    // The wrapper message names this method, which distinguishes it from
                    // GetComponentConfigPath even though both use the same trace code.
                    throw new DmsInfrastructureException("GetComponentUserConfigPath", ex);
                }

                scope.SetScopeReturnValue(configPath);
            }

            return configPath;
        }

        /// <summary>
        /// Returns the component's local configuration folder from ConfigPathLocal. It applies the
        /// same checks as GetComponentUserConfigPath, which returns the current user's folder
        /// instead.
        /// </summary>
        public static string GetComponentConfigPath(string componentId)
        {
            string configPath = null;

            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "NO componentId given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentConfigPath, componentId))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            IConfigComponent ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);

                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                if (ennComponentEntity.ConfigPathExists())
                                {
                                    // Reading ConfigPathLocal rather than ConfigPathCurrentUser is
                                    // the only difference from GetComponentUserConfigPath.
                                    configPath = ennComponentEntity.ConfigPathLocal;
                                }
                                else
                                {
                                    string message = string.Format(CultureInfo.CurrentCulture, "config-path for component {0} does NOT exist!", componentId);

                                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentConfigPath, message);

                                    throw new DmsInfrastructureException(message);
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentConfigPath, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentConfigPath, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetComponentConfigPath", ex);
                }

                scope.SetScopeReturnValue(configPath);
            }

            return configPath;
        }

        /// <summary>
        /// determines the data-path value for the given software-component
        /// activates the install-dir, when no active path is available
        /// </summary>
        /// <returns>data-path for the component</returns>
        public static string GetComponentDataPath(string componentId, string componentVersion, string dataCategory)
        {
            // Left unassigned here because the try block assigns it from the active lookup before
            // anything else, and every catch path throws.
            string dataPath;

            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "NO componentId given!");
            }

            // GetComponentActiveDataPath substitutes "Data" for an empty category, but this method
            // rejects one before anything is traced.
            if (string.IsNullOrEmpty(dataCategory))
            {
                throw new ArgumentNullException("dataCategory", "NO data-category given!");
            }

            // The version may be null or empty; it is traced as given and only controls which
            // GetComponent overload is used.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentDataPath, "{0} | {1} | {2}", componentId, componentVersion, dataCategory))
            {
                try
                {
                    // First asks for the directory that is already active. That call runs its own
                    // store session and trace scope, and its failures for a missing component or
                    // category propagate from here before any fallback.
                    dataPath = GetComponentActiveDataPath(componentId, componentVersion, dataCategory);

                    // The install directory is looked up only when no active directory path exists
                    // (null or empty). For example, for category "Data" with no active directory,
                    // the method returns the install directory's path and calls Activate on it.
                    if (string.IsNullOrEmpty(dataPath))
                    {
                        (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            IConfigComponent ennComponentEntity;

                            // An empty version selects the version-less lookup; a given version
                            // looks up that exact version.
                            if (string.IsNullOrEmpty(componentVersion))
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);
                            }
                            else
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId, componentVersion);
                            }
                            
                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                // The category was already checked for emptiness above, so it is
                                // passed on unchanged.
                                IConfigDataCategory ennConfigDataCategory = ennComponentEntity.GetDataCategory(dataCategory);

                                if (ennConfigDataCategory != null && ennConfigDataCategory.IsAvailable())
                                {
                                    IConfigAvailableDirectory ennInstallDir = ennConfigDataCategory.GetInstallDirectory();

                                    // If the install directory is missing or unavailable, dataPath
                                    // keeps the null or empty value from the active lookup and no
                                    // error is raised, so callers can receive null.
                                    if (ennInstallDir != null && ennInstallDir.IsAvailable())
                                    {
                                        dataPath = ennInstallDir.Path;

                                        // Activate is called only for a non-empty path, so an
                                        // empty install path is never activated.
                                        if (!string.IsNullOrEmpty(dataPath))
                                        {
                                            // Activate is called on the store's directory object,
                                            // so this getter does not only read from the store.
                                            ennInstallDir.Activate();

                                            DmsRecorder.RecordInformation(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentDataPath, "install-path set to active!");
                                        }
                                    }
                                }
                                else
                                {
                                    // This failure can only be reached if the active lookup above
                                    // did not already throw for the same missing category.
                                    string message = string.Format(CultureInfo.CurrentCulture, "data-category {0} NOT present!", dataCategory);

                                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentDataPath, message);

                                    throw new DmsInfrastructureException(message);
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentDataPath, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentDataPath, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetComponentDataPath", ex);
                }

                scope.SetScopeReturnValue(dataPath);
            }

            return dataPath;
        }

        /// <summary>
        /// determines the active data-path value for the given software-component
        /// gives back, eventually, <null>
        /// </summary>
        /// <returns>active data-path for the component or <null></returns>
        public static string GetComponentActiveDataPath(string componentId, string componentVersion, string dataCategory)
        {
            // Null is returned when the component and category exist but have no available active
            // directory. A missing component or category throws instead.
            string activeDataPath = null;

            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "NO componentId given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentActiveDataPath, "{0} | {1} | {2}", componentId, componentVersion, dataCategory))
            {
                try
                {
                    // A null or empty category becomes DefaultDataCategory. For example,
                    // GetComponentActiveDataPath("X", null, "") reads category "Data".
                    dataCategory = GuardDataCategory(dataCategory);

                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            IConfigComponent ennComponentEntity;

                            if (string.IsNullOrEmpty(componentVersion))
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);
                            }
                            else
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId, componentVersion);
                            }

                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                IConfigDataCategory ennConfigDataCategory = ennComponentEntity.GetDataCategory(dataCategory);

                                if (ennConfigDataCategory != null && ennConfigDataCategory.IsAvailable())
                                {
                                    // Despite its name, ennInstallDir holds the active directory
                                    // here, not the install directory.
                                    IConfigAvailableDirectory ennInstallDir = ennConfigDataCategory.GetActiveDirectory();

                                    // An active directory that is missing or unavailable is not an
                                    // error; activeDataPath simply stays null.
                                    if (ennInstallDir != null && ennInstallDir.IsAvailable())
                                    {
                                        activeDataPath = ennInstallDir.Path;
                                    }
                                }
                                else
                                {
                                    string message = string.Format(CultureInfo.CurrentCulture, "data-category {0} NOT present!", dataCategory);

                                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentActiveDataPath, message);

                                    // The message shows the category after GuardDataCategory, so
                                    // an empty argument appears as "Data".
                                    throw new DmsInfrastructureException(message);
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentActiveDataPath, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentActiveDataPath, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetComponentActiveDataPath", ex);
                }

                scope.SetScopeReturnValue(activeDataPath);
            }

            return activeDataPath;
        }

        /// <summary>
        /// Returns the component's log folder from the store, or a per-user folder under local
        /// application data when the store gives none.
        /// </summary>
        public static string GetComponentUserLogPath(string componentId)
        {
            string userLogPath = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentUserLogPath, componentId))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            // A component that is missing, unavailable or has no log path is not
                            // an error here; each of these cases leads to the fallback below.
                            IConfigComponent ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);

                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable() && ennComponentEntity.LogPathExists())
                            {
                                userLogPath = ennComponentEntity.LogPathLocal;
                            }
                        });

                    // The fallback also applies when the store reports a log path but LogPathLocal
                    // itself is empty.
                    if (string.IsNullOrEmpty(userLogPath))
                    {
                        // GetFolderPath returns an empty string when the folder is not available.
                        // In that case userLogPath stays null and null is returned.
                        string myLocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                        if (!string.IsNullOrEmpty(myLocalAppData))
                        {
                            // For componentId "Viewer" this gives
                            // <LocalAppData>\TORDEREL\LOG\Viewer. Path.Combine throws
                            // ArgumentNullException for a null componentId, and the catch below
                            // handles it.
                            myLocalAppData = Path.Combine(myLocalAppData, @"TORDEREL\LOG", componentId);

                            // CreateDirectory also creates missing parent folders such as
                            // TORDEREL\LOG, so the folder exists when it is returned. Access
                            // failures surface through the catch below.
                            if (!Directory.Exists(myLocalAppData))
                            {
                                Directory.CreateDirectory(myLocalAppData);
                            }
                            userLogPath = myLocalAppData;
                        }
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentUserLogPath, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetComponentUserLogPath", ex);
                }

                scope.SetScopeReturnValue(userLogPath);
            }

            return userLogPath;
        }

        /// <summary>
        /// Same as the four-argument overload, called with version DefaultVersionNumber.
        /// </summary>
        public static TResult GetComponentSettingByStrategy<TResult>(string componentId, string settingsKey, string valueName)
        {
            return GetComponentSettingByStrategy<TResult>(componentId, DefaultVersionNumber, settingsKey, valueName);
        }

        /// <summary>
        /// Reads the current user's value and falls back to the machine-wide value when the user
        /// value equals default(TResult).
        /// </summary>
        public static TResult GetComponentSettingByStrategy<TResult>(string componentId, string version, string settingsKey, string valueName)
        {
            TResult settingValue;

            // No try/catch here: exceptions that the two called methods have already recorded and
            // wrapped propagate unchanged.
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentSettingByStrategy, "{0} | {1} | {2} | {3}", componentId, version, settingsKey, valueName))
            {
                // Both lookups use the given version.
                settingValue = GetComponentUserSetting<TResult>(componentId, version, settingsKey, valueName);

                // A user value equal to the type's default counts as absent. For TResult int, a
                // stored user value of 0 returns the machine value; for bool, false does. For
                // string, an empty entry also ends up null in GetSettingsValueFromSettingsKey and
                // falls back.
                if (Equals(settingValue, default(TResult)))
                {
                    // kein User-Setting vorhanden, also Maschinen-Setting holen ...
                    settingValue = GetComponentMachineSetting<TResult>(componentId, version, settingsKey, valueName);
                }
            }

            return settingValue;
        }

        /// <summary>
        /// Current-user lookup with version DefaultVersionNumber.
        /// </summary>
        public static TResult GetComponentUserSetting<TResult>(string componentId, string settingsKey, string valueName)
        {
            return GetComponentUserSetting<TResult>(componentId, DefaultVersionNumber, settingsKey, valueName);
        }

        /// <summary>
        /// Returns default(TResult) when the settings section, subkey or entry is absent. Only a
        /// missing or unavailable component, or a failing store call, throws.
        /// </summary>
        public static TResult GetComponentUserSetting<TResult>(string componentId, string version, string settingsKey, string valueName)
        {
            TResult resultValue = default(TResult);

            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "componentId is <null> or empty!");
            }

            if (string.IsNullOrEmpty(valueName))
            {
                throw new ArgumentNullException("valueName", "valueName is <null> or empty!");
            }

            // settingsKey is not checked: null or empty means the value name is read straight from
            // the settings section.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentUserSetting, "{0} | {1} | {2} | {3}", componentId, version, settingsKey, valueName))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            IConfigComponent ennComponentEntity;

                            // Only reached through callers that pass an explicit version; the
                            // three-argument overload always supplies "1.0".
                            if (string.IsNullOrEmpty(version))
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);
                            }
                            else
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId, version);
                            }

                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                // Selects the user-scoped Settings section. A null section is not
                                // an error and leaves resultValue at default.
                                IConfigKey userSettingsKey = ennComponentEntity.GetAppSectionCurrentUser(ConfigKeySection.Settings);

                                if (userSettingsKey != null)
                                {
                                    // The value is converted inside the callback, so the type
                                    // converter is resolved while the store session is open.
                                    resultValue = GetSettingsValueFromSettingsKey<TResult>(userSettingsKey, settingsKey, valueName);
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentUserSetting, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentUserSetting, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetComponentUserSetting", ex);
                }

                // The traced value is default(TResult), such as 0 or null, when nothing was found.
                scope.SetScopeReturnValue(resultValue);
            }

            return resultValue;
        }

        /// <summary>
        /// Machine-wide lookup with version DefaultVersionNumber.
        /// </summary>
        public static TResult GetComponentMachineSetting<TResult>(string componentId, string settingsKey, string valueName)
        {
            return GetComponentMachineSetting<TResult>(componentId, DefaultVersionNumber, settingsKey, valueName);
        }

        /// <summary>
        /// Same rules as the user variant, but it reads the machine Settings section.
        /// GetComponentSettingByStrategy calls it when the user value is default.
        /// </summary>
        public static TResult GetComponentMachineSetting<TResult>(string componentId, string version, string settingsKey, string valueName)
        {
            TResult resultValue = default(TResult);

            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "NO componentId given!");
            }

            if (string.IsNullOrEmpty(valueName))
            {
                throw new ArgumentNullException("valueName", "valueName is <null> or empty!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetComponentMachineSetting, "{0} | {1} | {2} | {3}", componentId, version, settingsKey, valueName))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            IConfigComponent ennComponentEntity;

                            if (string.IsNullOrEmpty(version))
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);
                            }
                            else
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId, version);
                            }
                            
                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                // Reading GetAppSectionMachine is the only difference from
                                // GetComponentUserSetting.
                                IConfigKey machineSettingsKey = ennComponentEntity.GetAppSectionMachine(ConfigKeySection.Settings);

                                if (machineSettingsKey != null)
                                {
                                    resultValue = GetSettingsValueFromSettingsKey<TResult>(machineSettingsKey, settingsKey, valueName);
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentMachineSetting, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetComponentMachineSetting, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetComponentMachineSetting", ex);
                }

                scope.SetScopeReturnValue(resultValue);
            }

            return resultValue;
        }

        /// <summary>
        /// Writes a string into an existing entry of the current user's Settings section; the
        /// argument checks match the user getter.
        /// </summary>
        public static void SetComponentUserSetting(string componentId, string version, string settingsKey, string valueName, string entryValue)
        {
            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "componentId is <null> or empty!");
            }

            if (string.IsNullOrEmpty(valueName))
            {
                throw new ArgumentNullException("valueName", "valueName is <null> or empty!");
            }

            // The new value also goes into the trace scope's arguments.
            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.SetComponentUserSetting, "{0} | {1} | {2} | {3} | {4} <string>", componentId, version, settingsKey, valueName, entryValue))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            IConfigComponent ennComponentEntity;

                            // An empty version selects the version-less lookup, as in the getters.
                            if (string.IsNullOrEmpty(version))
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);
                            }
                            else
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId, version);
                            }
                            
                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                // A null user settings section ends the call without writing
                                // anything and without raising an error.
                                IConfigKey userSettings = ennComponentEntity.GetAppSectionCurrentUser(ConfigKeySection.Settings);

                                if (userSettings != null)
                                {
                                    // SetSettingsValueForSettingsKey opens its own transaction on
                                    // this configManager, so the write is committed or aborted
                                    // before this callback returns.
                                    SetSettingsValueForSettingsKey(configManager, userSettings, settingsKey, valueName, entryValue);
                                    DmsRecorder.RecordInformation(Reasons.LiveRecording, OpCodes.ConfigDbModule.SetComponentUserSetting, "setting successfully written!");
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.SetComponentUserSetting, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.SetComponentUserSetting, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("SetComponentUserSetting", ex);
                }
            }
        }

        /// <summary>
        /// Integer overload: the value is stored as uint, which is the type
        /// GetSettingsValueFromSettingsKey tries first when reading.
        /// </summary>
        public static void SetComponentUserSetting(string componentId, string version, string settingsKey, string valueName, int entryValue)
        {
            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "componentId is <null> or empty!");
            }

            if (string.IsNullOrEmpty(valueName))
            {
                throw new ArgumentNullException("valueName", "valueName is <null> or empty!");
            }

            using (DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.SetComponentUserSetting, "{0} | {1} | {2} | {3} | {4} <string>", componentId, version, settingsKey, valueName, entryValue))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            IConfigComponent ennComponentEntity;

                            if (string.IsNullOrEmpty(version))
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);
                            }
                            else
                            {
                                ennComponentEntity = configManager.ConfigDB.GetComponent(componentId, version);
                            }
                          
                            if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                            {
                                IConfigKey userSettings = ennComponentEntity.GetAppSectionCurrentUser(ConfigKeySection.Settings);

                                if (userSettings != null)
                                {
                                    // In the default unchecked context, the cast keeps the bit
                                    // pattern: 5 is stored as 5u and -1 as 4294967295u. Reading it
                                    // back as int depends on how the type converter maps that
                                    // uint.
                                    SetSettingsValueForSettingsKey(configManager, userSettings, settingsKey, valueName, (uint)entryValue);
                                    DmsRecorder.RecordInformation(Reasons.LiveRecording, OpCodes.ConfigDbModule.SetComponentUserSetting, "setting successfully written!");
                                }
                            }
                            else
                            {
                                string message = string.Format(CultureInfo.CurrentCulture, "NO component {0}", componentId);

                                DmsRecorder.RecordError(OpCodes.ConfigDbModule.SetComponentUserSetting, message);

                                throw new DmsInfrastructureException(message);
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.SetComponentUserSetting, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("SetComponentUserSetting", ex);
                }
            }
        }
        #endregion

        #region Component related methods

        /// <summary>
        /// Checks installation by the string form of the DmsComponentId; any failure while looking
        /// the component up counts as not installed.
        /// </summary>
        public static bool IsComponentInstalled(DmsComponentId componentId)
        {
            bool componentInstalled = false;

            // componentId.ToString() serves both as the trace argument and as the lookup id.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.IsComponentInstalled, componentId.ToString()))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            // This inner catch swallows every failure of the lookup itself, so the
                            // outer catch sees only failures raised by ConfigDBApplication or Run
                            // around the callback.
                            try
                            {
                                var ennComponentEntity = configManager.ConfigDB.GetComponent(componentId.ToString());

                                if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                                {
                                    // A component that exists and is available can still be
                                    // reported false when IsSuccessfullyInstalled says so.
                                    componentInstalled = ennComponentEntity.IsSuccessfullyInstalled();
                                }
                            }
                            catch
                            {
                                // The value is reset to false explicitly, so a failure after a
                                // partial assignment still yields false.
                                componentInstalled = false;
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.IsComponentInstalled, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("IsComponentInstalled", ex);
                }

                scope.SetScopeReturnValue(componentInstalled);
            }

            return componentInstalled;
        }

        /// <summary>
        /// String overload with the same rules; an empty id is rejected before anything is traced.
        /// </summary>
        public static bool IsComponentInstalled(string componentId)
        {
            bool componentInstalled = false;

            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "NO componentId given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.IsComponentInstalled, componentId))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            try
                            {
                                var ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);

                                if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                                {
                                    componentInstalled = ennComponentEntity.IsSuccessfullyInstalled();
                                }
                            }
                            catch
                            {
                                componentInstalled = false;
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.IsComponentInstalled, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("IsComponentInstalled", ex);
                }

                scope.SetScopeReturnValue(componentInstalled);
            }

            return componentInstalled;
        }

        /// <summary>
        /// Returns the id, version and install date of an available component. It returns null when
        /// the component is missing or unavailable, or when the lookup fails.
        /// </summary>
        public static DmsConfigComponent GetConfigDbComponent(string componentId)
        {
            DmsConfigComponent dmsConfigComponent = null;
            if (string.IsNullOrEmpty(componentId))
            {
                throw new ArgumentNullException("componentId", "NO componentId given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetConfigDbComponent, componentId))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            try
                            {
                                var ennComponentEntity = configManager.ConfigDB.GetComponent(componentId);

                                if (ennComponentEntity != null && ennComponentEntity.IsAvailable())
                                {
                                    // ComponentId is copied from the argument, not read back from
                                    // the store.
                                    dmsConfigComponent = new DmsConfigComponent()
                                                             {
                                                                 ComponentId = componentId,
                                                                 ComponentVersion = ennComponentEntity.CompVersion,
                                                                 InstallTime = ennComponentEntity.InstallDate
                                                             };
                                }
                            }
                            catch
                            {
                                // Lookup failures become a warning and the method returns null
                                // instead of throwing. The caught exception itself is not passed
                                // to the recorder.
                                DmsRecorder.RecordWarning(Reasons.Performance, OpCodes.ConfigDbModule.GetConfigDbComponent, null, string.Format("component {0} NOT installed", componentId));
                            }
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetConfigDbComponent, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetConfigDbComponent", ex);
                }

                // Only "OK" or "<null>" is traced, not the component data.
                scope.SetScopeReturnValue(dmsConfigComponent != null ? "OK" : "<null>");
            }

            return dmsConfigComponent;
        }

        #endregion

        /// <summary>
        /// Reads the store's SystemPath without looking up any component; the trace scope receives
        /// an empty argument string.
        /// </summary>
        public static string GetTorderelSystemPath()
        {
            string systemPath = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbModule.GetTorderelSystemPath, ""))
            {
                try
                {
                    (new ConfigDBApplication()).Run(
                        configManager =>
                        {
                            // Whatever SystemPath holds, including null, is returned as is.
                            systemPath = configManager.ConfigDB.SystemPath;
                        });
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.ConfigDbModule.GetTorderelSystemPath, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsInfrastructureException("GetTorderelSystemPath", ex);
                }

                scope.SetScopeReturnValue(systemPath);
            }

            return systemPath;
        }

        #region Helper methods
        /// <summary>
        /// Resolves IDmsTypeConverter from DmsServiceProvider on first use. The null check skips
        /// the LazyInitializer call once the field is set. EnsureInitialized publishes only one
        /// instance even when threads race, although the factory may run more than once.
        /// </summary>
        private static IDmsTypeConverter TypeConverter
        {
            get
            {
                if (_typeConverter == null)
                {
                    LazyInitializer.EnsureInitialized(ref _typeConverter, () => DmsServiceProvider.GetService<IDmsTypeConverter>());
                }

                return _typeConverter;
            }
        }

        /// <summary>
        /// Every conversion in GetSettingsValueFromSettingsKey goes through this one cached
        /// converter, so conversion exceptions come from the converter and are caught by that
        /// method's catch blocks.
        /// </summary>
        private static TResult ConvertToType<TSource, TResult>(TSource entryValue)
        {
            TResult valueConverted = TypeConverter.ConvertTo<TSource, TResult>(entryValue);

            return valueConverted;
        }

        /// <summary>
        /// For example, null and "" both become "Data", and "Images" stays "Images".
        /// </summary>
        private static string GuardDataCategory(string dataCategory)
        {
            return string.IsNullOrEmpty(dataCategory) ? DefaultDataCategory : dataCategory;
        }

        /// <summary>
        /// Reads one entry below a settings section and converts it to TResult. It returns
        /// default(TResult) when the subkey or entry is missing, or when the value fits neither the
        /// string branch nor the numeric branch.
        /// </summary>
        private static TResult GetSettingsValueFromSettingsKey<TResult>(IConfigKey configSettingsKey, string settingsKey, string valueName)
        {
            TResult settingsValue = default(TResult);

            if (configSettingsKey == null)
            {
                throw new ArgumentNullException("configSettingsKey", "NO config-settings-Key");
            }

            if (string.IsNullOrEmpty(valueName))
            {
                throw new ArgumentNullException("valueName", "NO valueName");
            }

            IConfigKey configKeySetting = null;

            // A non-empty settingsKey selects a subkey of the section; a subkey that does not
            // exist yields default rather than an error.
            if (!string.IsNullOrEmpty(settingsKey))
            {
                if (configSettingsKey.ExistsKey(settingsKey))
                {
                    configKeySetting = configSettingsKey.GetKey(settingsKey);
                }
            }
            else
            {
                // An empty settingsKey reads the entry directly from the section.
                configKeySetting = configSettingsKey;
            }

            if (configKeySetting != null && configKeySetting.ExistsEntry(valueName))
            {
                IConfigEntry configEntrySetting = configKeySetting.GetEntry(valueName);

                if (configEntrySetting != null)
                {
                    // The as cast yields null for values stored as numbers, so those take the
                    // numeric branch below. An empty string takes that branch too.
                    string entryValue = configEntrySetting.Value as string;

                    if (string.IsNullOrEmpty(entryValue))
                    {
                        // try UINTEGER as data-type
                        try
                        {
                            // Unboxing requires the exact boxed type. A boxed uint passes; a boxed
                            // int throws InvalidCastException and moves on to the int attempt. A
                            // converter failure on this path lands in the same catch.
                            settingsValue = ConvertToType<uint, TResult>((uint)configEntrySetting.Value);
                        }
                        catch
                        {
                            // eventually value type is INTEGER
                            try
                            {
                                // If the value is neither a boxed uint nor a boxed int (an empty
                                // string, for example), or the converter fails again, the failure
                                // is swallowed and default(TResult) is returned.
                                settingsValue = ConvertToType<int, TResult>((int)configEntrySetting.Value);
                            }
                            catch 
                            {
                            }
                        }
                    }
                    else
                    {
                        // Non-empty strings go to the converter. For example, "42" read as int
                        // becomes whatever the converter yields for it.
                        settingsValue = ConvertToType<string, TResult>(entryValue);
                    }
                }
            }

            return settingsValue;
        }

        /// <summary>
        /// Writes entryValue into an existing entry inside a store transaction. The value keeps its
        /// static type: strings stay strings, and ints arrive here already cast to uint.
        /// </summary>
        private static void SetSettingsValueForSettingsKey<TValueType>(IConfigDBManager configManager, IConfigKey sectionSettings, string settingsKey, string valueName, TValueType entryValue)
        {
            if (sectionSettings == null)
            {
                throw new ArgumentNullException("sectionSettings", "NO settings-section-key!");
            }

            if (string.IsNullOrEmpty(valueName))
            {
                throw new ArgumentNullException("valueName", "NO value-name given!");
            }

            using (var newScope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.ConfigDbModule.SetSettingsValueForSettingsKey, "{0} | {1} | {2}", settingsKey, valueName, entryValue))
            {
                // The transaction is disposed by using whether it was committed, aborted or left
                // by an exception.
                using (IConfigTransaction transactionToUse = configManager.ConfigDB.BeginTransaction())
                {
                    IConfigKey configKeySetting;

                    // Same rule as when reading: an empty settingsKey writes into the section
                    // itself.
                    if (string.IsNullOrEmpty(settingsKey))
                    {
                        configKeySetting = sectionSettings;
                    }
                    else
                    {
                        configKeySetting = sectionSettings.GetKey(settingsKey);
                    }

                    // The key path is traced before the entry lookup, so the trace shows which key
                    // was targeted even when no entry is found.
                    newScope.RecordInformation(configKeySetting.KeyPath);
           
                    IConfigEntry configEntrySetting = configKeySetting.GetEntry(valueName);

                    // Only an entry that GetEntry returns is updated; this helper never adds an
                    // entry itself.
                    if (configEntrySetting != null)
                    {
                        configEntrySetting.Value = entryValue;

                        newScope.RecordInformation("value successfully set!");

                        // The commit is reached only after the value has been assigned, so a
                        // failed assignment leaves the transaction uncommitted when it is
                        // disposed.
                        transactionToUse.Commit();
                    }
                    else
                    {
                        newScope.RecordInformation("NO entry for {0}!", valueName);

                        // A missing entry aborts the transaction, so nothing is written and no
                        // exception reaches the caller.
                        transactionToUse.Abort();
                    }
                }
            }
        }

        #endregion Helper methods
    }
}
