/*
 * Describes a worker row for ReadWorker and ReadWorkerByMandantId. Number and Description are the
 * visible columns, sorted in that order and searched by prefix and by substring. DisplayName is
 * hidden and matched exactly.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IWorker
    {
        [DmsListDropDownInfo(Visible = false, SearchStrategy = DmsDropDownSearchStrategy.Identical)]
        string DisplayName { get; }

        /// <summary>
        /// These keys, like ID and MandantNr, carry no drop-down settings.
        /// </summary>
        string MandantGuid { get; }
        string SysRowId { get; }

        string ID { get; }

        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string Number { get; }

        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        string Description { get; }

        string MandantNr { get; }
    }
}
