/*
 * Gives each server-pool operation a fixed trace code. Every public field is built once, when the
 * type initializes, by Create. Create combines the shared domain and layer constants, the
 * inherited component, this class's module and a small number for each operation, so a trace entry
 * can be traced back to both module and operation.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Mögliche Op-Codes für <see cref="SaperionComponent.Module.SaperionServerPool"/>
    /// </summary>
    public sealed class ServerPoolModule : SaperionComponent
    {
        #region Constants

        /// <summary>
        /// Being a const, this value is compiled into each Create call, and all seven codes below
        /// carry it.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionServerPool;

        #endregion

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags.</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Only code and tags differ between fields, so Delete, for example, ends in the
            // server-pool module, code 7 and no tags.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Torderel, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        public static readonly OPCode Add = Create(1, OPCodeTags.None);
        public static readonly OPCode Name = Create(2, OPCodeTags.None);
        public static readonly OPCode MaxUse = Create(3, OPCodeTags.None);
        public static readonly OPCode MaxUsePercent = Create(4, OPCodeTags.None);
        public static readonly OPCode Medium = Create(5, OPCodeTags.None);
        public static readonly OPCode Refresh = Create(6, OPCodeTags.None);
        public static readonly OPCode Delete = Create(7, OPCodeTags.None);

        #endregion
    }
}
