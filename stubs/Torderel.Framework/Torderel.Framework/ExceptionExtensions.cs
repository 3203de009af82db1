// Stand-in for Torderel.Framework: exception helpers.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Torderel.Framework
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Whether the exception comes from the runtime's own failure (memory, stack, thread
        /// abort, access violation) rather than from the program's work.
        /// </summary>
        public static bool IsSystemException(this Exception exception)
        {
            return exception is OutOfMemoryException || exception is StackOverflowException || exception is ThreadAbortException
                   || exception is AccessViolationException || exception is SEHException;
        }
    }
}
