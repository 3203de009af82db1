/*
 * Lists tracing codes for the DtBenachrichtigung macro module: startup, shutdown, handling of user
 * actions, and a marker for a 32-bit part running in a 64-bit context. The codes are numbered 0x01
 * to 0x04. Unlike its siblings, the class name has no Module suffix, so callers refer to it as
 * DtBenachrichtigung. Create adds the shared domain, product 9 and component 4 to every code.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    ///     Semicolon separated list of the recording code modules in Cypress.Macros.DtBenachrichtigung.
    /// </summary>
    /// <remarks>
    /// remark for code generation: domain 0Fh=15 product 09h=9 component 4=4 module {reaming bits value in hex}
    /// </remarks>
    /// <generated>29.01.2016</generated>
    public sealed class DtBenachrichtigung : CypressMacrosComponent
    {
        /// <summary>
        /// The enum value and the class name match. The value, not the name, is what ends up in
        /// each code.
        /// </summary>
        private const Module MODULE = Module.DtBenachrichtigung;

        /// <summary>
        /// Variant with two parameters. Used for code generation.
        /// </summary>
        /// <param name="code">The new op code</param>
        /// <param name="tags">The tags of the new op code.</param>
        /// <returns>The created op code instance.</returns>
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            // Every static field below is initialised through this call, in declaration order,
            // when the class is first used.
            return new OPCode(TracingOpCodes.OPDomain, 9, 4, (int)MODULE, code, tags);
        }

        #region OPCodes for DtBenachrichtigung

        /// <summary>
        ///     Übermitteln der Systeminformationen an den WebService des Dienstes
        /// </summary>
        /// <remarks>
        ///     26.02.2008
        /// </remarks>
        public static readonly OPCode Startup = Create(0x01, OPCodeTags.None);

        /// <summary>
        ///     Funktionsende
        /// </summary>
        /// <remarks>
        ///     26.02.2008
        /// </remarks>
        public static readonly OPCode Shutdown = Create(0x02, OPCodeTags.None);

        /// <summary>
        ///     Handling von Useraktionen
        /// </summary>
        /// <remarks>
        ///     26.02.2008
        /// </remarks>
        public static readonly OPCode UserAction = Create(0x03, OPCodeTags.None);

        /// <summary>
        ///     Funktion beschreibt, dass ein 32bit base (DMS) innerhalb eines 64 Bit Kontextes läuft.
        /// </summary>
        /// <remarks>
        ///     09.09.2008
        /// </remarks>
        public static readonly OPCode RunningInArchie32 = Create(0x04, OPCodeTags.None);

        #endregion

        #region Constructor

        #endregion

        #region Methods

        #endregion
    }
}
