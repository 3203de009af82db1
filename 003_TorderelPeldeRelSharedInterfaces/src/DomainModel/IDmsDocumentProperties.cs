/*
 * The named properties of one DMS document, looked up by name regardless of letter case.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System.Collections.Generic;

    public interface IDmsDocumentProperties : IDmsBaseDto, IEnumerable<DmsDocumentProperty>
    {
        DmsDocumentProperty this[string propertyName] { get; set; }

        bool Exists(string propertyName);

        void SetPropertyValue(string propertyKey, string propertyValue);

        string GetPropertyValue(string propertyKey);
    }
}
