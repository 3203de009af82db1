/*
 * The data object interface of CompanyCommodity, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ICompanyCommodity : IDmsBaseDto
    {
        string Guid { get; set; }
        string Identifier { get; set; }
        string Number { get; set; }
        string Description { get; set; }
        string ClientId { get; set; }
        string ClientNumber { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
    }
}
