// Stand-in for Torderel.Framework (diagnostics): what an exception report carries.
using System;

namespace Torderel.Framework.Diagnostics
{
    public class ExceptionTraceAndSendInformation
    {
        public Exception Exception { get; set; }
        public bool AllowGuiOnSendError { get; set; }
        public bool IncludeInformationNotToBeSent { get; set; }
        public string ExceptionReportAppendix { get; set; }
        public bool IncludeExpensiveInformation { get; set; }
    }
}
