/*
 * The data object interface of DebCred, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IDebCred : IDmsBaseDto
    {
        string Identifier { get; set; }
        string Name { get; set; }
        string ClientNumber { get; set; }
        string Number { get; set; }
        string City { get; set; }
        string ZipCode { get; set; }
        string Street { get; set; }
        string Responsibility { get; set; }
        string DifferingNumber { get; set; }
        string RecordType { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        IDebCredCheck CheckRelation { get; set; }
    }
}
