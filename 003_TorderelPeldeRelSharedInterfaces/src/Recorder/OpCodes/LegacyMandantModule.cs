/*
 * Supplies one fixed OPCode for the constructor, each field and the Clear action of the legacy
 * Mandant record type, numbered 1 through 36 without gaps. Every public field is a static readonly
 * instance produced by the private Create helper. All codes therefore share the same domain, layer
 * pair and module value and differ only in their number. The instances are built once, in
 * declaration order, before the class is first used, and callers pass these shared instances to
 * the real-time tracing instead of constructing their own. A new operation gets a new field with
 * the next free number, here 37.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// The class is sealed and holds no instance state, so everything a caller needs is reached
    /// through the static fields; for example, LegacyMandantModule.m_strMANDANT_NR is code 3 of
    /// this module. The field names mirror the legacy members they mark, including their m_str
    /// prefixes, and are used as they stand. Inside the module, only the number makes a code
    /// unique, not the name. Two fields given the same number would produce codes that carry
    /// identical values and could not be told apart in a trace.
    /// </summary>
    public sealed class LegacyMandantModule : SharedLayerComponent
    {
        // Tiefe: 2 für Legacy Framework Klassen
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyMandant;

        /// <summary>
        /// Builds one code from a module-local number and optional tags. The number is the only
        /// part that varies. For code 3, the result carries OPDomain.Features, the CommonTorderel
        /// and Module layer values, the LegacyMandant module value, the number 3 and
        /// OPCodeTags.None. The tags parameter defaults to None, and every field here passes None
        /// explicitly, so no Mandant code carries a tag. The helper is private, so all codes of
        /// this class stay inside the LegacyMandant module; a code for another module belongs in
        /// that module's own class.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The enum members are cast to int because the OPCode constructor receives the layer
            // and module positions as integers, so every code built here depends on the underlying
            // values of those enum members. Renumbering them would change all 36 codes at once.
            // The module value is written out directly rather than passed in. A copy of this
            // helper placed in another class must have that value changed too; otherwise its codes
            // would carry the LegacyMandant module and collide with the numbers used here.
            return new OPCode(OPDomain.Features, (int)SharedLayerComponent.Layer.CommonTorderel, (int)SharedLayerComponent.Layer.Module, (int)SharedLayerComponent.Module.LegacyMandant, code, tags);
        }

        /// <summary>
        /// [CN_MANDANTConstructor]: Konstruktor.
        /// </summary>
        public static readonly OPCode CN_MANDANTConstructor = Create(1, OPCodeTags.None);

        /// <summary>
        /// [m_strTableName]: Tabellenname des Mandanten Datenbestandes in der Datenbank.
        /// </summary>
        public static readonly OPCode m_strTableName = Create(2, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_NR]: Mandantennummer.
        /// </summary>
        public static readonly OPCode m_strMANDANT_NR = Create(3, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_ACL]: Mandaten Acl ID z.B. "00000001". Nicht die ID direkt sondern der String, den der Callingcode zugewiesen bekommt.
        /// </summary>
        public static readonly OPCode m_strMANDANT_ACL = Create(4, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_BEZ]: Bezeichnung im Sinne einer Kurzhinweises.
        /// </summary>
        public static readonly OPCode m_strMANDANT_BEZ = Create(5, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_GRUPPE]: Mandantengruppe bzw. Kategorie eines Mandanten, z.B. "TORDEREL", "FIBU", "EKS", ...
        /// </summary>
        public static readonly OPCode m_strMANDANT_GRUPPE = Create(6, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_ID]: Interner ID für DB Tabelle. Kein korrespondenz zur Acl ID eines Benutzers.
        /// </summary>
        public static readonly OPCode m_strMANDANT_ID = Create(7, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_KATEGORIE]: Kategorie eines Mandanten, nicht zu verwechseln mit der Gruppe.
        /// </summary>
        public static readonly OPCode m_strMANDANT_KATEGORIE = Create(8, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_ORT]: Ort.
        /// </summary>
        public static readonly OPCode m_strMANDANT_ORT = Create(9, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_PLZ]: Postleitzahl.
        /// </summary>
        public static readonly OPCode m_strMANDANT_PLZ = Create(10, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_STEUER]: Steuernummer.
        /// </summary>
        public static readonly OPCode m_strMANDANT_STEUER = Create(11, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_STR]: Strasse.
        /// </summary>
        public static readonly OPCode m_strMANDANT_STR = Create(12, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_VERANTW]: Verantwortlicher.
        /// </summary>
        public static readonly OPCode m_strMANDANT_VERANTW = Create(13, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_V_ABSCHLUSS]: Vorbereitung Abschluss.
        /// </summary>
        public static readonly OPCode m_strMANDANT_V_ABSCHLUSS = Create(14, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_V_FIBU]: Vorbereitung Fibu.
        /// </summary>
        public static readonly OPCode m_strMANDANT_V_FIBU = Create(15, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_V_LOHN]: Vorbereitung Lohn.
        /// </summary>
        public static readonly OPCode m_strMANDANT_V_LOHN = Create(16, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_V_STEUERN]: Vorbereitung Steuern.
        /// </summary>
        public static readonly OPCode m_strMANDANT_V_STEUERN = Create(17, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_STATUS]: Datensatz/Mandant aktiv oder nicht aktiv.
        /// </summary>
        public static readonly OPCode m_strMANDANT_STATUS = Create(18, OPCodeTags.None);

        /// <summary>
        /// [m_strSYSTIMESTAMP]: SYSTIMESTAMP.
        /// </summary>
        public static readonly OPCode m_strSYSTIMESTAMP = Create(19, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_NL]: Notarlandesnummer (NOLA).
        /// </summary>
        public static readonly OPCode m_strMANDANT_NL = Create(20, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_UNTERNEHMEN]: Unternehmensnummer (UNTRNR).
        /// </summary>
        public static readonly OPCode m_strMANDANT_UNTERNEHMEN = Create(21, OPCodeTags.None);

        /// <summary>
        /// [m_strKZL_UNT_ID]: Interne ID des Unternehmen.
        /// </summary>
        public static readonly OPCode m_strKZL_UNT_ID = Create(22, OPCodeTags.None);

        /// <summary>
        /// [m_strKZL_UNT_NR]: Kanzlei Unternehmen-Nr.
        /// </summary>
        public static readonly OPCode m_strKZL_UNT_NR = Create(23, OPCodeTags.None);

        /// <summary>
        /// [m_strKZL_NL_ID]: Interne ID der Notarlandesnummer.
        /// </summary>
        public static readonly OPCode m_strKZL_NL_ID = Create(24, OPCodeTags.None);

        /// <summary>
        /// [m_strKZL_NL_NR]: Kanzlei NOLA.
        /// </summary>
        public static readonly OPCode m_strKZL_NL_NR = Create(25, OPCodeTags.None);

        /// <summary>
        /// [m_strKZL_SG_ID]: Interne ID der Sachgebietsnummer.
        /// </summary>
        public static readonly OPCode m_strKZL_SG_ID = Create(26, OPCodeTags.None);

        /// <summary>
        /// [m_strKZL_SG_NR]: Kanzlei Sachgebiets-Nr.
        /// </summary>
        public static readonly OPCode m_strKZL_SG_NR = Create(27, OPCodeTags.None);

        /// <summary>
        /// [m_strKZL_SG_BEZ]: Bezeichnung des Sachgebiets.
        /// </summary>
        public static readonly OPCode m_strKZL_SG_BEZ = Create(28, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_PARTNER_ID]: Interne ID des Partners.
        /// </summary>
        public static readonly OPCode m_strMANDANT_PARTNER_ID = Create(29, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_PARTNER_NR]: Partner-Nr.
        /// </summary>
        public static readonly OPCode m_strMANDANT_PARTNER_NR = Create(30, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_PARTNER_NAME]: Name des Partner.
        /// </summary>
        public static readonly OPCode m_strMANDANT_PARTNER_NAME = Create(31, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_V_STE_BER]: Vorbereitung Steuerberater.
        /// </summary>
        public static readonly OPCode m_strMANDANT_V_STE_BER = Create(32, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_FAX]: Fax.
        /// </summary>
        public static readonly OPCode m_strMANDANT_FAX = Create(33, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_EMAIL]: EMail-Adresse.
        /// </summary>
        public static readonly OPCode m_strMANDANT_EMAIL = Create(34, OPCodeTags.None);

        /// <summary>
        /// [m_strMANDANT_GUID]: GUID.
        /// </summary>
        public static readonly OPCode m_strMANDANT_GUID = Create(35, OPCodeTags.None);

        /// <summary>
        /// [Clear]: Löscht alle Strukturwerte.
        /// </summary>
        public static readonly OPCode Clear = Create(36, OPCodeTags.None);
    }
}
