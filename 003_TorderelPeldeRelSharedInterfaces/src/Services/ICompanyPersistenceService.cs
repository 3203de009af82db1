/*
 * Reads and writes the companies of the DMS data model (N_KZL_UNTERNEHMEN).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface ICompanyPersistenceService
    {
        /// <summary>
        /// Takes an expression tree rather than a compiled delegate, so the implementation can
        /// inspect the filter instead of only running it.
        /// </summary>
        ICompany GetCompany(Expression<Func<ICompany, bool>> filter);

        ICompany GetCompanyById(int companyId);

        ICompany GetCompanyByGuid(Guid companyGuid);

        /// <summary>
        /// Returns an ICompany, so callers should use the returned object rather than rely on the
        /// argument having been changed.
        /// </summary>
        ICompany FillStructures(ICompany company);

        void InsertCompany(ICompany company);

        void UpdateCompany(ICompany company);
    }
}
