/*
 * The name of a use case as the messages show it.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions
{
    using AppComponents.Interfaces.OfficeIntegration;

    public static class OiUseCaseExtensions
    {
        public static string GetUseCaseName(this OiUseCase useCase)
        {
            // Pairs of use cases share a text: FileArchive and ArchiveNewDocument both give
            // "Dokument archivieren", FileAdd and AddToDocument both "Zu Dokument hinzufügen". Any
            // value not listed falls back to its enum identifier through ToString.
            switch (useCase)
            {
                case OiUseCase.FileOpen: return "Dokument öffnen";
                case OiUseCase.FileNew: return "Neues Dokument archivieren";
                case OiUseCase.FileArchive:
                case OiUseCase.ArchiveNewDocument: return "Dokument archivieren";
                case OiUseCase.FileAdd:
                case OiUseCase.AddToDocument: return "Zu Dokument hinzufügen";
                case OiUseCase.AddMailToDocument: return "E-Mail zu Dokument hinzufügen";
                case OiUseCase.FileCheckIn: return "Dokument einchecken";
                case OiUseCase.FileInsertLink: return "Verknüpfung einfügen";
                default: return useCase.ToString();
            }
        }
    }
}
