/*
 * Declares two fixed catalogues of trace operation codes as static readonly OPCode fields, each
 * built once when its class is first initialized. Every field goes through a private Create helper
 * that fixes the domain, the Module.Base value and the DDCore sub-module. Two codes therefore
 * differ only by their module constant and their number. LegacySqlModule numbers its codes 1 to
 * 63, and LegacySql2Module starts again at 1, so code 5 of one is told apart from code 5 of the
 * other only by the module value. Callers read the fields directly, and none of them can be
 * reassigned.
 */
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
	/// <summary>
	/// Derives from SharedLayerComponent, whose nested SubModule enum supplies the DDCore value
	/// that Create passes for every code in this class.
	/// </summary>
	public sealed class LegacySqlModule : SharedLayerComponent
	{
		/// <summary>
		/// A const is fixed when the code is compiled, so Create can read it from any static field
		/// initializer whatever the declaration order; a static readonly field declared after the
		/// codes would still hold its default at that point.
		/// </summary>
		private const Module MODULE = Module.LegacySql;

		/// <summary>
		/// Builds each code from the tuple domain, (int)Module.Base, (int)DDCore, (int)MODULE and
		/// the given number. For example, Create(33) yields OPCode(SharedLayerInterfaces,
		/// (int)Module.Base, (int)DDCore, (int)Module.LegacySql, 33, default). The tags argument is
		/// optional, and no field in this class passes one, so all codes here carry
		/// default(OPCodeTags).
		/// </summary>
		private static OPCode Create(Int32 code, OPCodeTags tags = default(OPCodeTags)) { return new OPCode(OPDomain.SharedLayerInterfaces, (int)Module.Base, (int)SharedLayerComponent.SubModule.DDCore, (int)MODULE, code, tags); }
		/// <summary>
		/// The numbers in this class run without gaps from 1 to 63, and each appears once. Two
		/// fields given the same number would build identical tuples and could not be told apart in
		/// a trace.
		/// </summary>
		public static readonly OPCode CSqlConstructor                                       = Create(1);
		/// <summary>
		/// Codes 2 to 28 keep field-style names such as m_bFach exactly as declared. Trace
		/// consumers see only the number, so renaming one of these fields changes nothing that is
		/// recorded, but renumbering it does.
		/// </summary>
		public static readonly OPCode m_bFach                                               = Create(2);
		public static readonly OPCode m_strStammdaten                                       = Create(3);
		public static readonly OPCode m_strAblageMaskeDDMA                                  = Create(4);
		public static readonly OPCode m_strTorderelModellVersion                               = Create(5);
		public static readonly OPCode m_strTorderelModellBuild                                 = Create(6);
		public static readonly OPCode m_bFuBPostaus                                         = Create(7);
		public static readonly OPCode m_bFuBPostein                                         = Create(8);
		public static readonly OPCode m_bPA_ReadOnly                                        = Create(9);
		public static readonly OPCode m_bPA_Zentral                                         = Create(10);
		public static readonly OPCode m_bREIHENFOLGE_AUFTRAG_VERANTW_NACHNAME_VORNAME       = Create(11);
		public static readonly OPCode m_bMITARBEITER_NAME_ZWEI_BLANKS                       = Create(12);
		public static readonly OPCode m_strAktDDC                                           = Create(13);
		public static readonly OPCode m_bRead_SYS_TORDEREL                                     = Create(14);
		public static readonly OPCode objBasicTools                                         = Create(15);
		public static readonly OPCode m_strSTANDARD_UNTERNEHMEN                             = Create(16);
		public static readonly OPCode m_strSTANDARD_NL                                      = Create(17);
		public static readonly OPCode m_strSTANDARD_KST                                     = Create(18);
		public static readonly OPCode m_strSTANDARD_SACHGEBIET                              = Create(19);
		public static readonly OPCode m_strPHX_Uebernahmedatum_ab                           = Create(20);
		public static readonly OPCode m_strDMSModell                                        = Create(21);
		public static readonly OPCode m_strFremdakten                                       = Create(22);
		public static readonly OPCode m_strph_MandantNr                                     = Create(23);
		public static readonly OPCode m_strph_MandantId                                     = Create(24);
		public static readonly OPCode m_strph_AuftragAjNr                                   = Create(25);
		public static readonly OPCode m_strph_MandantBez                                    = Create(26);
		public static readonly OPCode m_strph_AuftragBez                                    = Create(27);
		public static readonly OPCode m_strCopyGerBezeichnung1                              = Create(28);

		/// <summary>
		/// The numbering carries on from 28 without restarting, so these operation-style codes
		/// share one sequence with the fields above within Module.LegacySql.
		/// </summary>
		public static readonly OPCode Missing                                               = Create(29);
		public static readonly OPCode Init                                                  = Create(30);
		public static readonly OPCode ConvToSQL                                             = Create(31);
		public static readonly OPCode ConvFromSQL                                           = Create(32);
		/// <summary>
		/// The CreateN_ codes 33 to 44 cover one table each, and the same table names recur under
		/// the FillN_ codes here and the InsertN_, UpdateN_ and VerifyN_ codes in LegacySql2Module.
		/// A trace entry's number thus picks out both the action and the table.
		/// </summary>
		public static readonly OPCode CreateN_AUFTRAG                                       = Create(33);
		public static readonly OPCode CreateN_KZL_KST                                       = Create(34);
		public static readonly OPCode CreateN_PE_ART                                        = Create(35);
		public static readonly OPCode CreateN_PA_ART                                        = Create(36);
		public static readonly OPCode CreateN_PE_DOKUART                                    = Create(37);
		public static readonly OPCode CreateN_PA_DOKUART                                    = Create(38);
		public static readonly OPCode CreateN_KZL_NL                                        = Create(39);
		public static readonly OPCode CreateN_KZL_SACHGEBIET                                = Create(40);
		public static readonly OPCode CreateN_KZL_UNTERNEHMEN                               = Create(41);
		public static readonly OPCode CreateN_MANDANT                                       = Create(42);
		public static readonly OPCode CreateN_MANDANT_GRUPPE                                = Create(43);
		public static readonly OPCode CreateN_MANDANT_KATEGORIE                             = Create(44);
		/// <summary>
		/// DeleteDMS_Table and DeleteTable each get their own number, 45 and 46, so the two appear
		/// as separate operations in a trace.
		/// </summary>
		public static readonly OPCode DeleteDMS_Table                                       = Create(45);
		public static readonly OPCode DeleteTable                                           = Create(46);
		/// <summary>
		/// FillN_ codes 47 to 55 cover only part of the tables; the fill codes for PA_ART,
		/// PA_DOKUART, PE_DOKUART and ABS_EMPF are numbered in LegacySql2Module instead, under that
		/// module value.
		/// </summary>
		public static readonly OPCode FillN_MANDANT                                         = Create(47);
		public static readonly OPCode FillN_MANDANT_GRUPPE                                  = Create(48);
		public static readonly OPCode FillN_MANDANT_KATEGORIE                               = Create(49);
		public static readonly OPCode FillN_AUFTRAG                                         = Create(50);
		public static readonly OPCode FillN_KZL_UNTERNEHMEN                                 = Create(51);
		public static readonly OPCode FillN_KZL_NL                                          = Create(52);
		public static readonly OPCode FillN_KZL_SACHGEBIET                                  = Create(53);
		public static readonly OPCode FillN_KZL_KST                                         = Create(54);
		public static readonly OPCode FillN_PE_ART                                          = Create(55);
		/// <summary>
		/// The Get…FROM… lookups take numbers 56 to 63. Several look up the same target by
		/// different keys, for example by name and by number, and each key gets its own code so the
		/// two lookups can be distinguished.
		/// </summary>
		public static readonly OPCode GetABS_EMPF_INFOS_FROM_ABS_EMPF_BEZ                   = Create(56);
		public static readonly OPCode GetPA_ART_BEZ_FROM_PREFIX                             = Create(57);
		public static readonly OPCode GetMitarbeiter_LangnameFROM_Mitarbeiter_PNr           = Create(58);
		public static readonly OPCode GetMitarbeiter_PNrFROM_Mitarbeiter_Langname           = Create(59);
		public static readonly OPCode GetPE_ART_BEZ_FROM_PREFIX                             = Create(60);
		public static readonly OPCode GetABS_EMPF_INFOS_FROM_ABS_EMPF_NR                    = Create(61);
		public static readonly OPCode GetAUFTR_INFOS_FROM_AJ_AUFTR_NR                       = Create(62);
		public static readonly OPCode GetPE_DOKUART_INFOS_FROM_PE_DOKUART_BEZ               = Create(63);
	}

	/// <summary>
	/// Continues the catalogue under a second module value. Its numbering starts again at 1, which
	/// is only unambiguous because MODULE differs from the one in LegacySqlModule.
	/// </summary>
	public sealed class LegacySql2Module : SharedLayerComponent
	{
		/// <summary>
		/// The only value in this class's Create that differs from the helper in LegacySqlModule.
		/// Setting it to Module.LegacySql would make these codes collide with the first class, for
		/// example both code 1 fields becoming the same tuple.
		/// </summary>
		private const Module MODULE = Module.LegacySql2;
		/// <summary>
		/// Same construction as the helper above, apart from MODULE. No field here passes tags
		/// either, so every code carries default(OPCodeTags).
		/// </summary>
		private static OPCode Create(Int32 code, OPCodeTags tags = default(OPCodeTags)) { return new OPCode(OPDomain.SharedLayerInterfaces, (int)Module.Base, (int)SharedLayerComponent.SubModule.DDCore, (int)MODULE, code, tags); }

        /// <summary>
        /// GetPE_DOKUART_INFOS_FROM_PE_DOKUART_NR starts at 1 here even though its by-name
        /// counterpart is 63 in LegacySqlModule, so related lookups do not have neighbouring
        /// numbers.
        /// </summary>
        public static readonly OPCode GetPE_DOKUART_INFOS_FROM_PE_DOKUART_NR                = Create(1);
        public static readonly OPCode GetPA_DOKUART_INFOS_FROM_PA_DOKUART_BEZ               = Create(2);
        public static readonly OPCode GetGetMdtInfosFromNr                                  = Create(3);
        public static readonly OPCode GetSYS_BEREICH_INFOS_FROM_BEREICH_ID                  = Create(4);
        /// <summary>
        /// InsertN_ codes 5 to 13 cover the same tables as the CreateN_ and FillN_ codes of
        /// LegacySqlModule, each under its own number in this module.
        /// </summary>
        public static readonly OPCode InsertN_MANDANT                                       = Create(5);
        public static readonly OPCode InsertN_MANDANT_GRUPPE                                = Create(6);
        public static readonly OPCode InsertN_MANDANT_KATEGORIE                             = Create(7);
        public static readonly OPCode InsertN_AUFTRAG                                       = Create(8);
        public static readonly OPCode InsertN_KZL_UNTERNEHMEN                               = Create(9);
        public static readonly OPCode InsertN_KZL_SACHGEBIET                                = Create(10);
        public static readonly OPCode InsertN_KZL_NL                                        = Create(11);
        public static readonly OPCode InsertN_PE_ART                                        = Create(12);
        public static readonly OPCode InsertN_KZL_KST                                       = Create(13);
        public static readonly OPCode ReadSYS_BEREICHE                                      = Create(14);
        public static readonly OPCode ReadSYS_TORDERELInfos                                    = Create(15);
        /// <summary>
        /// The numbering is not continuous: 19 is not assigned anywhere in this class. The highest
        /// number in use, 59, is therefore one more than the count of fields, and the next free
        /// number cannot be derived from the field count.
        /// </summary>
        public static readonly OPCode UpdateN_AUFTRAG                                       = Create(16);
        public static readonly OPCode UpdateN_KZL_KST                                       = Create(17);
        public static readonly OPCode UpdateN_PE_ART                                        = Create(18);
        /// <summary>
        /// Jumps from 18 to 20; the remaining UpdateN_ codes run through 25, followed by
        /// UpdateSYS_TORDERELInfos at 26.
        /// </summary>
        public static readonly OPCode UpdateN_KZL_NL                                        = Create(20);
        public static readonly OPCode UpdateN_KZL_SACHGEBIET                                = Create(21);
        public static readonly OPCode UpdateN_KZL_UNTERNEHMEN                               = Create(22);
        public static readonly OPCode UpdateN_MANDANT_GRUPPE                                = Create(23);
        public static readonly OPCode UpdateN_MANDANT_KATEGORIE                             = Create(24);
        public static readonly OPCode UpdateN_MANDANT                                       = Create(25);
        public static readonly OPCode UpdateSYS_TORDERELInfos                                  = Create(26);
        /// <summary>
        /// VerifyN_ codes 27 to 35 pair one-to-one with the InsertN_ tables at 5 to 13, though in a
        /// different table order.
        /// </summary>
        public static readonly OPCode VerifyN_MANDANT                                       = Create(27);
        public static readonly OPCode VerifyN_MANDANT_GRUPPE                                = Create(28);
        public static readonly OPCode VerifyN_MANDANT_KATEGORIE                             = Create(29);
        public static readonly OPCode VerifyN_AUFTRAG                                       = Create(30);
        public static readonly OPCode VerifyN_KZL_UNTERNEHMEN                               = Create(31);
        public static readonly OPCode VerifyN_KZL_SACHGEBIET                                = Create(32);
        public static readonly OPCode VerifyN_KZL_NL                                        = Create(33);
        public static readonly OPCode VerifyN_KZL_KST                                       = Create(34);
        public static readonly OPCode VerifyN_PE_ART                                        = Create(35);
        /// <summary>
        /// The Mdt lookups are spread out: by number at 3, by ID at 37 and by name at 38. Anyone
        /// searching traces for all three must match on each number separately.
        /// </summary>
        public static readonly OPCode GetAUFTR_INFOS_FROM_BEZ                               = Create(36);
        public static readonly OPCode GetGetMdtInfosFromID                                  = Create(37);
        public static readonly OPCode GetGetMdtInfosFromBez                                 = Create(38);
        /// <summary>
        /// Codes 39 to 50 repeat the Fill, Insert, Update and Verify pattern for PA_ART, PA_DOKUART
        /// and PE_DOKUART. This completes, for those tables, the sets whose Create codes are in
        /// LegacySqlModule.
        /// </summary>
        public static readonly OPCode FillN_PA_ART                                          = Create(39);
        public static readonly OPCode FillN_PA_DOKUART                                      = Create(40);
        public static readonly OPCode FillN_PE_DOKUART                                      = Create(41);
        public static readonly OPCode InsertN_PA_ART                                        = Create(42);
        public static readonly OPCode InsertN_PA_DOKUART                                    = Create(43);
        public static readonly OPCode InsertN_PE_DOKUART                                    = Create(44);
        public static readonly OPCode UpdateN_PA_ART                                        = Create(45);
        public static readonly OPCode UpdateN_PA_DOKUART                                    = Create(46);
        public static readonly OPCode UpdateN_PE_DOKUART                                    = Create(47);
        public static readonly OPCode VerifyN_PA_ART                                        = Create(48);
        public static readonly OPCode VerifyN_PA_DOKUART                                    = Create(49);
        public static readonly OPCode VerifyN_PE_DOKUART                                    = Create(50);
        /// <summary>
        /// The RAInfos lookups take one number per key: 51 for RA_AKTEN_NR, 52 for RA_PROJEKT_NR
        /// and 53 for RA_AZ.
        /// </summary>
        public static readonly OPCode GetRAInfosFromRA_AKTEN_NR                             = Create(51);
        public static readonly OPCode GetRAInfosFromRA_PROJEKT_NR                           = Create(52);
        public static readonly OPCode GetRAInfosFromRA_AZ                                   = Create(53);
        /// <summary>
        /// The update at 54 has its own number, separate from the general UpdateSYS_TORDERELInfos
        /// at 26, so the two writes to the same system information show up as different operations.
        /// </summary>
        public static readonly OPCode UpdateSYS_TORDEREL_PHX_UuebernahmeDatum                  = Create(54);
        public static readonly OPCode GetAUFTR_INFOS_FROM_AJ_AUFTR_NR_EX                    = Create(55);
        /// <summary>
        /// The ABS_EMPF table gets the full Fill, Insert, Update and Verify set at 56 to 59. Its
        /// create code is CreateN_ in neither class, and its lookups stay in LegacySqlModule at 56
        /// and 61.
        /// </summary>
        public static readonly OPCode FillN_ABS_EMPF                                        = Create(56);
        public static readonly OPCode InsertN_ABS_EMPF                                      = Create(57);
        public static readonly OPCode UpdateN_ABS_EMPF                                      = Create(58);
        /// <summary>
        /// 59 is the highest number used in this module, so a new code added here must avoid every
        /// number already in the class, including the unassigned 19 only if it is deliberately left
        /// free.
        /// </summary>
        public static readonly OPCode VerifyN_ABS_EMPF                                      = Create(59);
    }
}
