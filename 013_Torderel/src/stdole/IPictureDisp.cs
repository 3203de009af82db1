/*
 * Declares the OLE picture dispatch interface that PictureConverter produces and consumes. Only
 * Handle, which is DispId 0 and the default member, is declared.
 */
namespace stdole
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB"), DefaultMember("Handle"), InterfaceType((short) 2), CompilerGenerated, TypeIdentifier, ComImport]
    public interface IPictureDisp
    {
        [DispId(0)]
        int Handle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] get; }
    }
}
