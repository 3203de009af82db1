/*
 * Holds the tracing codes for the initialisation and program end steps of the Basisfunktionen
 * macro module, numbered 0x01 and 0x02. Create fixes the domain, product 9 and component 4 for
 * both, leaving only the module value and the number to tell codes apart.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    ///     Semicolon separated list of the recording code modules in Cypress.Macros.Basisfunktionen.cs.
    /// </summary>
    /// <remarks>
    /// remark for code generation: domain 0Fh=15 product 09h=9 component 4=4 module {reaming bits value in hex}
    /// </remarks>
    /// <generated>29.01.2016</generated>
    public sealed class BasisfunktionenModule : CypressMacrosComponent
    {
        /// <summary>
        /// Cast to int inside Create. It is the only argument that differs from the other macro
        /// module classes.
        /// </summary>
        private const Module MODULE = Module.Basisfunktionen;

        /// <summary>
        /// Variant with two parameters. Used for code generation.
        /// </summary>
        /// <param name="code">The new op code</param>
        /// <param name="tags">The tags of the new op code.</param>
        /// <returns>The created op code instance.</returns>
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            // Built the same way as in the sibling modules; only MODULE and the given number vary.
            return new OPCode(TracingOpCodes.OPDomain, 9, 4, (int)MODULE, code, tags);
        }

        #region OPCodes for Basisfunktionen

        /// <summary>
        ///     See Method: Init
        /// </summary>
        /// <remarks>
        ///     Not. 11.03.2008
        /// </remarks>
        public static readonly OPCode Init = Create(0x01, OPCodeTags.None);

        /// <summary>
        ///     See Method: Programmende
        /// </summary>
        /// <remarks>
        ///     Not. 11.03.2008
        /// </remarks>
        public static readonly OPCode Programmende = Create(0x02, OPCodeTags.None);

        #endregion

        #region Constructor

        #endregion

        #region Methods

        #endregion
    }
}
