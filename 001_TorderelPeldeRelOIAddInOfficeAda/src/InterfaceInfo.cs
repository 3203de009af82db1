/*
 * The OLE INTERFACEINFO structure handed to IOleMessageFilter.HandleInComingCall: the object, the
 * interface and the method of an incoming call.
 */
using System;
using System.Runtime.InteropServices;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    [StructLayout(LayoutKind.Sequential)]
    public struct InterfaceInfo
    {
        public IntPtr pUnk;
        public Guid iid;
        public ushort wMethod;
    }
}
