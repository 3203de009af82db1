// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): what the tray does with a file
// it imports from an import folder.
namespace PeldeRel.Dokumentekorb.Public
{
    public enum ImportBehavior
    {
        LeaveOriginalDocumentsUntouched,
        MoveOriginalDocuments
    }
}
