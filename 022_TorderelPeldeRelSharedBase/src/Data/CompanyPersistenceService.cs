/*
 * Reads and writes the companies (N_KZL_UNTERNEHMEN); filling a company's structures reads the
 * branches, subject groups and cost centres that refer to it.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registers the service under ICompanyPersistenceService; the reads and writes all go through
    /// the one table access in the field below.
    /// </summary>
    [DmsService(typeof(ICompanyPersistenceService))]
    public sealed class CompanyPersistenceService : ICompanyPersistenceService
    {
        private readonly DmsDataModelAccess<ICompany> _companies = new DmsDataModelAccess<ICompany>();

        public ICompany GetCompany(Expression<Func<ICompany, bool>> filter)
        {
            // ReadSingle reads every company row, builds a DTO of each and gives the first one
            // that satisfies the compiled filter, or null when none does.
            return _companies.ReadSingle(filter);
        }

        public ICompany GetCompanyById(int companyId)
        {
            // The Identifier column is compared in SQL as parameter @p0. If several rows match,
            // the first row the reader returns is taken.
            return _companies.ReadWhere(_companies.Column("Identifier"), companyId).FirstOrDefault();
        }

        public ICompany GetCompanyByGuid(Guid companyGuid)
        {
            // The stored value and the wanted GUID are both parsed first, so they still match when
            // written in a different notation, for example braces or upper case.
            return _companies.ReadByGuid(companyGuid);
        }

        public ICompany FillStructures(ICompany company)
        {
            // A null company is handed back as it is, with nothing read.
            if (company != null)
            {
                // Each list is read on its own connection. A branch without a Company throws
                // NullReferenceException inside the filter, and the read treats that as no match.
                company.Branches = new DmsDataModelAccess<IBranch>().Read(branch => branch.Company.Identifier == company.Identifier).ToList();
                company.SubjectGroups = new DmsDataModelAccess<ISubjectGroup>().Read(subjectGroup => subjectGroup.Company.Identifier == company.Identifier).ToList();
                company.CostCentres = new DmsDataModelAccess<ICostCentre>().Read(costCentre => costCentre.Company.Identifier == company.Identifier).ToList();
            }

            return company;
        }

        public void InsertCompany(ICompany company)
        {
            // Insert stamps the time and the user, and sets a new row id unless one is already
            // there.
            _companies.Insert(company);
        }

        public void UpdateCompany(ICompany company)
        {
            // The row is found by its SYSROWID. The count of rows written is dropped, so nothing
            // is inserted when no row matches.
            _companies.Update(company);
        }
    }
}
