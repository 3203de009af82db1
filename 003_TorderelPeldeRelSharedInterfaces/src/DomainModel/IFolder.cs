/*
 * The data object interface of Folder, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IFolder : IDmsBaseDto
    {
        int Identifier { get; set; }
        string AccessControlList { get; set; }
        string Name { get; set; }
        IArea Area { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
