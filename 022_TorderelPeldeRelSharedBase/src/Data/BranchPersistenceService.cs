/*
 * Reads and writes the branches (N_KZL_NL) of the companies; saving updates the row or adds it.
 * A branch whose company is missing loses its GUID.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(IBranchPersistenceService))]
    public sealed class BranchPersistenceService : IBranchPersistenceService
    {
        private readonly DmsDataModelAccess<IBranch> _branches = new DmsDataModelAccess<IBranch>();

        public IBranch GetBranch(Expression<Func<IBranch, bool>> filter)
        {
            return _branches.ReadSingle(filter);
        }

        public IBranch GetBranchById(string branchId)
        {
            // Filters on the column mapped to Identifier; a branch id with no row gives null
            // rather than an exception.
            return _branches.ReadWhere(_branches.Column("Identifier"), branchId).FirstOrDefault();
        }

        public IBranch GetBranchByGuid(Guid branchGuid)
        {
            return _branches.ReadByGuid(branchGuid);
        }

        public void InsertBranch(IBranch branch)
        {
            _branches.Insert(branch);
        }

        public void SaveBranch(IBranch branch)
        {
            _branches.Save(branch);
        }

        public void DeleteGuidForBranchMissingCompany()
        {
            // This access object is used only for the company table's name and its Identifier
            // column in the statement below.
            var companies = new DmsDataModelAccess<ICompany>();
            // Takes the first foreign key column from the mapping attribute on the Company
            // property of the branch DTO class; First throws if that property has no such
            // attribute, and the index throws if the attribute lists no keys.
            string foreignKey = DmsDataModelMapping.GetDtoClass(typeof(IBranch)).GetProperty("Company")
                .GetCustomAttributes(typeof(PrivateInterfaces.DmsDataModelMappingsAttribute), true).Cast<PrivateInterfaces.DmsDataModelMappingsAttribute>().First().ForeignKeys[0];
            // The statement clears the GUID of each branch whose company key is NULL or not among
            // the company identifiers. The IS NOT NULL in the subquery is needed: NOT IN against a
            // list that holds a NULL is never true, so without it no branch would be updated.
            string sql = string.Format("UPDATE {0} SET {1} = NULL WHERE {2} IS NULL OR {2} NOT IN (SELECT {3} FROM {4} WHERE {3} IS NOT NULL)",
                DmsDataModelMapping.Quote(_branches.TableName), DmsDataModelMapping.Quote(_branches.Column("Guid")), DmsDataModelMapping.Quote(foreignKey),
                DmsDataModelMapping.Quote(companies.Column("Identifier")), DmsDataModelMapping.Quote(companies.TableName));
            // Every name in the statement comes from the mapping and goes through Quote; no values
            // are passed as parameters.
            _branches.Execute(sql);
        }
    }
}
