/*
 * Fills a multi-index field's values and tells which fields change with it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.Collections.Generic;

    public interface IMultiIndexFieldHandler
    {
        void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields);

        MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields);
    }
}
