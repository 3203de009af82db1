/*
 * Gives a new DMS document its native archive document, so that files can be put into it and it
 * can be stored.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using DomainModel;

    public interface IDmsNativeDocumentComposer
    {
        void CreateNewNativeDocument(IDmsDocument dmsDocument);
    }
}
