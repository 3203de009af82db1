/*
 * Groups the extension's trace opcodes under one component. The nested enum numbers its modules,
 * and the constant hides the inherited component value for this class and its subclasses.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using System.Diagnostics.CodeAnalysis;
namespace Torderel.PeldeRel.AppComponents.Office.Extension.OpCodes
{
    /// <summary>
    ///     Dieses Modul enthält Opcodes der DMS-Erweiterung der Goal-Office-Schnittstelle.
    /// </summary>
    public class OfficeExtensionComponent : DmsApplication 
    {
        /// <summary>
        ///     Liste der verfügbaren Module.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module")]
        protected enum Module
        {
            None = 0,

            /// <summary>
            /// This value is cast to a byte when opcodes are built, so module values must stay
            /// within 0 to 255.
            /// </summary>
            OfficeExtensionModule = 1,
        }

        /// <summary>
        /// The new modifier hides the base-class constant of the same name, so code here that names
        /// COMPONENT gets the office extension value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "COMPONENT")]
        protected new const Component COMPONENT = Component.GoalOfficeExtension;
    }
}
