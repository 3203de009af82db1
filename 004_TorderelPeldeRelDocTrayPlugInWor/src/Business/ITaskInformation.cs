/*
 * The data of a follow-up task created when a document is filed.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ITaskInformation
    {
        Guid DocumentUid { get; set; }

        Guid ClientUid { get; set; }

        Guid LawFileUid { get; set; }

        string DocumentContext { get; set; }

        string DocumentTitle { get; set; }

        Guid EmployeeUid { get; set; }
    }
}
