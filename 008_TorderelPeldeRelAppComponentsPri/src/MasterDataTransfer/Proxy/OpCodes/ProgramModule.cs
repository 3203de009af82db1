/*
 * Trace op codes for the program module of the master-data transfer proxy. Each public field is
 * built once by Create from its own per-method code, combined with constants shared by the whole
 * class. The component comes from the base class and the module is Module.Program, which is 1 by
 * enum order. So Program, Main and Start differ only in their codes 1, 2 and 3.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.Proxy.OpCodes
{
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Represents Opcodes of the program module of the MasterDataTransfer proxy component.
    /// </summary>
    public sealed class ProgramModule : MasterDataTransferProxyComponent
    {
        /// <summary>
        /// Defines the module of OP-codes.
        /// </summary>
        private const Module MODULE = Module.Program;

        /// <summary>
        /// Creates an OPC with OPCodeTags
        /// </summary>
        /// <param name="code">code for complete OPCode</param>
        /// <param name="tags">tags to set</param>
        /// <returns>created OPCode</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Argument order is domain, fixed value, component, module, code and tags. Only code
            // and tags vary per field, and every field here keeps the default of no tags.
            return new OPCode(
                OPDomain.F3Developing,
                9,
                (int)COMPONENT,
                (int)MODULE,
                code,
                tags);
        }

        /// <summary>
        /// OPC for the Program class, Constructor
        /// </summary>
        public static readonly OPCode Program = Create(1);
        /// <summary>
        /// OPC for the Program class, Main()
        /// </summary>
        public static readonly OPCode Main = Create(2);
        /// <summary>
        /// OPC for the Program class, Start()
        /// </summary>
        public static readonly OPCode Start = Create(3);
    }
}
