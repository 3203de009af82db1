/*
 * Reads and writes the case file references (N_RA_GER_AZ).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(ICaseFileReferencePersistenceService))]
    public sealed class CaseFileReferencePersistenceService : ICaseFileReferencePersistenceService
    {
        private readonly DmsDataModelAccess<ICaseFileReference> _references = new DmsDataModelAccess<ICaseFileReference>();

        public ICaseFileReference GetCaseFileReferenceByNumberReference(string numberReference)
        {
            // Filters on the column mapped to NumberReference; FirstOrDefault returns null when no
            // reference matches and only the first one when several do.
            return _references.ReadWhere(_references.Column("NumberReference"), numberReference).FirstOrDefault();
        }

        public void InsertCaseFileReference(ICaseFileReference caseFileReference)
        {
            _references.Insert(caseFileReference);
        }

        public void UpdateCaseFileReference(ICaseFileReference caseFileReference)
        {
            _references.Update(caseFileReference);
        }
    }
}
