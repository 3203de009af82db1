/*
 * Reads and writes the system row of the DMS data model (SYS_TORDEREL).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface ISysTorderelPersistenceService
    {
        ISysTorderel GetSysTorderel();

        void UpdateSysTorderel(ISysTorderel sysTorderel);

        void UpdateCaseFileSyncDate(DateTime caseFileSyncDate);
    }
}
