/*
 * Provides tracing codes for three document processing steps of the AnalyzeDocuments macro module:
 * writing metadata, deleting documents and saving the origin document. Create builds each code
 * from the common tracing domain, fixed product 9 and component 4, this module's value, and a
 * running number from 0x01 to 0x03.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    ///     Semicolon separated list of the recording code modules in Cypress.Macros.AnalyzeDocuments.
    /// </summary>
    /// <remarks>
    /// remark for code generation: domain 0Fh=15 product 09h=9 component 4=4 module {reaming bits value in hex}
    /// </remarks>
    /// <generated>29.01.2016</generated>
    public sealed class AnalyzeDocumentsModule : CypressMacrosComponent
    {
        /// <summary>
        /// Passed into every OPCode built below, so changing it moves all three codes to another
        /// module.
        /// </summary>
        private const Module MODULE = Module.AnalyzeDocuments;

        /// <summary>
        /// Variant with two parameters. Used for code generation.
        /// </summary>
        /// <param name="code">The new op code</param>
        /// <param name="tags">The tags of the new op code.</param>
        /// <returns>The created op code instance.</returns>
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            // All other arguments are the same for every code in this class, so the numbers must
            // stay unique here. The next free number is 0x04.
            return new OPCode(TracingOpCodes.OPDomain, 9, 4, (int)MODULE, code, tags);
        }

        #region OPCodes for ANALYZE Functions

        /// <summary>
        ///     See Method: ProcessWriteMetaData
        /// </summary>
        /// <remarks>
        ///     not. 02.10.2009
        /// </remarks>
        public static readonly OPCode ProcessWriteMetaData = Create(0x01, OPCodeTags.None);

        /// <summary>
        ///     See Method: ProcessDeleteDocuments
        /// </summary>
        /// <remarks>
        ///     not. 02.10.2009
        /// </remarks>
        public static readonly OPCode ProcessDeleteDocuments = Create(0x02, OPCodeTags.None);

        /// <summary>
        ///     See Method: ProcessSaveOriginDocument
        /// </summary>
        /// <remarks>
        ///     not. 02.10.2009
        /// </remarks>
        public static readonly OPCode ProcessSaveOriginDocument = Create(0x03, OPCodeTags.None);

        #endregion

        #region Constructor

        #endregion

        #region Methods

        #endregion
    }
}
