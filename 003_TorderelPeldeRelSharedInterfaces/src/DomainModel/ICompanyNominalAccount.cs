/*
 * The data object interface of CompanyNominalAccount, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ICompanyNominalAccount : IDmsBaseDto
    {
        string Identifier { get; set; }
        string AccountNumber { get; set; }
        string AccountDescription { get; set; }
        string Type { get; set; }
        string ClientNumber { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
    }
}
