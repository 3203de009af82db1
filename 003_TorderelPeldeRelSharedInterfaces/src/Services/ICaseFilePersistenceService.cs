/*
 * Reads and writes the case files of the DMS data model (N_AKTE).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// Besides single reads and writes, it refreshes the redundant relation values of case files,
    /// either for one given object or for all rows at once.
    /// </summary>
    public interface ICaseFilePersistenceService
    {
        ICaseFile GetCaseFile(Expression<Func<ICaseFile, bool>> filter);

        ICaseFile GetCaseFileByNumber(string number);

        void InsertCaseFile(ICaseFile caseFile);

        void UpdateCaseFile(ICaseFile caseFile);

        /// <summary>
        /// Takes many case files as one XML string, together with the user name of the change.
        /// </summary>
        void SaveCaseFiles(string caseFilesXml, string modifyUser);

        void RefreshRedundantRelationClient(IClient client);

        void RefreshRedundantRelationClients();

        void RefreshRedundantRelationCompanyAndStructures(ICompany company);

        void RefreshRedundantRelationCompaniesAndStructures();

        /// <summary>
        /// Order relations can be refreshed from either side: from one case file here, or from one
        /// order through RefreshRedundantRelationOrderForOder.
        /// </summary>
        void RefreshRedundantRelationOrderForCaseFile(ICaseFile caseFile);

        void RefreshRedundantRelationOrderForOder(IOrder order);

        void RefreshRedundantRelationOrders();
    }
}
