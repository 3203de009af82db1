/*
 * The data object interface of AccessList, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IAccessList : IDmsBaseDto
    {
        string Name { get; set; }
        string Description { get; set; }
    }
}
