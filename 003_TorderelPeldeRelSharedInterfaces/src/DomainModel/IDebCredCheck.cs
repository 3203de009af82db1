/*
 * The data object interface of DebCredCheck, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IDebCredCheck : IDmsBaseDto
    {
        string Name { get; set; }
        DateTime SysTimeStamp { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
