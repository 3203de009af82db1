/*
 * Reads and writes the cost centres of the DMS data model (N_KZL_KST).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface ICostCentrePersistenceService
    {
        ICostCentre GetCostCentre(Expression<Func<ICostCentre, bool>> filter);

        ICostCentre GetCostCentreById(string costCentreId);

        ICostCentre GetCostCentreByGuid(Guid costCentreGuid);

        void InsertCostCentre(ICostCentre costCentre);

        void SaveCostCentre(ICostCentre costCentre);
    }
}
