/*
 * The data of a filed document's follow-up task: the document, its client, law file, context,
 * title and responsible employee.
 */
using System;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(ITaskInformation))]
    public class TaskInformation : ITaskInformation
    {
        public Guid DocumentUid { get; set; }

        public Guid ClientUid { get; set; }

        public Guid LawFileUid { get; set; }

        public string DocumentContext { get; set; }

        public string DocumentTitle { get; set; }

        public Guid EmployeeUid { get; set; }
    }
}
