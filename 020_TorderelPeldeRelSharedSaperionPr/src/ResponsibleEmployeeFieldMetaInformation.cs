/*
 * Answers preset questions for the responsible-employee field ERLEDIGUNG_BEZ. It passes that fixed
 * field name to the inherited preset lookups and is registered with the service provider as
 * IResponsibleEmployeeFieldMetaInformation.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Klasse für die Erledigungslogik ind den Masken
    /// </summary>
    [DmsService(typeof(IResponsibleEmployeeFieldMetaInformation))]
    public class ResponsibleEmployeeFieldMetaInformation : DmsMaskFieldMetaInformationBase, IResponsibleEmployeeFieldMetaInformation
    {
        /// <summary>
        /// Ermittelt die Verantwortliche/r Person eines Erledigungsfelds aus Maskenmetadaten.
        /// </summary>
        /// <param name="nativeMask">Metadaten der Masken</param>
        /// <returns>Name der verantwortlichen Person (könnte NULL oder LEER sein)</returns>
        public string ResponsibleEmployeePreset(IMask nativeMask)
        {
            // The field name is the same as in ResponsibleEmployeeHasPreset. Both must change
            // together if the mask field is renamed.
            return GetPreset(nativeMask, "ERLEDIGUNG_BEZ");
        }

        /// <summary>
        /// Zeigt an, ob ein Erledigungsfeld immer den selben Preset hat.
        /// </summary>
        /// <param name="nativeMask">Metadaten der Masken.</param>
        /// <returns>Ergebnis</returns>
        public bool ResponsibleEmployeeHasPreset(IMask nativeMask)
        {
            // Asks the metadata service directly rather than testing ResponsibleEmployeePreset for
            // null or empty.
            return HasPreset(nativeMask, "ERLEDIGUNG_BEZ");
        }
    }
}
