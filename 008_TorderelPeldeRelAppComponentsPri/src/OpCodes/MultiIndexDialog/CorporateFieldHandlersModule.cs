/*
 * Trace op codes for the customer-specific field handlers, built through Create with module
 * CorporateFieldHandlers. That module is 5 by its position in the micropart Module enum. Codes 1–8
 * cover the deb-cred handlers: initial editing info, value groups, data lookup, number, name and
 * alternate-number strategies, dependent fields and new groups. Codes 10–16 cover the matching
 * commodity handlers. Each code must stay unique within this module, since the component and
 * module parts are the same for all of them.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog
{
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Represents Opcodes within the scope of the CorporateFieldHandlers module.
    /// </summary>
    public sealed class CorporateFieldHandlersModule : MicropartsComponent
    {
        /// <summary>
        /// "CorporateFieldHandlers" as <see cref="Module"/>
        /// </summary>
        private const Module MODULE = Module.CorporateFieldHandlers;

        #region Constant OPCode-Definitions

        /// <summary>
        /// Create takes its component and module from constants, so each field below differs only
        /// in the code it passes and the default tags.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // For example, FillCommodityData produces domain, fixed value, Micropart component,
            // module 5 and code 10, with no tags. GetDebCredData produces the same values except
            // code 3.
            return new OPCode(
                OPDomain.F3Developing,
                9,
                (int)COMPONENT,
                (int)MODULE,
                code,
                tags);
        }

        #region FieldHandlers

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode DebCredGetInitialEditingInfo = Create(1);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode DebCredGetValueFieldGroup = Create(2);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode GetDebCredData = Create(3);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode ExecuteDebKredNrStrategy = Create(4);
        
        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode ExecuteDebKredBezStrategy = Create(5);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode ExecuteDebKredAbwNrStrategy = Create(6);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode AddDependentDebCredField = Create(7);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode CreateNewFieldDebCredGroup = Create(8);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode FillCommodityData = Create(10);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode AddDependentCommodityField = Create(11);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode ExecuteCommodityNameStrategy = Create(12);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode ExecuteCommodityNumberStrategy = Create(13);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode CreateNewFieldCommodityGroup = Create(14);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode CommodityGetInitialEditingInfo = Create(15);

        /// <summary>
        /// OPC for the FieldHandlers.
        /// </summary>
        public static readonly OPCode CommodityGetValueFieldGroup = Create(16);
        #endregion
        #endregion
    }
}
