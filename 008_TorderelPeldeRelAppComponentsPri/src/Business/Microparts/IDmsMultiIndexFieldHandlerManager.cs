/*
 * Hands each multi-index field to its field handler: initial values, values by browsing, the
 * group of fields that change together, tree values and the check of a typed value.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces;

    public interface IDmsMultiIndexFieldHandlerManager
    {
        MultiIndexFieldEditingInfo RequestInitialEditingData(MultiIndexField field);

        MultiIndexFieldEditingInfo RequestInitialEditingDataByBrowsing(MultiIndexField field);

        MultiIndexFieldEditingInfo RequestResetInitialEditingData(MultiIndexField field);

        MultiIndexValueFieldGroup RequestFieldGroupForField(MultiIndexValueField field);

        MultiIndexHierarchicalDataItem RequestHierarchicalDataItemForField(MultiIndexField currentField, IBindingList hierarchicalData);

        MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem);

        bool ValidateFieldValueForField(MultiIndexField field, string fieldValue);

        void Reset();
    }
}
