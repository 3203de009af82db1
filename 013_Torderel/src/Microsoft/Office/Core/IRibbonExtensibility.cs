/*
 * Declares the interface through which Office asks the add-in for its ribbon: GetCustomUI receives
 * a ribbon id and returns the ribbon XML as a string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [Guid("000C0396-0000-0000-C000-000000000046"), CompilerGenerated, TypeIdentifier]
    [ComImport]
    public interface IRibbonExtensibility
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        string GetCustomUI([In, MarshalAs(UnmanagedType.BStr)] string RibbonID);
    }
}
