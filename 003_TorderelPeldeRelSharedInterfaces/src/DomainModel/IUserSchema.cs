/*
 * The data object interface of UserSchema, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IUserSchema : IDmsBaseDto
    {
        string LoginName { get; set; }
        string Email { get; set; }
        int Identifier { get; set; }
        string ShortName { get; set; }
        string LongName { get; set; }
        string FullName { get; set; }
        string FirstName { get; set; }
        string NukoId { get; set; }
        string NukoLastName { get; set; }
        string Nuko { get; set; }
        string NukoFirstName { get; set; }
        string EmployeeNumber { get; set; }
        string Status { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
