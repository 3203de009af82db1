/*
 * Gives configuration-database access its trace codes: the program, configuration, log and data
 * paths, the installed check, and reading and writing user and machine settings. Each public field
 * is built once, when the type initializes, by Create. Create stamps the domain, the inherited
 * component, the shared layer and the ConfigDb module onto a number. The numbers run unbroken from
 * 1 to 14.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Mögliche Op-Codes für <see cref="SharedLayerComponent.Module.ConfigDb"/>
    /// </summary>
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public sealed class ConfigDbModule : SharedLayerComponent
    {
        // ReSharper disable once MemberHidesStaticFromOuterClass
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.ConfigDb;

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // As in the other shared-layer modules, the ConfigDb module value is the only part of
            // the tuple that keeps these codes apart from theirs.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Shared, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        /// <summary>
        /// The numbers must stay unique in this class, and a new operation would take 15.
        /// </summary>
        public static readonly OPCode GetComponentProgPath = Create(1, OPCodeTags.None);
        public static readonly OPCode GetComponentConfigPath = Create(2, OPCodeTags.None);
        public static readonly OPCode IsComponentInstalled = Create(3, OPCodeTags.None);
        public static readonly OPCode GetComponentSettingByStrategy = Create(4, OPCodeTags.None);
        public static readonly OPCode GetComponentUserSetting = Create(5, OPCodeTags.None);
        public static readonly OPCode GetComponentMachineSetting = Create(6, OPCodeTags.None);
        public static readonly OPCode GetComponentLogPath = Create(7, OPCodeTags.None);
        public static readonly OPCode GetComponentUserLogPath = Create(8, OPCodeTags.None);
        public static readonly OPCode GetComponentDataPath = Create(9, OPCodeTags.None);
        /// <summary>
        /// GetTorderelSystemPath is the only code in this list that is not tied to one component.
        /// </summary>
        public static readonly OPCode GetTorderelSystemPath = Create(10, OPCodeTags.None);
        public static readonly OPCode SetComponentUserSetting = Create(11, OPCodeTags.None);
        public static readonly OPCode GetComponentActiveDataPath = Create(12, OPCodeTags.None);
        /// <summary>
        /// Writes use their own numbers, 11 and 13, apart from the matching reads, so a trace can
        /// tell a read from a write.
        /// </summary>
        public static readonly OPCode SetSettingsValueForSettingsKey = Create(13, OPCodeTags.None);
        public static readonly OPCode GetConfigDbComponent = Create(14, OPCodeTags.None);

        #endregion
    }
}
