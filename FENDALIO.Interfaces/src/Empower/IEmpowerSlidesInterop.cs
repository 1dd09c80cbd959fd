/*
 * COM entry point that late-bound clients use to drive the host: open its views, query edition and
 * initialization state, pass an authentication token and manage update checks. Notifications come
 * back through callback objects that are registered and unregistered in pairs. Several queries
 * return void and deliver their answer later through the callback's SendResult rather than as a
 * return value.
 */
namespace FENDALIO.Interfaces.Empower
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("5219BDCE-D759-4B66-B526-5AEB3F52CE48")]
    [ComVisible(true)]
    public interface IEmpowerSlidesInterop
    {
        /// <summary>
        /// Unregister takes a callback object just as Register does, so a caller has to keep the
        /// reference it registered in order to remove it later.
        /// </summary>
        [DispId(1)]
        void RegisterRibbonStateCallback(IRibbonStateCallback callback);

        [DispId(2)]
        void UnregisterRibbonStateCallback(IRibbonStateCallback callback);

        [DispId(3)]
        void OpenLibrary(LibraryView libraryView);

        [DispId(4)]
        void OpenCdCheck();

        [DispId(5)]
        void OpenAgenda();

        [DispId(6)]
        void OpenCustomizing();

        /// <summary>
        /// Marked Obsolete, so calling it from C# raises a compiler warning. The callback form at
        /// DispId 16 has the same name, and late-bound callers choose between the two by DispId.
        /// </summary>
        [DispId(8)]
        [Obsolete("Please use the other GetAllowedFormats Method")]
        string GetAllowedFormats();

        [DispId(9)]
        void RegisterInitializedCallback(IInitializedCallback callback);

        [DispId(10)]
        void UnregisterInitializedCallback(IInitializedCallback callback);

        /// <summary>
        /// A polling alternative to registering an IInitializedCallback, which pushes the
        /// Initialized notice instead.
        /// </summary>
        [DispId(11)]
        bool IsInitialized();

        [DispId(12)]
        Edition GetEdition();

        [DispId(13)]
        void RegisterAuthenticationCallback(IAuthenticationCallback callback);

        [DispId(14)]
        void UnregisterAuthenticationCallback(IAuthenticationCallback callback);

        [DispId(15)]
        void SetAuthenticationToken(string token, bool forceReauthenticate);

        [DispId(16)]
        void GetAllowedFormats(IGetAllowedFormatsCallback callback);

        [DispId(17)]
        void OpenPresentationSettings();

        [DispId(18)]
        void CheckForUpdates();

        [DispId(19)]
        void RegisterUpdateNotificationCallback(IUpdateNotificationCallback callback);

        [DispId(20)]
        void UnregisterUpdateNotificationCallback(IUpdateNotificationCallback callback);

        [DispId(21)]
        void SetUpdateNotificationMode(UpdateNotificationMode updateNotificationMode);

        /// <summary>
        /// The current mode arrives through the callback, while SetUpdateNotificationMode above
        /// takes the mode directly.
        /// </summary>
        [DispId(22)]
        void GetUpdateNotificationMode(IGetUpdateNotificationModeCallback callback);

        [DispId(23)]
        void StartSave();

        [DispId(24)]
        void GetIsCurrentUserCdAdmin(IGetIsCurrentUserCdAdminCallback callback);
    }
}
