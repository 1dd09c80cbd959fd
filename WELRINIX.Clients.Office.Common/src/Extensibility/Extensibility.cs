/*
 * Local COM declarations of the host add-in contract: IDTExtensibility2 with its five lifecycle
 * callbacks, plus two enums that say how an add-in was connected or disconnected. ComImport, Guid
 * and TypeIdentifier make these types bind by type equivalence to the host's own declarations.
 * Matching Guids, DispIds and enum values are therefore what make calls work, not the .NET names.
 * The host calls OnConnection when the add-in loads and OnDisconnection when it unloads. It calls
 * OnStartupComplete and OnBeginShutdown around its own startup and shutdown, and OnAddInsUpdate
 * when the add-in list changes.
 */
namespace Extensibility
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    // Extensibility.IDTExtensibility2
    [ComImport]
    [Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
    [TypeIdentifier]
    public interface IDTExtensibility2
    {
        // Extensibility.IDTExtensibility2.OnConnection(System.Object, Extensibility.ext_ConnectMode, System.Object, System.Array&)
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void OnConnection([In][MarshalAs(UnmanagedType.IDispatch)] object Application, [In] ext_ConnectMode ConnectMode, [In][MarshalAs(UnmanagedType.IDispatch)] object AddInInst, [In] ref Array custom);

        // Extensibility.IDTExtensibility2.OnDisconnection(Extensibility.ext_DisconnectMode, System.Array&)
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In] ref Array custom);

        // Extensibility.IDTExtensibility2.OnAddInsUpdate(System.Array&)
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void OnAddInsUpdate([In] ref Array custom);

        // Extensibility.IDTExtensibility2.OnStartupComplete(System.Array&)
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void OnStartupComplete([In] ref Array custom);

        // Extensibility.IDTExtensibility2.OnBeginShutdown(System.Array&)
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        void OnBeginShutdown([In] ref Array custom);
    }

    // Extensibility.ext_ConnectMode
    [Guid("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
    [TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_ConnectMode")]
    public enum ext_ConnectMode
    {
        /// <summary>
        /// Members take implicit values from 0, so AfterStartup is 0 and UISetup is 5; these must
        /// match the host's numbers, so the order cannot change.
        /// </summary>
        ext_cm_AfterStartup,
        ext_cm_Startup,
        ext_cm_External,
        ext_cm_CommandLine,
        ext_cm_Solution,
        ext_cm_UISetup
    }

    // Extensibility.ext_DisconnectMode
    [Guid("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
    [TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_DisconnectMode")]
    public enum ext_DisconnectMode
    {
        /// <summary>
        /// Values run from 0 to 3 in this order, HostShutdown 0 through SolutionClosed 3, matching
        /// the host's numbering.
        /// </summary>
        ext_dm_HostShutdown,
        ext_dm_UserClosed,
        ext_dm_UISetupComplete,
        ext_dm_SolutionClosed
    }

}
