/*
 * Reads and writes the cost centres (N_KZL_KST) of the companies; saving updates the row or adds it.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(ICostCentrePersistenceService))]
    public sealed class CostCentrePersistenceService : ICostCentrePersistenceService
    {
        private readonly DmsDataModelAccess<ICostCentre> _costCentres = new DmsDataModelAccess<ICostCentre>();

        public ICostCentre GetCostCentre(Expression<Func<ICostCentre, bool>> filter)
        {
            return _costCentres.ReadSingle(filter);
        }

        public ICostCentre GetCostCentreById(string costCentreId)
        {
            // Unlike the company lookup, the identifier here is a string and is sent as a string
            // parameter.
            return _costCentres.ReadWhere(_costCentres.Column("Identifier"), costCentreId).FirstOrDefault();
        }

        public ICostCentre GetCostCentreByGuid(Guid costCentreGuid)
        {
            // The match is made on parsed GUIDs after reading every cost-centre row.
            return _costCentres.ReadByGuid(costCentreGuid);
        }

        public void InsertCostCentre(ICostCentre costCentre)
        {
            // Always inserts, even when a row with the same key exists.
            _costCentres.Insert(costCentre);
        }

        public void SaveCostCentre(ICostCentre costCentre)
        {
            // Save first updates by SYSROWID. If no row is written, it inserts and keeps the DTO's
            // row id if one is set, for example an id taken from another database.
            _costCentres.Save(costCentre);
        }
    }
}
