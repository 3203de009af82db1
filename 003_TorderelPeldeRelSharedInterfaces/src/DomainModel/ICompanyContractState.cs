/*
 * The data object interface of CompanyContractState, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ICompanyContractState : IDmsBaseDto
    {
        string State { get; set; }
        DateTime SysTimeStamp { get; set; }
        int SysIndexState { get; set; }
    }
}
