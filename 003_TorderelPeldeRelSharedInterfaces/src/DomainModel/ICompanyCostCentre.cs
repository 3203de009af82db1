/*
 * The data object interface of CompanyCostCentre, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface ICompanyCostCentre : IDmsBaseDto
    {
        string Identifier { get; set; }
        string Number { get; set; }
        string LongName { get; set; }
        string ShortName { get; set; }
        string ClientNumber { get; set; }
        string Type { get; set; }
        string BusinessYear { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
    }
}
