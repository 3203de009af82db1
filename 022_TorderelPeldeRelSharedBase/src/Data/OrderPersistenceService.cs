/*
 * Reads and writes the orders (N_AUFTRAG). The advocate default order is the placeholder order
 * that SYS_TORDEREL names. An order carries the number of the case file that refers to it.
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
    /// Registered as the IOrderPersistenceService over the N_AUFTRAG access. The redundant-relation
    /// methods hand that access to DmsDataModelRelations, while the case-file relation is written
    /// with a direct UPDATE.
    /// </summary>
    [DmsService(typeof(IOrderPersistenceService))]
    public sealed class OrderPersistenceService : IOrderPersistenceService
    {
        private readonly DmsDataModelAccess<IOrder> _orders = new DmsDataModelAccess<IOrder>();

        public IOrder GetOrder(Expression<Func<IOrder, bool>> filter)
        {
            return _orders.ReadSingle(filter);
        }

        /// <summary>
        /// Compares the YearNumber column exactly. If several orders share a year number, the first
        /// one the access returns is used; if there is no match, the result is null.
        /// </summary>
        public IOrder GetOrderByYearNumber(string yearNumber)
        {
            return _orders.ReadWhere(_orders.Column("YearNumber"), yearNumber).FirstOrDefault();
        }

        /// <summary>
        /// If there is no system row, or its PlaceholderOrderYearNumber is empty, the result is
        /// null and no order is queried. Otherwise it returns the order with that year number, or
        /// null if that order does not exist.
        /// </summary>
        public IOrder GetAdvocateDefault()
        {
            ISysTorderel sysTorderel = DmsServiceProvider.GetService<ISysTorderelPersistenceService>().GetSysTorderel();
            return sysTorderel == null || string.IsNullOrEmpty(sysTorderel.PlaceholderOrderYearNumber) ? null : GetOrderByYearNumber(sysTorderel.PlaceholderOrderYearNumber);
        }

        public void InsertOrder(IOrder order)
        {
            _orders.Insert(order);
        }

        public void UpdateOrder(IOrder order)
        {
            _orders.Update(order);
        }

        public void SaveOrders(string ordersXml, string modifyUser)
        {
            _orders.SaveXml(ordersXml, modifyUser, "Guid");
        }

        public void RefreshRedundantRelationClient(IClient client)
        {
            DmsDataModelRelations.Refresh(_orders, typeof(IClient), new object[] { client });
        }

        public void RefreshRedundantRelationClients()
        {
            DmsDataModelRelations.RefreshClients(_orders);
        }

        /// <summary>
        /// A null company changes nothing, because RefreshCompanyAndStructures returns before
        /// touching any relation.
        /// </summary>
        public void RefreshRedundantRelationCompanyAndStructures(ICompany company)
        {
            DmsDataModelRelations.RefreshCompanyAndStructures(_orders, company);
        }

        public void RefreshRedundantRelationCompaniesAndStructures()
        {
            DmsDataModelRelations.RefreshCompaniesAndStructures(_orders);
        }

        public void RefreshRelationToCaseFile(ICaseFile caseFile)
        {
            if (caseFile != null && caseFile.Order != null && !string.IsNullOrEmpty(caseFile.Order.YearNumber))
            {
                string sql = string.Format("UPDATE {0} SET {1} = @p0 WHERE {2} = @p1", DmsDataModelMapping.Quote(_orders.TableName),
                    DmsDataModelMapping.Quote(_orders.Column("CaseFileCurrentNumber")), DmsDataModelMapping.Quote(_orders.Column("YearNumber")));
                _orders.Execute(sql, caseFile.CaseFileReference == null ? null : caseFile.CaseFileReference.Number, caseFile.Order.YearNumber);
            }
        }

        /// <summary>
        /// Reads all case files and applies each one in turn. If two case files name the same
        /// order, the one read last decides the stored number.
        /// </summary>
        public void RefreshRelationToCaseFiles()
        {
            foreach (ICaseFile caseFile in new DmsDataModelAccess<ICaseFile>().Read())
            {
                RefreshRelationToCaseFile(caseFile);
            }
        }
    }
}
