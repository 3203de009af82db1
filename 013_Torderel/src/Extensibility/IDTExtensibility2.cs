/*
 * Declares the COM add-in lifecycle interface that the Office host calls. OnConnection runs when
 * the add-in is loaded, OnStartupComplete after the host has started, OnAddInsUpdate when the
 * add-in list changes, OnBeginShutdown before the host closes, and OnDisconnection when the add-in
 * is unloaded. Calls are matched by DispId 1 to 5, so these ids must stay as declared.
 */
namespace Extensibility
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744"), CompilerGenerated, TypeIdentifier]
    [ComImport]
    public interface IDTExtensibility2
    {
        /// <summary>
        /// The application and add-in instance arrive as IDispatch objects; the connect mode tells
        /// why the add-in was loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void OnConnection([In, MarshalAs(UnmanagedType.IDispatch)] object Application, [In] ext_ConnectMode ConnectMode, [In, MarshalAs(UnmanagedType.IDispatch)] object AddInInst, [In] ref Array custom);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In] ref Array custom);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAddInsUpdate([In] ref Array custom);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnStartupComplete([In] ref Array custom);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnBeginShutdown([In] ref Array custom);
    }
}
