/*
 * The ole32 entry point that registers a thread's OLE message filter. Windows only: under Mono the
 * call fails with DllNotFoundException or EntryPointNotFoundException, and ExcelComMessageFilter's
 * callers record that.
 */
using System.Runtime.InteropServices;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    internal static class NativeMethods
    {
        [DllImport("Ole32.dll")]
        internal static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);
    }
}
