// Stand-in for the CLR hosting interop (mscoree.tlb) that the Office add-in uses to look for the
// application domains of the Office process: the members called. Windows only; under Mono no
// class answers the ProgID "CLRMetaData.CorRuntimeHost", so the add-in finds no host.
using System;
using System.Runtime.InteropServices;

namespace mscoree
{
    [ComImport]
    [Guid("CB2F6722-AB3A-11D2-9C40-00C04FA30A3E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICorRuntimeHost
    {
        void EnumDomains(out IntPtr hEnum);
        void NextDomain(IntPtr hEnum, [MarshalAs(UnmanagedType.IUnknown)] out object pAppDomain);
        void CloseEnum(IntPtr hEnum);
    }
}
