/*
 * The data object interface of Order, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    /// <summary>
    /// Order row carried by its DTO; besides its own values it links to five other domain objects
    /// (CostCentre, Branch, SubjectGroup, Company, Client) through interface references.
    /// </summary>
    public interface IOrder : IDmsBaseDto
    {
        string StateOfSettlement { get; set; }
        string StateOfOrder { get; set; }
        string YearNumber { get; set; }
        /// <summary>
        /// Nullable, so an order may have no creation date, unlike the non-nullable SysTimeStamp
        /// below.
        /// </summary>
        DateTime? CreationDate { get; set; }
        string TypeGroup { get; set; }
        string Name { get; set; }
        string ResponsibleEmployee { get; set; }
        string AssessmentYear { get; set; }
        string FiscalYear { get; set; }
        string TypeGroupName { get; set; }
        string Type { get; set; }
        string TypeName { get; set; }
        /// <summary>
        /// The partner is held as an int id, while PartnerName and PartnerNumber next to it are
        /// strings.
        /// </summary>
        int PartnerId { get; set; }
        string PartnerName { get; set; }
        string PartnerNumber { get; set; }
        string CaseFileCurrentNumber { get; set; }
        string Guid { get; set; }
        string Acl { get; set; }
        ICostCentre CostCentre { get; set; }
        IBranch Branch { get; set; }
        ISubjectGroup SubjectGroup { get; set; }
        ICompany Company { get; set; }
        IClient Client { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        /// <summary>
        /// An int, not IndexState; IndexState.ReadyForIndexing converts to 0.
        /// </summary>
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
