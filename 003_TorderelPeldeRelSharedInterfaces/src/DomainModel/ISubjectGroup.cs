/*
 * The data object interface of SubjectGroup, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ISubjectGroup : IDmsBaseDto
    {
        string Acl { get; set; }
        string Guid { get; set; }
        string Identifier { get; set; }
        string Number { get; set; }
        string Name { get; set; }
        ICompany Company { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
