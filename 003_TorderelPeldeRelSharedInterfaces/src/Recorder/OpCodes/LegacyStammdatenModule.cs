/*
 * Gives each traced operation of the master data import a fixed OPCode, built once per field when
 * the class is first used. Every field goes through the private Create helper, so all codes share
 * the same domain and leading numbers and differ only in the final code and, optionally, in tags.
 * The module value passed on comes from the SharedLayerExtsComponent enum, where LegacyStammdaten
 * is 1 because None is 0. The fields hold no changing state, and callers only read them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyStammdatenModule : SharedLayerExtsComponent
    {
        /// <summary>
        /// Compile-time constant, so it is ready before any static field below is initialised,
        /// whatever order those fields run in.
        /// </summary>
        private const Module MODULE = Module.LegacyStammdaten;
        /// <summary>
        /// Casts MODULE to int, so the fourth argument here is 1. Tags default to 0, and no field
        /// below passes any.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 6, (int)MODULE, code, tags);
        }
        /// <summary>
        /// Keep each code unique within this class, since a reused number gives two operations the
        /// same OPCode arguments. Values are fixed, so renumbering an entry changes the code
        /// recorded for that operation.
        /// </summary>
        public static readonly OPCode CStammdatenClassConstructor = Create(1);
        public static readonly OPCode m_bInaktiveMDT = Create(2);
        public static readonly OPCode m_bInaktiveUNT = Create(3);
        public static readonly OPCode m_bInaktiveNL = Create(4);
        public static readonly OPCode m_bInaktiveKST = Create(5);
        public static readonly OPCode m_bInaktiveSG = Create(6);
        public static readonly OPCode m_objBasicTools = Create(7);
        public static readonly OPCode CBereich = Create(8);
        public static readonly OPCode m_bCustN_AKTE_PROZESSGER_BEZ = Create(9);
        public static readonly OPCode m_AkteIsFremdAkte = Create(10);
        public static readonly OPCode m_AkteAuftragfehlt = Create(11);
        public static readonly OPCode m_FieldExchangServer_Mandant_Init = Create(12);
        public static readonly OPCode m_FieldExchangServer_Auftrag_Init = Create(13);
        public static readonly OPCode m_bPHXGeanderte = Create(14);
        public static readonly OPCode m_Fremdakten = Create(15);
        public static readonly OPCode Missing = Create(16);
        public static readonly OPCode NeedsUpdate = Create(17);
        public static readonly OPCode UpdateGesamt = Create(18);
        public static readonly OPCode UpdateMandantSelectiv = Create(19);
        public static readonly OPCode UpdateAuftragSelectiv = Create(20);
        public static readonly OPCode Update_MANDANT_SDV = Create(21);
        public static readonly OPCode Update_FuB_ALL = Create(22);
        public static readonly OPCode Update_FuBEingArt = Create(23);
        public static readonly OPCode Update_FuBAusgArt = Create(24);
        public static readonly OPCode Update_FuBDokArt = Create(25);
        public static readonly OPCode Update_AUFTRAG_SDV = Create(26);
        public static readonly OPCode Update_AUFTRAG_VERW_SDV = Create(27);
        public static readonly OPCode Update_UNTERNEHMEN_SDV = Create(28);
        public static readonly OPCode Update_MANDANT_ZMSD = Create(29);
        public static readonly OPCode DeleteDMS_Table = Create(30);
        public static readonly OPCode Erstarchivierungen = Create(31);
        public static readonly OPCode ToolDokumenteErzeugen = Create(32);
        public static readonly OPCode SetActSapMask = Create(33);
        public static readonly OPCode UpdateStammdatenLandschaft = Create(34);
        public static readonly OPCode Update_Abs_Empf = Create(35);
        public static readonly OPCode FileExists = Create(36);
        public static readonly OPCode UpdateGesamtPhantasy = Create(37);
        public static readonly OPCode UpdatePhantasyAll = Create(38);
        public static readonly OPCode UpdateAkteSelectiv = Create(39);
        public static readonly OPCode GetDMS_Modell = Create(40);
        public static readonly OPCode ImportAkteEx = Create(41);
        public static readonly OPCode ImportAUFTRAGEx = Create(42);
        public static readonly OPCode ImportMANDANTEx = Create(43);
        public static readonly OPCode UpdateAktenPhantasy = Create(44);
        public static readonly OPCode UpdateAbsenderEmpfaenger = Create(45);
        public static readonly OPCode UpdateAbsenderEmpfaengerAll = Create(46);
        /// <summary>
        /// Shares its name with NetServicesCollectionModule.GetService, but the two differ in the
        /// third and fourth arguments: 6 and 1 here, and 2 and 29 there.
        /// </summary>
        public static readonly OPCode GetService = Create(47);

        /// <summary>
        /// A second range starts at 50, leaving 48 and 49 free. New entries in the first range can
        /// take those numbers without shifting the values below.
        /// </summary>
        public static readonly OPCode CStammdatenExClassConstructor = Create(50);
        public static readonly OPCode ImportMANDANT = Create(51);
        public static readonly OPCode ImportAUFTRAG = Create(52);
        public static readonly OPCode ImportAkte = Create(53);
    }
}
