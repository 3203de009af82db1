/*
 * Gives the mask-serialization operations their trace codes. The private Create helper builds each
 * field once, when the type initializes, from the domain, layer, inherited component and
 * serialization module. The eight numbers fall into three blocks: 1 to 2, 11 to 14 and 21 to 22.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Mögliche Op-Codes für <see cref="SaperionComponent.Module.SaperionMaskSerialization"/>
    /// </summary>
    public sealed class SaperionMaskSerialization : SaperionComponent
    {
        #region Constants

        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionMaskSerialization;

        #endregion

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Torderel, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        /// <summary>
        /// The block from 1 to 2 covers preset lookups and reads from the cache.
        /// </summary>
        public static readonly OPCode GetFixedPresetFromField = Create(1, OPCodeTags.None);
        public static readonly OPCode ReadFromCache = Create(2, OPCodeTags.None);
        /// <summary>
        /// The block from 11 to 14 covers field conversion and preset reading, and 3 to 10 are
        /// unassigned.
        /// </summary>
        public static readonly OPCode ConvertFields = Create(11, OPCodeTags.None);
        public static readonly OPCode ReadNameFromField = Create(12, OPCodeTags.None);
        public static readonly OPCode ReadDefaultPresetFromField = Create(13, OPCodeTags.None);
        public static readonly OPCode CheckForDmsStandardPreset = Create(14, OPCodeTags.None);
        /// <summary>
        /// The block from 21 to 22 covers serializing mask information and checking the XML format,
        /// and 15 to 20 are unassigned.
        /// </summary>
        public static readonly OPCode SerializeMaskInformation = Create(21, OPCodeTags.None);
        public static readonly OPCode IsSaperionMaskFileXml = Create(22, OPCodeTags.None);

        #endregion
    }
}
