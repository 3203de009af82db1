/*
 * The data object interface of Register, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IRegister : IDmsBaseDto
    {
        int Identifier { get; set; }
        string AccessControlList { get; set; }
        string Name { get; set; }
        IFolder Folder { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
