/*
 * The work item of the tree picker of the multi-index dialog: shows a tree of values and hands
 * back the chosen entry.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog
{
    using System.ComponentModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;

    public interface IDmsMultiIndexHierarchicalDataWorkItem : IMicropartWorkItem
    {
        MultiIndexHierarchicalDataItem ShowHierarchicalData(MultiIndexField field, IBindingList hierarchicalData, MultiIndexHierarchicalDataPresentationInfo presentationInfo);
    }
}
