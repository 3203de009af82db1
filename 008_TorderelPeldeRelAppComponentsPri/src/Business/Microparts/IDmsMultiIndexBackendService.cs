/*
 * Writes the given index values into the chosen documents of the archive.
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
    /// Contract for the re-indexing back end. Initialize prepares it, ExecuteMultiIndexing applies
    /// the given value fields and returns result documents, and Reset clears it.
    /// </summary>
    public interface IDmsMultiIndexBackendService
    {
        void Initialize();

        /// <summary>
        /// Progress is reported as int values through IProgress, and the token lets a run be
        /// cancelled.
        /// </summary>
        IReadOnlyCollection<MultiIndexResultDocument> ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> indexFields, IProgress<int> progress, CancellationToken cancellationToken);

        void Reset();
    }
}
