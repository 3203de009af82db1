/*
 * Reads and writes the units of the DMS data model (N_RA_REFERAT).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IUnitPersistenceService
    {
        IUnit GetUnitByNumber(int unitNumber);

        void InsertUnit(IUnit unit);

        void UpdateUnit(IUnit unit);

        void DeleteDuplicateUnitsByNumber();
    }
}
