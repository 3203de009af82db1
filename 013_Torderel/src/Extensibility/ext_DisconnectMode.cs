/*
 * Declares the COM disconnect-mode enumeration passed to IDTExtensibility2.OnDisconnection, made
 * type-equivalent to the type library's definition.
 */
namespace Extensibility
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [Guid("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
    [TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_DisconnectMode")]
    public enum ext_DisconnectMode
    {
        /// <summary>
        /// Values are implicit, 0 to 3 in declaration order.
        /// </summary>
        ext_dm_HostShutdown,
        ext_dm_UserClosed,
        ext_dm_UISetupComplete,
        ext_dm_SolutionClosed
    }
}
