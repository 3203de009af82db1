/*
 * The data object interface of CompanyOrderfile, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ICompanyOrderfile : IDmsBaseDto
    {
        string Number { get; set; }
        string Description { get; set; }
        string ClientNumber { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysRowId { get; set; }
        int SysIndexState { get; set; }
    }
}
