/*
 * Declares a single operation that writes a native document's content to disk under a given path
 * and returns a sequence of strings.
 */
using System.Collections.Generic;
namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    /// <summary>
    /// Responsible for writing the document file.
    /// </summary>
    public interface IDmsDocumentContentWriter
    {
        IEnumerable<string> WriteDocumentContentToDisk(IDocument saperionDocument, string path);
    }
}
