/*
 * Gives object building its single trace code. Create adds the domain, the inherited component,
 * the shared layer and the Builder module to the number, once, when the type initializes.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Mögliche Op-Codes für <see cref="SharedLayerComponent.Module.Builder"/>
    /// </summary>
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public sealed class BuilderModule : SharedLayerComponent
    {
        // ReSharper disable once MemberHidesStaticFromOuterClass
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.Builder;

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Sharing the layer and component with the other shared-layer modules, these codes
            // differ from them only in their module.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Shared, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        /// <summary>
        /// Other modules also use number 1, but the Builder module makes this tuple unique.
        /// </summary>
        public static readonly OPCode CreateInstance = Create(1, OPCodeTags.None);

        #endregion
    }
}
