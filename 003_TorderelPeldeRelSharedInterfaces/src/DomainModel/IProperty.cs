/*
 * The data object interface of Property, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    public interface IProperty : IDmsBaseDto
    {
        string Name { get; set; }
        string Value { get; set; }
    }
}
