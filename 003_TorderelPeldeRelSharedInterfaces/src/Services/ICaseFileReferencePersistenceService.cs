/*
 * Reads and writes the case file references of the DMS data model (N_RA_GER_AZ).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface ICaseFileReferencePersistenceService
    {
        ICaseFileReference GetCaseFileReferenceByNumberReference(string numberReference);

        void InsertCaseFileReference(ICaseFileReference caseFileReference);

        void UpdateCaseFileReference(ICaseFileReference caseFileReference);
    }
}
