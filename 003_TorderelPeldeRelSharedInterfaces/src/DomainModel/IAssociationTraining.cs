/*
 * The data object interface of AssociationTraining, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IAssociationTraining : IDmsBaseDto
    {
        string ShortName { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        DateTime Deleted { get; set; }
        Boolean IsActive { get; set; }
        int Year { get; set; }
        string Key { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
