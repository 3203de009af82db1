/*
 * Reads companies (records "Company") with the structures listed below each one (Branch,
 * SubjectGroup, CostCentre records) from the master-data service.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// Registered as the ICompanyDataProvider service. The structures below a company reach its
    /// collections because MasterDataSource.Fill maps Branch, SubjectGroup and CostCentre child
    /// records onto the company's collection properties.
    /// </summary>
    [Service(typeof(ICompanyDataProvider))]
    public sealed class CompanyDataProvider : ICompanyDataProvider
    {
        public IEnumerable<ICompany> GetAllCompaniesAndStructures()
        {
            return Companies(null);
        }

        public ICompany GetCompanyAndStructuresByGuid(Guid companyGuid, TransferCompanyStructureColumns columns)
        {
            // Returns null when no company has this Guid, and the first match when several do.
            return Companies(MasterDataSource.Filter("Guid", companyGuid)).FirstOrDefault();
        }

        public ICompany GetCompanyAndStructuresByNumber(string companyNumber, TransferCompanyStructureColumns columns)
        {
            return Companies(MasterDataSource.Filter("Number", companyNumber)).FirstOrDefault();
        }

        /// <summary>
        /// It is internal so that IdGuidMappingDataProvider.GetCompanies can use the same reading.
        /// A null filter reads every Company record, including nested ones, because Records
        /// searches all descendants.
        /// </summary>
        internal static IList<ICompany> Companies(string filter)
        {
            return MasterDataSource.Records("Company", filter).Select(MasterDataSource.Dto<ICompany>).ToList();
        }
    }
}
