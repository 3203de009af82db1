/*
 * The data object interface of Object03, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IObject03 : IDmsBaseDto
    {
        string Identifier { get; set; }
        string Name { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
        IClient Client { get; set; }
    }
}
