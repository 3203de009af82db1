/*
 * The data object interface of Client, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    /// <summary>
    /// Number, Zip and TaxNo are strings, so leading zeros survive, and comparing or sorting them
    /// goes by text rather than by value.
    /// </summary>
    public interface IClient : IDmsBaseDto
    {
        string Guid { get; set; }
        string Identifier { get; set; }
        string Acl { get; set; }
        string Number { get; set; }
        string Name { get; set; }
        string Group { get; set; }
        string Street { get; set; }
        string Zip { get; set; }
        string Location { get; set; }
        string Email { get; set; }
        string Fax { get; set; }
        string Status { get; set; }
        string TaxNo { get; set; }
        /// <summary>
        /// The twelve Competence members are each plain text with no link to an IClerk or
        /// IEmployee. Resolving the person behind one is up to the caller.
        /// </summary>
        string CompetenceMandateResponsibility { get; set; }
        string CompetenceAnnualAccounts { get; set; }
        string CompetenceAccounting { get; set; }
        string CompetenceWageAccounting { get; set; }
        string CompetenceTaxDeclaration { get; set; }
        string CompetenceTaxConsulting { get; set; }
        string CompetenceNoticeAudit { get; set; }
        string CompetenceAssetAccounting { get; set; }
        string CompetenceBusinessCounselling { get; set; }
        string CompetenceLegalCounselling { get; set; }
        string CompetenceNotarialTasks { get; set; }
        string CompetenceFinancialAudit { get; set; }
        /// <summary>
        /// PartnerId and PartnerNo are non-nullable int, unlike ICaseFile's int? PartnerNumber, so
        /// a client cannot report a missing partner as null. Copying ICaseFile.PartnerNumber into
        /// PartnerNo needs a choice for the null case.
        /// </summary>
        int PartnerId { get; set; }
        int PartnerNo { get; set; }
        string PartnerName { get; set; }
        string UstId { get; set; }
        /// <summary>
        /// Company, Branch and SubjectGroup link related data objects. Branch carries its own
        /// Company, so a client's Company and its Branch's Company are two references that can
        /// differ unless kept in step.
        /// </summary>
        ICompany Company { get; set; }
        IBranch Branch { get; set; }
        ISubjectGroup SubjectGroup { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
