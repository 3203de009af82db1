/*
 * Trace op codes for the program module of the master-data transfer component. Create joins the
 * component constant from the base class, Module.Program (1 by enum order) and a per-method code.
 * Main is the only code defined so far.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes
{
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Represents Opcodes of the program module of the MasterDataTransfer component.
    /// </summary>
    public sealed class ProgramModule : MasterDataTransferComponent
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
            // Only the code and tags change between fields; the domain, the fixed value, the
            // component and the module are the same for every op code in this class.
            return new OPCode(
                OPDomain.F3Developing,
                9,
                (int)COMPONENT,
                (int)MODULE,
                code,
                tags);
        }

        /// <summary>
        /// OPC for the Program class, Main
        /// </summary>
        public static readonly OPCode Main = Create(1);
    }    
}
