/*
 * The office-integration use cases; one runs at a time across all Office processes.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum OiUseCase
    {
        None,
        FileOpen,
        FileNew,
        FileArchive,
        FileAdd,
        FileCheckIn,
        FileInsertLink,
        ArchiveNewDocument,
        AddToDocument,
        AddMailToDocument,
        LetterSave
    }
}
