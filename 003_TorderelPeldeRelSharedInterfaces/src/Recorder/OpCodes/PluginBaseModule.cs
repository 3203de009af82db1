/*
 * Gives the plugin-base operations their trace codes: activation, deactivation, check-in and
 * whether the plugin is active in a context. Each field is built once, when the type initializes,
 * by Create. Create reuses the COMPONENT and Module values declared in SgeMetadataPluginComponent.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Op-Codes für SGE.Metadata.Plugin
    /// </summary>
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public sealed class PluginBaseModule : SgeMetadataPluginComponent
    {
        // ReSharper disable once MemberHidesStaticFromOuterClass
        private const SgeMetadataPluginComponent.Module MODULE = SgeMetadataPluginComponent.Module.PluginBase;

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Unlike the mask and session modules, this module passes Layer.System, and its
            // COMPONENT is the metadata-plugin value from the base class.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.System, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        public static readonly OPCode Activated = Create(1, OPCodeTags.None);
        public static readonly OPCode Deactivated = Create(2, OPCodeTags.None);
        public static readonly OPCode CheckIn = Create(3, OPCodeTags.None);
        public static readonly OPCode IsActiveInContext = Create(4, OPCodeTags.None);

        #endregion
    }
}
