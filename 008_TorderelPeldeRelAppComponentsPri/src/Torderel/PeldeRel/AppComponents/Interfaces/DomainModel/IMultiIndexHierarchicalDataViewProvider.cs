/*
 * A field handler whose values form a tree that the user picks from.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.ComponentModel;

    public interface IMultiIndexHierarchicalDataViewProvider
    {
        MultiIndexHierarchicalDataItem RequestHierarchicalDataView(MultiIndexField field, IBindingList hierarchicalData, MultiIndexHierarchicalDataPresentationInfo presentationInfo);

        MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem);
    }
}
