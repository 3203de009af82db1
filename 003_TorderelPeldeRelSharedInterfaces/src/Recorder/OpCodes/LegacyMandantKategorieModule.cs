/*
 * Supplies the fixed OPCodes for the constructor, the table name, category and timestamp fields
 * and the Clear action of the legacy Mandant category record. Each is built once by the private
 * Create helper under the LegacyMandantKategorie module value.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyMandantKategorieModule : SharedLayerComponent
    {
        // Tiefe: 2 für Legacy Framework Klassen
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyMandantKategorie;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Numbers are unique only within a module, so code 3 here never matches code 3 of the
            // Mandant class, whose module value differs. Clear takes 6, leaving 5 unassigned in
            // this class.
            return new OPCode(OPDomain.Features, (int)SharedLayerComponent.Layer.CommonTorderel, (int)SharedLayerComponent.Layer.Module, (int)SharedLayerComponent.Module.LegacyMandantKategorie, code, tags);
        }

        /// <summary>
        /// [CN_MANDANT_KATEGORIEConstructor]: Konstruktor.
        /// </summary>
        public static readonly OPCode CN_MANDANT_KATEGORIEConstructor = Create(1, OPCodeTags.None);

        /// <summary>
        /// [m_strTableName]: Tabellenname Mandanten Kategorien Datenbestandes in der Datenbank.
        /// </summary>
        public static readonly OPCode m_strTableName = Create(2, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_KATEGORIE]: Mandaten ID.
        /// </summary>
        public static readonly OPCode m_strMANDANT_KATEGORIE = Create(3, OPCodeTags.None);

        /// <summary>
        /// [m_strSYSTIMESTAMP]: SYSTIMESTAMP.
        /// </summary>
        public static readonly OPCode m_strSYSTIMESTAMP = Create(4, OPCodeTags.None);

        /// <summary>
        /// [Clear]: Löscht alle Strukturwerte.
        /// </summary>
        public static readonly OPCode Clear = Create(6, OPCodeTags.None);
    }
}
