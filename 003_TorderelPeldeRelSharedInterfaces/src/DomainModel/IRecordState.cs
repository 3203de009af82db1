/*
 * The data object interface of RecordState, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IRecordState : IDmsBaseDto
    {
        int Identifier { get; set; }
        string Name { get; set; }
        string Context { get; set; }
        string ContextLink { get; set; }
        string Default { get; set; }
        int SortOrder { get; set; }
        string ReadOnly { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
