/*
 * The data object interface of InboundType, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IInboundType : IDmsBaseDto
    {
        string Name { get; set; }
        string Active { get; set; }
        string Guid { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
