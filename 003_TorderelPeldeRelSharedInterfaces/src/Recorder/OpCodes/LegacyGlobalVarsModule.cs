/*
 * Holds the trace codes for the LegacyGlobalVars module: one static readonly OPCode per named
 * operation or member, numbered 1 through 63 without gaps. Every field is built when the type
 * initializes, by the private Create factory. That factory fixes the domain, the two leading
 * numbers and this module's byte, so entries differ only in their code. Numbers used here can
 * repeat those of other legacy modules, because the module byte keeps them apart.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyGlobalVarsModule : SharedLayerComponent
    {
        /// <summary>
        /// Because the module value is a const, it is substituted at compile time, so Create can
        /// run from the field initializers below regardless of their textual order. The cast in
        /// Create needs the enum value to fit into a byte.
        /// </summary>
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyGlobalVars;
        /// <summary>
        /// Each call builds a new OPCode. Tags default to None and no field here passes any, so
        /// every code in this module is untagged.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.Legacy, 9, 2, (byte)MODULE, code, tags);
        /// <summary>
        /// Numbering starts at 1. Each field's number must stay unique within this module, since
        /// the module byte and this number are the only arguments that vary between fields.
        /// </summary>
        public static readonly OPCode CGlobalVarsConstructor = Create(1);
        public static readonly OPCode OpenDatabaseConnection = Create(2);
        public static readonly OPCode CloseDatabaseConnection = Create(3);
        public static readonly OPCode INIGetValue = Create(4);
        public static readonly OPCode F_selectdocLong = Create(5);
        public static readonly OPCode IsPhxDummyAuftrag = Create(6);
        public static readonly OPCode IsPhxDummyMandantNr = Create(7);
        public static readonly OPCode IsPhxDummyMandantBez = Create(8);
        public static readonly OPCode IsPhxDummyMandantID = Create(9);
        public static readonly OPCode m_bInaktiveMDT = Create(10);
        public static readonly OPCode m_bInaktiveUNT = Create(11);
        public static readonly OPCode m_bInaktiveNL = Create(12);
        public static readonly OPCode m_bInaktiveKST = Create(13);
        public static readonly OPCode m_bInaktiveSG = Create(14);
        public static readonly OPCode m_bBatch = Create(15);
        public static readonly OPCode m_iMdtenDerLetztenNTage = Create(16);
        public static readonly OPCode m_bErledigteAuftraegeUebernehmen = Create(17);
        public static readonly OPCode m_iAuftrDerLetztenNTage = Create(18);
        public static readonly OPCode m_strAuftragAJ = Create(19);
        public static readonly OPCode m_strAuftragVJ = Create(20);
        public static readonly OPCode m_lAnzahlDokumente = Create(21);
        public static readonly OPCode m_strTitleProgress = Create(22);
        public static readonly OPCode m_bUserAbbruch = Create(23);
        public static readonly OPCode m_bSilent = Create(24);
        public static readonly OPCode m_bFuBInterface = Create(25);
        public static readonly OPCode m_bProtInterface = Create(26);
        public static readonly OPCode m_bLogbuchInterface = Create(27);
        public static readonly OPCode m_strDMSUser = Create(28);
        public static readonly OPCode m_strDMSUserPW = Create(29);
        public static readonly OPCode m_objProtokoll = Create(30);
        public static readonly OPCode m_objLogbuch = Create(31);
        public static readonly OPCode m_objDMS = Create(32);
        public static readonly OPCode m_objActSapMask = Create(33);
        public static readonly OPCode m_objDocument = Create(34);
        public static readonly OPCode m_AktProfile = Create(35);
        public static readonly OPCode m_SQL = Create(36);
        public static readonly OPCode strAktDDC = Create(37);
        public static readonly OPCode objDMS = Create(38);
        public static readonly OPCode CI_ARCHIV = Create(39);
        public static readonly OPCode CSQL = Create(40);
        public static readonly OPCode m_intBeendigungsStatus = Create(41);
        public static readonly OPCode strPHXUebernahmeDatum_ab = Create(42);
        /// <summary>
        /// Missing shares its name with a code in LegacyFormatterModule but not its arguments: that
        /// one is built with the formatter's module byte and code 3, this one with this module's
        /// byte and code 44.
        /// </summary>
        public static readonly OPCode MemberIsNullAlert = Create(43);
        public static readonly OPCode Missing = Create(44);
        public static readonly OPCode FUB_POSTEIN_CHECK_TRUE = Create(45);
        public static readonly OPCode FUB_POSTAUS_CHECK_TRUE = Create(46);
        public static readonly OPCode InitProtokoll = Create(47);
        /// <summary>
        /// The related StartDMS2, StartDMSforInstall and StartDMSSync are declared in
        /// LegacyGlobalVars2Module under that module's byte and numbering, not here.
        /// </summary>
        public static readonly OPCode StartDMS1 = Create(48);
        public static readonly OPCode SaperionUserIsAdmin = Create(49);
        public static readonly OPCode GiveDateFormatWithPoints = Create(50);
        public static readonly OPCode GiveDateFormatWithoutPoints = Create(51);
        public static readonly OPCode GiveDateFormatForASE = Create(52);
        public static readonly OPCode GiveDateFormatForSYSTIMESTAMP = Create(53);
        public static readonly OPCode F_selectdoc = Create(54);
        public static readonly OPCode F_Anzahldoc = Create(55);
        public static readonly OPCode ReadDocumentInfos = Create(56);
        public static readonly OPCode SetUserAbbruch = Create(57);
        public static readonly OPCode SetSaperionINIEntry = Create(58);
        public static readonly OPCode GetSaperionINIEntry = Create(59);
        public static readonly OPCode NewSaperionDocument = Create(60);
        public static readonly OPCode Sleep = Create(61);
        public static readonly OPCode BeforeSaperionWindow = Create(62);
        /// <summary>
        /// The last code is 63, so a new operation would take 64, appended after this line so the
        /// existing numbers stay as they are.
        /// </summary>
        public static readonly OPCode AfterSaperionWindow = Create(63);
    }
}
