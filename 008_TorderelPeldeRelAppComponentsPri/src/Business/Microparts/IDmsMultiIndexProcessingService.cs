/*
 * Runs the re-indexing of the chosen documents in the background and tells the observer how it
 * ended.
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

    public interface IDmsMultiIndexProcessingService
    {
        IDmsMultiIndexObserver MultiIndexObserver { get; set; }

        void ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> fieldList);

        void CancelMultiIndexing();

        bool IsMultiIndexingRunning();
    }
}
