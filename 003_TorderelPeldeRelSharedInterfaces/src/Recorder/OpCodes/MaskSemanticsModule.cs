/*
 * Gives the mask-semantics operations their trace codes. The private Create helper builds each
 * field once, when the type initializes, from the domain, layer, inherited component and the
 * mask-semantics module. The numbers fall into three blocks: 1 to 4, 11 to 14, and 21 to 31. Both
 * GetContextContainer here and ContextContainerServiceModule's GetContextContainer use code 2 or
 * 12, but their different modules keep the tuples distinct.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// The only comment on this class is its overview, because it has no summary of its own.
    /// </summary>
    public sealed class MaskSemanticsModule : SaperionComponent
    {
        #region Constants

        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionMaskSemantics;

        #endregion

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.Torderel, (int)MODULE, code, tags);
        }

        #region Op-Code Definitions

        /// <summary>
        /// The block from 1 to 4 holds the semantic checks themselves.
        /// </summary>
        public static readonly OPCode PerformErledigerSemantic = Create(1, OPCodeTags.None);
        public static readonly OPCode SetErledigerByFieldType = Create(2, OPCodeTags.None);
        public static readonly OPCode CheckErledigerFormatRule = Create(3, OPCodeTags.None);
        public static readonly OPCode MaskHasErledigerVorbelegung = Create(4, OPCodeTags.None);
        /// <summary>
        /// The block from 11 to 14 covers execution, context-container access and task scheduling,
        /// and 5 to 10 are unassigned.
        /// </summary>
        public static readonly OPCode Execute = Create(11, OPCodeTags.None);
        public static readonly OPCode GetContextContainer = Create(12, OPCodeTags.None);
        public static readonly OPCode TriggerPerformErledigerSemantic = Create(13, OPCodeTags.None);
        public static readonly OPCode GetTaskSchedulerForCurrentContext = Create(14, OPCodeTags.None);
        /// <summary>
        /// The block from 21 to 31 holds the lookups and executions by client, order and law file,
        /// three numbers each, plus a lookup of a user by clerk number.
        /// </summary>
        public static readonly OPCode GetNecessaryActions = Create(21, OPCodeTags.None);
        public static readonly OPCode ExecuteSemanticForMaskByClient = Create(22, OPCodeTags.None);
        public static readonly OPCode DeleteClientInfo = Create(23, OPCodeTags.None);
        public static readonly OPCode GetClientById = Create(24, OPCodeTags.None);
        public static readonly OPCode ExecuteSemanticForMaskByOrder = Create(25, OPCodeTags.None);
        public static readonly OPCode DeleteOrderInfo = Create(26, OPCodeTags.None);
        public static readonly OPCode GetOrderById = Create(27, OPCodeTags.None);
        public static readonly OPCode ExecuteSemanticForMaskByLawfile = Create(28, OPCodeTags.None);
        public static readonly OPCode DeleteLawfileInfo = Create(29, OPCodeTags.None);
        public static readonly OPCode GetLawfileById = Create(30, OPCodeTags.None);
        public static readonly OPCode GetUserByClerkNumber = Create(31, OPCodeTags.None);

        #endregion
    }
}
