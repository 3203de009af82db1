/*
 * The data object interface of CompanyIncident, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ICompanyIncident : IDmsBaseDto
    {
        string Number { get; set; }
        string Description { get; set; }
        string ClientId { get; set; }
        string ClientNumber { get; set; }
        string SysModifyUser { get; set; }
        string SysRowId { get; set; }
        int SysIndexState { get; set; }
    }
}
