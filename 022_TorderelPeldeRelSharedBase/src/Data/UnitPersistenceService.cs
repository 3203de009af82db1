/*
 * Reads and writes the units (N_RA_REFERAT); of several units with one number only the first
 * stored row stays.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the IUnitPersistenceService over the N_RA_REFERAT access. Units are found by
    /// their number.
    /// </summary>
    [DmsService(typeof(IUnitPersistenceService))]
    public sealed class UnitPersistenceService : IUnitPersistenceService
    {
        private readonly DmsDataModelAccess<IUnit> _units = new DmsDataModelAccess<IUnit>();

        /// <summary>
        /// Compares Number as an int. It returns the first match, or null when there is none.
        /// </summary>
        public IUnit GetUnitByNumber(int unitNumber)
        {
            return _units.ReadWhere(_units.Column("Number"), unitNumber).FirstOrDefault();
        }

        public void InsertUnit(IUnit unit)
        {
            _units.Insert(unit);
        }

        public void UpdateUnit(IUnit unit)
        {
            _units.Update(unit);
        }

        /// <summary>
        /// This DELETE ... USING self-join on ctid is PostgreSQL syntax. For each Number it keeps
        /// the row with the lowest ctid. For example, with Number 5 at ctids (0,1), (0,4) and
        /// (1,2), the last two each have a lower partner and are deleted, while (0,1) stays. Rows
        /// with a null Number never match = and are all kept.
        /// </summary>
        public void DeleteDuplicateUnitsByNumber()
        {
            string table = DmsDataModelMapping.Quote(_units.TableName);
            string number = DmsDataModelMapping.Quote(_units.Column("Number"));
            _units.Execute(string.Format("DELETE FROM {0} a USING {0} b WHERE a.{1} = b.{1} AND a.ctid > b.ctid", table, number));
        }
    }
}
