/*
 * A field handler whose values the user may also pick in a data browse dialog.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.Collections.Generic;

    public interface IMultiIndexBrowsableFieldHandler
    {
        void GetInitialEditingInfoByBrowsing(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields);

        void ResetInitialEditingInfoForBrowsing(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields);
    }
}
