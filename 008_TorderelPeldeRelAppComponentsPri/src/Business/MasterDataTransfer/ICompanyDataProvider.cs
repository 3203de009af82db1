/*
 * Reads companies with their structures (branches, subject groups, cost centres) from the
 * master-data source.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface ICompanyDataProvider
    {
        IEnumerable<ICompany> GetAllCompaniesAndStructures();

        ICompany GetCompanyAndStructuresByGuid(Guid companyGuid, TransferCompanyStructureColumns columns);

        ICompany GetCompanyAndStructuresByNumber(string companyNumber, TransferCompanyStructureColumns columns);
    }
}
