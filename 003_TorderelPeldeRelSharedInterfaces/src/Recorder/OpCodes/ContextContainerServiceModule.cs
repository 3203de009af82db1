/*
 * Gives the four context-container lookups and deletions their trace codes. As in the other
 * modules, the private Create helper builds each field once, when the type initializes, from the
 * shared domain, layer, inherited component and the context-container module.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Mögliche Op-Codes für <see cref="SaperionComponent.Module.SaperionContextContainer"/>
    /// </summary>
    public sealed class ContextContainerServiceModule : SaperionComponent
    {
        #region Constants

        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionContextContainer;

        #endregion

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The tuple built here is the only difference between these codes and the same numbers
            // used in other modules.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Torderel, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        /// <summary>
        /// The variants with a mask and those without use separate numbers, 1 and 3 against 2 and
        /// 4, so a trace keeps them apart.
        /// </summary>
        public static readonly OPCode GetContextContainerBasedOnMask = Create(1, OPCodeTags.None);
        public static readonly OPCode GetContextContainer = Create(2, OPCodeTags.None);
        public static readonly OPCode DeleteContextContainerBasedOnMask = Create(3, OPCodeTags.None);
        public static readonly OPCode DeleteContextContainer = Create(4, OPCodeTags.None);

        #endregion
    }
}
