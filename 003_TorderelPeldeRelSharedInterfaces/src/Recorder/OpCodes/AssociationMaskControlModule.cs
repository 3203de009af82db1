/*
 * Gives the association mask control its single trace code. Create stamps the domain, the
 * inherited component, the shared layer and the AssociationMaskControl module onto the number,
 * once, when the type initializes.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Mögliche Op-Codes für <see cref="SharedLayerComponent.Module.AssociationMaskControl"/>
    /// </summary>
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public sealed class AssociationMaskControlModule : SharedLayerComponent
    {
        // ReSharper disable once MemberHidesStaticFromOuterClass
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.AssociationMaskControl;

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // This module passes Layer.Shared, which sets its codes apart from the system-layer
            // plugin codes.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Shared, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        /// <summary>
        /// Code 1 is the only code, so a new entry would take 2.
        /// </summary>
        public static readonly OPCode MaskControl = Create(1, OPCodeTags.None);

        #endregion
    }
}
