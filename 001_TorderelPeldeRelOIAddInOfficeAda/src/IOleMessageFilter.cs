/*
 * The OLE message filter interface (ole32) that ExcelComMessageFilter implements and registers on
 * its thread through NativeMethods.CoRegisterMessageFilter.
 */
using System;
using System.Runtime.InteropServices;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// The GUID and the IUnknown layout must match the ole32 interface. COM calls these methods by
    /// vtable slot in declaration order, so reordering them breaks every call that COM makes.
    /// </summary>
    [ComImport]
    [Guid("00000016-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleMessageFilter
    {
        /// <summary>
        /// PreserveSig hands each int result back to COM exactly as returned, instead of turning it
        /// into an exception.
        /// </summary>
        [PreserveSig]
        int HandleInComingCall([In] uint dwCallType, [In] IntPtr htaskCaller, [In] uint dwTickCount, [MarshalAs(UnmanagedType.LPArray), In] InterfaceInfo[] lpInterfaceInfo);

        [PreserveSig]
        int RetryRejectedCall([In] IntPtr htaskCallee, [In] uint dwTickCount, [In] uint dwRejectType);

        [PreserveSig]
        int MessagePending([In] IntPtr htaskCallee, [In] uint dwTickCount, [In] uint dwPendingType);
    }
}
