/*
 * Gives each session operation a fixed trace code, from login and logout through globals, scripts
 * and user lookups. Each public field is built once, when the type initializes, by the private
 * Create helper. Create stamps the shared domain, layer, inherited component and session module
 * onto a per-operation number. Code values run unbroken from 1 to 17.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Mögliche Op-Codes für <see cref="SaperionComponent.Module.SaperionSession"/>
    /// </summary>
    public sealed class SessionModule : SaperionComponent
    {
        #region Constants

        /// <summary>
        /// Every session code shares this module value, so two codes differ only in their number.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionSession;

        #endregion

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags.</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The argument order is domain, component, layer, module, code and tags, and every
            // code-definition class in this document repeats it.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Torderel, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        /// <summary>
        /// The numbers must stay unique inside this class, because two fields given the same number
        /// would produce equal tuples that a trace cannot tell apart. A new operation would take
        /// 18.
        /// </summary>
        public static readonly OPCode Login = Create(1, OPCodeTags.None);
        public static readonly OPCode Logout = Create(2, OPCodeTags.None);
        public static readonly OPCode CurrentUser = Create(3, OPCodeTags.None);
        public static readonly OPCode CurrentTenant = Create(4, OPCodeTags.None);
        public static readonly OPCode CreateGlobal = Create(5, OPCodeTags.None);
        public static readonly OPCode DeleteGlobal = Create(6, OPCodeTags.None);
        public static readonly OPCode GetGlobal = Create(7, OPCodeTags.None);
        public static readonly OPCode SetGlobal = Create(8, OPCodeTags.None);
        public static readonly OPCode Offline = Create(9, OPCodeTags.None);
        public static readonly OPCode EffectiveUserIDs = Create(10, OPCodeTags.None);
        public static readonly OPCode ShowLogin = Create(11, OPCodeTags.None);
        public static readonly OPCode ErrorsEnabled = Create(12, OPCodeTags.None);
        public static readonly OPCode RunScript = Create(13, OPCodeTags.None);
        public static readonly OPCode DocDefinition = Create(14, OPCodeTags.None);
        public static readonly OPCode IndexMask = Create(15, OPCodeTags.None);
        public static readonly OPCode LoginSynchronizedUser = Create(16, OPCodeTags.None);
        public static readonly OPCode LoginUserByDialog = Create(17, OPCodeTags.None);

        #endregion
    }
}
