/*
 * Builds the list of fields that the multi-index dialog offers.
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

    /// <summary>
    /// Contract for building the dialog's field list; each returned MultiIndexField carries the
    /// FieldHandler that fills and checks it.
    /// </summary>
    public interface IDmsMultiIndexFieldProvider
    {
        IReadOnlyCollection<MultiIndexField> GetMultiIndexFields();
    }
}
