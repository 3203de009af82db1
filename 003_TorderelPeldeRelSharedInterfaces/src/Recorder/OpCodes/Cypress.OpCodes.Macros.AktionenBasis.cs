/*
 * Defines the tracing code for the client shutdown action of the AktionenBasis macro module.
 * Create combines the shared tracing domain, product 9, component 4 and this module's value with a
 * code number. A code number therefore has to be unique only within this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    ///     Semicolon separated list of the recording code modules in Cypress.Macros.AktionenBasis.
    /// </summary>
    /// <remarks>
    /// remark for code generation: domain 0Fh=15 product 09h=9 component 4=4 module {reaming bits value in hex}
    /// </remarks>
    /// <generated>29.01.2016</generated>
    public sealed class AktionenBasisModule : CypressMacrosComponent
    {
        /// <summary>
        /// Module value that separates these codes from same-numbered codes in the sibling macro
        /// module classes.
        /// </summary>
        private const Module MODULE = Module.AktionenBasis;

        /// <summary>
        /// Variant with two parameters. Used for code generation.
        /// </summary>
        /// <param name="code">The new op code</param>
        /// <param name="tags">The tags of the new op code.</param>
        /// <returns>The created op code instance.</returns>
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            // Tags default to 0 when omitted. Every code here is built through this helper, so
            // changing an argument changes all of them at once.
            return new OPCode(TracingOpCodes.OPDomain, 9, 4, (int)MODULE, code, tags);
        }

        #region OPCodes for AktionenBasis

        /// <summary>
        ///     See Method: F_ShutdownClient
        /// </summary>
        /// <remarks>
        ///     Not. 11.03.2008
        /// </remarks>
        public static readonly OPCode F_ShutdownClient = Create(0x01, OPCodeTags.None);

        #endregion

        #region Constructor

        #endregion

        #region Methods

        #endregion
    }
}
