/*
 * Supplies the fixed OPCodes for two legacy input-mask types, CMaskControl and CMask, under one
 * module value. Numbers 1 to 9 mark the CMaskControl constructor, fields and methods. Numbers 21
 * to 32 mark the CMask constructor and the members carrying the CMask_ prefix, so 10 to 20 stay
 * unused between the two blocks. Every field is a static readonly instance built once through the
 * private Create helper. All of them share the LegacyMaskControl module value and differ by number
 * alone.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Operations that occur in both types get separate numbers: SetActSapMask is 5 and
    /// CMask_SetActSapMask is 24, while Missing is 4 and CMask_Missing is 29. A recorded code
    /// therefore shows which of the two types ran the operation. A new member of either type takes
    /// the next free number within its own block, so the blocks do not overlap.
    /// </summary>
    public sealed class LegacyMaskControlModule : SharedLayerComponent
    {
        // Tiefe: 2 für Legacy Framework Klassen
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyMaskControl;

        /// <summary>
        /// Builds one code from a number and optional tags, fixing the domain, the CommonTorderel
        /// and Module layer values and the LegacyMaskControl module value. Every field passes
        /// OPCodeTags.None, so no mask code carries a tag. For CMask_Missing, the result holds
        /// those fixed values together with 29.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The enum members are cast to int for the OPCode constructor, so these codes depend
            // on their underlying values. The module is written out here rather than taken as a
            // parameter, so every code of this class lands in the LegacyMaskControl module.
            return new OPCode(OPDomain.Features, (int)SharedLayerComponent.Layer.CommonTorderel, (int)SharedLayerComponent.Layer.Module, (int)SharedLayerComponent.Module.LegacyMaskControl, code, tags);
        }

        /// <summary>
        /// [CMaskControlConstructor]: CMaskControl-Konstruktor.
        /// </summary>
        public static readonly OPCode CMaskControlConstructor = Create(1, OPCodeTags.None);

        /// <summary>
        /// [m_objBasicTools]: wird in einem Basis-Objekt gehalten.
        /// </summary>
        public static readonly OPCode m_objBasicTools = Create(2, OPCodeTags.None);

        /// <summary>
        /// [m_objFormatter]: applikationsbezogen.
        /// </summary>
        public static readonly OPCode m_objFormatter = Create(3, OPCodeTags.None);

        /// <summary>
        /// [Missing]: Ein Pflichtfeld wird nicht ausgefüllt.
        /// </summary>
        public static readonly OPCode Missing = Create(4, OPCodeTags.None);

        /// <summary>
        /// [SetActSapMask]: CR-Evaluierung Vertragsangebote/Rechnungen.
        /// </summary>
        public static readonly OPCode SetActSapMask = Create(5, OPCodeTags.None);

        /// <summary>
        /// [MaskControl]: Steuert die Maske.
        /// </summary>
        public static readonly OPCode MaskControl = Create(6, OPCodeTags.None);

        /// <summary>
        /// [Clear_m_MaskControlValue]: Hier wird der String m_MaskControlValue mit einem Leerstring initialisiert.
        /// </summary>
        public static readonly OPCode Clear_m_MaskControlValue = Create(7, OPCodeTags.None);

        /// <summary>
        /// [CheckBETREFF]: ist noetig, damit das Feld Betreff bei Bedarf mit ' ausgefuellt wird.
        /// </summary>
        public static readonly OPCode CheckBETREFF = Create(8, OPCodeTags.None);

        /// <summary>
        /// [HandleErledigerTopic]: Bei Bedarf fuer HITS keine Faelligkeit ausfuerllen und keinen ZDA-Parameter setzen.
        /// </summary>
        public static readonly OPCode HandleErledigerTopic = Create(9, OPCodeTags.None);

        /// <summary>
        /// [CMaskConstructor]: Konstruktor.
        /// </summary>
        public static readonly OPCode CMaskConstructor = Create(21, OPCodeTags.None);

        /// <summary>
        /// [CMask_m_objBasicTools]: Das ist eine Referenz auf ein BasicTools Object.
        /// </summary>
        public static readonly OPCode CMask_m_objBasicTools = Create(22, OPCodeTags.None);

        /// <summary>
        /// [CMask_m_strUpdateMode]: Wird der Wert 'UPD' in m_strUpdateMode eingetragen, so wird versucht, die EventMaske einzulesen.
        /// </summary>
        public static readonly OPCode CMask_m_strUpdateMode = Create(23, OPCodeTags.None);

        /// <summary>
        /// [CMask_SetActSapMask]: Setzt Name der akuell agezeigeten Maske für Verträge/RGs.
        /// </summary>
        public static readonly OPCode CMask_SetActSapMask = Create(24, OPCodeTags.None);

        /// <summary>
        /// [CMask_ClearActSapMask]: Löscht den Typ der gerade angezeigten Maske.
        /// </summary>
        public static readonly OPCode CMask_ClearActSapMask = Create(25, OPCodeTags.None);

        /// <summary>
        /// [CMask_ShowMultiIndexMask]: Zeigt indiv. Indexdatenfeldermaske an.
        /// </summary>
        public static readonly OPCode CMask_ShowMultiIndexMask = Create(26, OPCodeTags.None);

        /// <summary>
        /// [CMask_GetIndexMaskChanges]: Liest Aenderungen der Indexdatenmaske zu diesem Layout ein.
        /// </summary>
        public static readonly OPCode CMask_GetIndexMaskChanges = Create(27, OPCodeTags.None);

        /// <summary>
        /// [CMask_SetIndexMask]: Das ist ein Event der Indexdatenmaske. Durch die Zuweisung der Inhalte der simulierten EventMaske ändert man den Inhalt der Indexdatenmaske.
        /// </summary>
        public static readonly OPCode CMask_SetIndexMask = Create(28, OPCodeTags.None);

        /// <summary>
        /// [CMask_Missing]: Ein Pflichtfeld ist nicht ausgefuellt worden.
        /// </summary>
        public static readonly OPCode CMask_Missing = Create(29, OPCodeTags.None);

        /// <summary>
        /// [CMask_IsHiddenField]: Hier wird festgestellt, ob das übergebene Feld zur Zeit angezeigt wird oder nicht.
        /// </summary>
        public static readonly OPCode CMask_IsHiddenField = Create(30, OPCodeTags.None);

        /// <summary>
        /// [CMask_SetUpdateMode]: Setzt den Updatemodus neu.
        /// </summary>
        public static readonly OPCode CMask_SetUpdateMode = Create(31, OPCodeTags.None);

        /// <summary>
        /// [CMask_ShowMultiIndexMaskEx]: Zeigt indiv.
        /// </summary>
        public static readonly OPCode CMask_ShowMultiIndexMaskEx = Create(32, OPCodeTags.None);
    }
}
