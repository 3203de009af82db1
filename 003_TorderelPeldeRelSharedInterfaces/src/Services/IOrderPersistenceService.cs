/*
 * Reads and writes the orders of the DMS data model (N_AUFTRAG).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IOrderPersistenceService
    {
        IOrder GetOrder(Expression<Func<IOrder, bool>> filter);

        /// <summary>
        /// Orders are found by a year-number string, not by an int id or a Guid as clients and
        /// companies are.
        /// </summary>
        IOrder GetOrderByYearNumber(string yearNumber);

        IOrder GetAdvocateDefault();

        void InsertOrder(IOrder order);

        void UpdateOrder(IOrder order);

        void SaveOrders(string ordersXml, string modifyUser);

        /// <summary>
        /// These refresh pairs take one client, company or case file each, or, in the parameterless
        /// form, no argument; the client and company pairs have the same shape as those of
        /// IClientPersistenceService and IEmployeePersistenceService.
        /// </summary>
        void RefreshRedundantRelationClient(IClient client);

        void RefreshRedundantRelationClients();

        void RefreshRedundantRelationCompanyAndStructures(ICompany company);

        void RefreshRedundantRelationCompaniesAndStructures();

        void RefreshRelationToCaseFile(ICaseFile caseFile);

        void RefreshRelationToCaseFiles();
    }
}
