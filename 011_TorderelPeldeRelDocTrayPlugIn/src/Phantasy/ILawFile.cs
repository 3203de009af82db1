/*
 * A full law file: Rubrum, raw and formatted register numbers, project and location numbers, an
 * optional clerk number, the business tax client Guid, comfort assignments and a discarded flag.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;

namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    public interface ILawFile
    {
        string Id { get; }

        string Rubrum { get; }

        string RegisterNumber { get; }

        string FormattedRegisterNumber { get; }

        string ProjectNumber { get; }

        int LocationNumber { get; }

        int? ClerkNumber { get; }

        Guid BusinessTaxClientId { get; }

        IList<IComfortAssignment> LawFileAssignments { get; }
        bool IsDiscarded { get; }
    }
}
