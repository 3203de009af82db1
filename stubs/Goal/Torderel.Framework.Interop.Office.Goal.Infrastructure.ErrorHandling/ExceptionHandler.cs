// Stand-in for the Goal framework's error handling: tells the exceptions after which a process
// must not go on.
using System;
using System.Threading;

namespace Torderel.Framework.Interop.Office.Goal.Infrastructure.ErrorHandling
{
    public static class ExceptionHandler
    {
        public static bool IsFatal(Exception exception)
        {
            return exception is OutOfMemoryException || exception is StackOverflowException
                   || exception is ThreadAbortException || exception is AccessViolationException;
        }
    }
}
