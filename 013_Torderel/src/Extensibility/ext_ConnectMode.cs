/*
 * Declares the COM connect-mode enumeration passed to IDTExtensibility2.OnConnection. The Guid and
 * TypeIdentifier attributes make it type-equivalent to the type library's definition.
 */
namespace Extensibility
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [Guid("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
    [TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_ConnectMode")]
    public enum ext_ConnectMode
    {
        /// <summary>
        /// Values are implicit, 0 to 5 in declaration order.
        /// </summary>
        ext_cm_AfterStartup,
        ext_cm_Startup,
        ext_cm_External,
        ext_cm_CommandLine,
        ext_cm_Solution,
        ext_cm_UISetup
    }
}
