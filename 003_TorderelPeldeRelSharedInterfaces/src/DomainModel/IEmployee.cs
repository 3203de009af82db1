/*
 * The data object interface of Employee, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IEmployee : IDmsBaseDto
    {
        DateTime? DateOfEntry { get; set; }
        DateTime? DateOfSeparation { get; set; }
        DateTime? DateOfBirth { get; set; }
        string Name { get; set; }
        string Number { get; set; }
        string Guid { get; set; }
        IClient Client { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
