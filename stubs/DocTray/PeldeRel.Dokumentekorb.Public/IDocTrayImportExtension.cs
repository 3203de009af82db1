// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): a plug-in's import folders.
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IDocTrayImportExtension
    {
        IList<ImportFolderDefinition> GetPlugInImportFolders();
    }
}
