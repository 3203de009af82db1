/*
 * Declares the ribbon's COM interface for requesting a refresh. Invalidate makes Office query the
 * callbacks of every custom control again, while InvalidateControl does this only for the given
 * control id.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("000C03A7-0000-0000-C000-000000000046"), CompilerGenerated, TypeIdentifier]
    [ComImport]
    public interface IRibbonUI
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void Invalidate();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void InvalidateControl([In, MarshalAs(UnmanagedType.BStr)] string ControlID);
    }
}
