/*
 * Internal side of a document's property set: loading the properties and linking the parent.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IDmsDocumentPropertiesInternal
    {
        void SetDocumentPropertySequence(IEnumerable<DmsDocumentProperty> docProperties, bool additive = false);

        void SetDocumentParent(IDmsDocument document);

        void AddOrUpdate(DmsDocumentProperty docProperty);
    }
}
