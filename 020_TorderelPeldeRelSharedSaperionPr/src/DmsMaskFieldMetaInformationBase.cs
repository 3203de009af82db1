/*
 * Gives mask-field helper classes read access to the fixed presets that mask metadata defines for
 * a field. Both queries go to an IMaskMetaInformationService, which is resolved from
 * DmsServiceProvider on first use and then reused by the instance.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Basisklasse um einfach an Metainformationen für Feldmasken zu kommen.
    /// </summary>
    public abstract class DmsMaskFieldMetaInformationBase
    {
        /// <summary>
        /// Stays null until the MaskMetaInformationService property first resolves it.
        /// </summary>
        private IMaskMetaInformationService _maskMetaInformationService;

        /// <summary>
        /// Ermittelt den definierten Preset einer BesonderesFeld aus Maskenmetadaten.
        /// </summary>
        /// <param name="mask">Maskeninformationen.</param>
        /// <param name="fieldName">Name BesonderesFeld.</param>
        /// <returns>definierter Preset (könnte NULL oder LEER sein)</returns>
        public string GetPreset(IMask mask, string fieldName)
        {
            // The result may be null or empty. HasPreset asks the service separately instead of
            // inspecting this value.
            return MaskMetaInformationService.GetFixedPresetFromField(mask, fieldName);
        }

        /// <summary>
        /// Ermittelt ob ein definierter Preset einer BesonderesFeld aus Maskenmetadaten vorhanden ist.
        /// </summary>
        /// <param name="mask">Maskeninformationen.</param>
        /// <param name="fieldName">Name BesonderesFeld.</param>
        /// <returns>true, wenn ein Preset definiert ist</returns>
        public bool HasPreset(IMask mask, string fieldName)
        {
            return MaskMetaInformationService.FieldHasFixedPreset(mask, fieldName);
        }

        private IMaskMetaInformationService MaskMetaInformationService
        {
            get
            {
                // The service is resolved lazily. A null result is not stored, so the next access
                // tries the provider again.
                if (_maskMetaInformationService == null)
                {
                    _maskMetaInformationService = DmsServiceProvider.GetService<IMaskMetaInformationService>();
                }
                return _maskMetaInformationService;
            }
        }
    }
}
