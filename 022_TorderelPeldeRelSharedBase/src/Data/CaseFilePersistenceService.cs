/*
 * Reads and writes the case files (N_AKTE), which carry their reference, order, client, company
 * and branch. A saved list of serialized case files updates those with the same GUID and adds the
 * others.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(ICaseFilePersistenceService))]
    public sealed class CaseFilePersistenceService : ICaseFilePersistenceService
    {
        /// <summary>
        /// Element names of a serialized case file that differ from the names of the case file
        /// reference's properties.
        /// </summary>
        private static readonly IDictionary<string, string> CaseFileXmlNames = new Dictionary<string, string>
        {
            { "FileReference", "Reference" },
            { "GerAzNumberReference", "NumberReference" }
        };

        /// <summary>
        /// All reads, writes and relation refreshes in this class go through this one data access
        /// object.
        /// </summary>
        private readonly DmsDataModelAccess<ICaseFile> _caseFiles = new DmsDataModelAccess<ICaseFile>();

        public ICaseFile GetCaseFile(Expression<Func<ICaseFile, bool>> filter)
        {
            return _caseFiles.ReadSingle(filter);
        }

        public ICaseFile GetCaseFileByNumber(string number)
        {
            // The filter compares the Number of the nested case file reference, so ReadSingle gets
            // a lambda that reaches into the related reference.
            return _caseFiles.ReadSingle(caseFile => caseFile.CaseFileReference.Number == number);
        }

        public void InsertCaseFile(ICaseFile caseFile)
        {
            _caseFiles.Insert(caseFile);
        }

        public void UpdateCaseFile(ICaseFile caseFile)
        {
            _caseFiles.Update(caseFile);
        }

        public void SaveCaseFiles(string caseFilesXml, string modifyUser)
        {
            // The Guid column is the key used to match serialized case files against stored rows,
            // and CaseFileXmlNames is passed along to resolve the differing element names;
            // modifyUser is handed through to SaveXml.
            _caseFiles.SaveXml(caseFilesXml, modifyUser, "Guid", CaseFileXmlNames);
        }

        public void RefreshRedundantRelationClient(IClient client)
        {
            // Refresh takes the changed objects as an array, so the single client is wrapped;
            // typeof(IClient) selects which relation of the case files is refreshed.
            DmsDataModelRelations.Refresh(_caseFiles, typeof(IClient), new object[] { client });
        }

        public void RefreshRedundantRelationClients()
        {
            DmsDataModelRelations.RefreshClients(_caseFiles);
        }

        public void RefreshRedundantRelationCompanyAndStructures(ICompany company)
        {
            DmsDataModelRelations.RefreshCompanyAndStructures(_caseFiles, company);
        }

        public void RefreshRedundantRelationCompaniesAndStructures()
        {
            DmsDataModelRelations.RefreshCompaniesAndStructures(_caseFiles);
        }

        public void RefreshRedundantRelationOrderForCaseFile(ICaseFile caseFile)
        {
            // With no case file or no order on it, the method does nothing and throws nothing.
            if (caseFile != null && caseFile.Order != null)
            {
                // The order is read again by its YearNumber through the order persistence service;
                // if no stored order has that year number, the null result is ignored by the
                // overload below.
                RefreshRedundantRelationOrderForOder(DmsServiceProvider.GetService<IOrderPersistenceService>().GetOrderByYearNumber(caseFile.Order.YearNumber));
            }
        }

        public void RefreshRedundantRelationOrderForOder(IOrder order)
        {
            if (order != null)
            {
                // Same pattern as the client refresh: typeof(IOrder) picks the relation and the
                // one order is wrapped in an array.
                DmsDataModelRelations.Refresh(_caseFiles, typeof(IOrder), new object[] { order });
            }
        }

        public void RefreshRedundantRelationOrders()
        {
            DmsDataModelRelations.RefreshOrders(_caseFiles);
        }
    }
}
