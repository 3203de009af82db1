/*
 * Is told how a re-indexing run ended.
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
    /// Callback contract for a re-indexing run, with one method per way a run can end. A completed
    /// run delivers its result documents, an error arrives as an AggregateException, and a
    /// cancelled run brings no data.
    /// </summary>
    public interface IDmsMultiIndexObserver
    {
        void OnRanToCompletion(IReadOnlyCollection<MultiIndexResultDocument> resultDocuments);

        void OnError(AggregateException exception);

        void OnCancelled();
    }
}
