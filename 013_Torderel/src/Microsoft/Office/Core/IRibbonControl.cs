/*
 * Declares the control object that Office passes to ribbon callbacks. Id returns the control's id
 * from the ribbon XML, so one callback can serve several controls.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("000C0395-0000-0000-C000-000000000046"), CompilerGenerated, TypeIdentifier]
    [ComImport]
    public interface IRibbonControl
    {
        [DispId(1)]
        string Id { [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
