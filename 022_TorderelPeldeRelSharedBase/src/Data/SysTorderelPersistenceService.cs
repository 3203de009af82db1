/*
 * Reads and writes the system row of the data model (SYS_TORDEREL), which holds one row.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the ISysTorderelPersistenceService over the SYS_TORDEREL access. Other
    /// services read settings from this row; for example, GetAdvocateDefault reads the placeholder
    /// year number from it.
    /// </summary>
    [DmsService(typeof(ISysTorderelPersistenceService))]
    public sealed class SysTorderelPersistenceService : ISysTorderelPersistenceService
    {
        private readonly DmsDataModelAccess<ISysTorderel> _sysTorderel = new DmsDataModelAccess<ISysTorderel>();

        /// <summary>
        /// Takes the first row read, or null when the table is empty. Callers such as
        /// OrderPersistenceService.GetAdvocateDefault check for that null.
        /// </summary>
        public ISysTorderel GetSysTorderel()
        {
            return _sysTorderel.Read().FirstOrDefault();
        }

        public void UpdateSysTorderel(ISysTorderel sysTorderel)
        {
            _sysTorderel.Update(sysTorderel, null);
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so it sets CaseFileSyncDate on every row, which is the
        /// system row when the table holds one. On an empty table nothing is written and no row is
        /// added.
        /// </summary>
        public void UpdateCaseFileSyncDate(DateTime caseFileSyncDate)
        {
            _sysTorderel.Execute(string.Format("UPDATE {0} SET {1} = @p0", DmsDataModelMapping.Quote(_sysTorderel.TableName),
                DmsDataModelMapping.Quote(_sysTorderel.Column("CaseFileSyncDate"))), caseFileSyncDate);
        }
    }
}
