/*
 * Reads and writes the branches of the DMS data model (N_KZL_NL).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IBranchPersistenceService
    {
        IBranch GetBranch(Expression<Func<IBranch, bool>> filter);

        IBranch GetBranchById(string branchId);

        IBranch GetBranchByGuid(Guid branchGuid);

        void InsertBranch(IBranch branch);

        void SaveBranch(IBranch branch);

        void DeleteGuidForBranchMissingCompany();
    }
}
