/*
 * The data object interface of CaseFile, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    /// <summary>
    /// The accounting clerk and the partner each appear as three loose members, a Guid, a name or
    /// text, and an int? number, rather than as an IClerk. The nullable number lets an unset number
    /// be told apart from zero.
    /// </summary>
    public interface ICaseFile : IDmsBaseDto
    {
        string Acl { get; set; }
        string Role { get; set; }
        string ProjectNumber { get; set; }
        string AccountingClerkGuid { get; set; }
        string AccountingClerkName { get; set; }
        int? AccountingClerkNumber { get; set; }
        string PartnerGuid { get; set; }
        string Partner { get; set; }
        int? PartnerNumber { get; set; }
        string CastOff { get; set; }
        string Guid { get; set; }
        string UnitNumber { get; set; }
        string UnitName { get; set; }
        /// <summary>
        /// Client, CaseFileReference, Company and Branch are themselves IDmsBaseDto objects, each
        /// with its own Modified state.
        /// </summary>
        IOrder Order { get; set; }
        IClient Client { get; set; }
        ICaseFileReference CaseFileReference { get; set; }
        ICompany Company { get; set; }
        IBranch Branch { get; set; }
        /// <summary>
        /// SysIndexState is a plain int, so unlike the nullable numbers above it can never be null.
        /// </summary>
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
