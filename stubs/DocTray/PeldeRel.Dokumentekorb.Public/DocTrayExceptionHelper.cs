// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): tells exceptions that must
// not be swallowed (out of memory, stack overflow, thread abort, access violation, ...) from the rest.
using System;
using System.Threading;

namespace PeldeRel.Dokumentekorb.Public
{
    public static class DocTrayExceptionHelper
    {
        public static bool IsSystemException(Exception exception)
        {
            return exception is OutOfMemoryException
                   || exception is StackOverflowException
                   || exception is ThreadAbortException
                   || exception is AccessViolationException
                   || exception is InvalidProgramException
                   || exception is BadImageFormatException
                   || exception is TypeInitializationException
                   || exception is System.Runtime.InteropServices.SEHException;
        }
    }
}
