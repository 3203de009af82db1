/*
 * One approval step: the allowed group, a title, the DependendStep number and the names of the
 * mandatory fields.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms
{
    public interface IInvoiceStepDefinition
    {
        string AllowedGroup { get; }

        string Title { get; }

        int DependendStep { get; }

        IList<string> MandatoryFields { get; }
    }
}
