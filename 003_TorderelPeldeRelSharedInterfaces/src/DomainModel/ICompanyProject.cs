/*
 * The data object interface of CompanyProject, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ICompanyProject : IDmsBaseDto
    {
        string Guid { get; set; }
        string Number { get; set; }
        string Description { get; set; }
        string ClientGuid { get; set; }
        string ClientId { get; set; }
        string ClientNumber { get; set; }
        string DebKredNumber { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowid { get; set; }
    }
}
