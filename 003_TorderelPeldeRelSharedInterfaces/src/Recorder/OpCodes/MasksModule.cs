/*
 * Gives the mask module's operations their trace codes: state-object setup, mask properties and
 * actions, template and search handling, and client, order and case-file data. Each public field
 * is built once, when the type initializes, by the private Create helper. Create stamps the
 * domain, layer, inherited component and mask module onto a number. The numbers come in blocks
 * with unassigned gaps between them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Mögliche Op-Codes für <see cref="SaperionComponent.Module.SaperionMasks"/>
    /// </summary>
    public sealed class MasksModule : SaperionComponent
    {
        #region Constants

        /// <summary>
        /// Every code in this class carries this module, so the number alone separates one mask
        /// operation from another.
        /// </summary>
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionMasks;

        #endregion

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Tags are always None here, so two mask codes differ only in the number passed in.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Torderel, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        /// <summary>
        /// The first block runs from 1 to 5 and covers initializing and fetching mask state
        /// objects.
        /// </summary>
        public static readonly OPCode InitializeMaskStateObject = Create(1, OPCodeTags.None);
        public static readonly OPCode GetMaskStateObject = Create(2, OPCodeTags.None);
        public static readonly OPCode GetTopLevelHwndFromMask = Create(3, OPCodeTags.None);
        public static readonly OPCode InitializeMaskStateObjectFromMask = Create(4, OPCodeTags.None);
        public static readonly OPCode InitializeErledigerVorbelegungForMask = Create(5, OPCodeTags.None);
        /// <summary>
        /// Numbering starts again at 11, so the values 6 to 10 are left unassigned. The block up to
        /// 40 holds mask properties and actions.
        /// </summary>
        public static readonly OPCode Name = Create(11, OPCodeTags.None);
        public static readonly OPCode DbName = Create(12, OPCodeTags.None);
        public static readonly OPCode Type = Create(13, OPCodeTags.None);
        public static readonly OPCode Acl = Create(14, OPCodeTags.None);
        public static readonly OPCode Document = Create(15, OPCodeTags.None);
        public static readonly OPCode Controls = Create(16, OPCodeTags.None);
        public static readonly OPCode Selected = Create(17, OPCodeTags.None);
        public static readonly OPCode Cursor = Create(18, OPCodeTags.None);
        public static readonly OPCode Enable = Create(19, OPCodeTags.None);
        public static readonly OPCode FieldId = Create(20, OPCodeTags.None);
        public static readonly OPCode Forward = Create(21, OPCodeTags.None);
        public static readonly OPCode SelectTemplate = Create(22, OPCodeTags.None);
        public static readonly OPCode LoadTemplate = Create(23, OPCodeTags.None);
        public static readonly OPCode SaveTemplate = Create(24, OPCodeTags.None);
        public static readonly OPCode Ocr = Create(25, OPCodeTags.None);
        public static readonly OPCode Ok = Create(26, OPCodeTags.None);
        public static readonly OPCode Cancel = Create(27, OPCodeTags.None);
        public static readonly OPCode Ignore = Create(28, OPCodeTags.None);
        public static readonly OPCode PushButton = Create(29, OPCodeTags.None);
        public static readonly OPCode Recalc = Create(30, OPCodeTags.None);
        public static readonly OPCode RefreshList = Create(31, OPCodeTags.None);
        public static readonly OPCode SearchCursor = Create(32, OPCodeTags.None);
        public static readonly OPCode SearchSqlCursor = Create(33, OPCodeTags.None);
        public static readonly OPCode SetFocus = Create(34, OPCodeTags.None);
        public static readonly OPCode SetString = Create(35, OPCodeTags.None);
        public static readonly OPCode SearchSql = Create(36, OPCodeTags.None);
        public static readonly OPCode SetField = Create(37, OPCodeTags.None);
        public static readonly OPCode Field = Create(38, OPCodeTags.None);
        public static readonly OPCode Search = Create(39, OPCodeTags.None);
        public static readonly OPCode SaveAsXml = Create(40, OPCodeTags.None);
        /// <summary>
        /// The number 45 stands alone, and 41 to 44 are unassigned.
        /// </summary>
        public static readonly OPCode GetStateObjectViaControl = Create(45, OPCodeTags.None);
        /// <summary>
        /// The last block, 50 to 53, sets and reads client, order and case-file data, and 46 to 49
        /// are unassigned. New codes must avoid every value already taken.
        /// </summary>
        public static readonly OPCode SetClientData = Create(50, OPCodeTags.None);
        public static readonly OPCode SetOrderData = Create(51, OPCodeTags.None);
        public static readonly OPCode SetCaseFileData = Create(52, OPCodeTags.None);
        public static readonly OPCode GetClientData = Create(53, OPCodeTags.None);

        #endregion
    }
}
