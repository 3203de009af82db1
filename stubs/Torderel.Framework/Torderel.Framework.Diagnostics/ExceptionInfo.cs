// Stand-in for Torderel.Framework (diagnostics): the framework's exception dialog. No dialog is
// drawn here: the exception is written, with its caption, to System.Diagnostics.Trace.
using System;

namespace Torderel.Framework.Diagnostics
{
    public static class ExceptionInfo
    {
        public static void ShowException(string caption, Exception exception)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("EXCEPTION {0}: {1}", caption, exception));
        }

        public static void ShowException(object owner, string caption, Exception exception)
        {
            ShowException(caption, exception);
        }
    }
}
