/*
 * The data object interface of Company, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;
    using System.Collections.Generic;

    public interface ICompany : IDmsBaseDto
    {
        string Acl { get; set; }
        string Guid { get; set; }
        int Identifier { get; set; }
        string Number { get; set; }
        string Name { get; set; }
        string MainIndicator { get; set; }
        IEnumerable<IBranch> Branches { get; set; }
        IEnumerable<ISubjectGroup> SubjectGroups { get; set; }
        IEnumerable<ICostCentre> CostCentres { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
