/*
 * Declares the operation codes for writing document content to files, from whole-content writes
 * and recursive saves down to single files and path creation. Each code is built with component
 * Saperion (3) and module SaperionDocumentContentWriter.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class DocumentContenWriter : SaperionComponent
    {
        private const Module MODULE = Module.SaperionDocumentContentWriter;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Dms, (int)Application.Dms, (int)Component.Saperion, (int)MODULE, code, tags);
        }

        /// <summary>
        /// This field has the same name as DocumentAccess.WriteDocumentContentToDisk (code 4) but
        /// is a separate code, because the module part differs.
        /// </summary>
        public static readonly OPCode WriteDocumentContentToDisk = Create(1);
        public static readonly OPCode CreateFlatFileList = Create(2);
        public static readonly OPCode GetAllFileNamesFromDirectory = Create(3);
        public static readonly OPCode SaveDocumentRecursive = Create(4);

        public static readonly OPCode WriteFileToDirectory = Create(5);
        public static readonly OPCode EnsurePathExists = Create(6);
    }
}
