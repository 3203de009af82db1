/*
 * The data object interface of AssociationPerson, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IAssociationPerson : IDmsBaseDto
    {
        int Number { get; set; }
        string ShortName { get; set; }
        string Kind { get; set; }
        Boolean IsMember { get; set; }
        string Street { get; set; }
        string Town { get; set; }
        DateTime Deleted { get; set; }
        string Acl { get; set; }
        Boolean IsActive { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
