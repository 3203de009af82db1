/*
 * The data object interface of CaseFileReference, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ICaseFileReference : IDmsBaseDto
    {
        string Number { get; set; }
        string Reference { get; set; }
        int? CurrentNumber { get; set; }
        int? Year { get; set; }
        int? Location { get; set; }
        int? CompanyLocation { get; set; }
        string NumberReference { get; set; }
        string Rubrum { get; set; }
        string RegisterNumber { get; set; }
        string Guid { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
