// Stand-in for the third-party slide library add-in's interop object (IEmpowerSlidesInterop): it keeps the
// callbacks the suite registers, answers from the state it holds (edition, allowed formats, update mode, admin
// flag, token) and records each library window it is asked to open instead of showing it.
using System.Collections.Generic;
using FENDALIO.Interfaces.Empower;

namespace Empower.AddIn
{
    public class EmpowerSlidesInterop : IEmpowerSlidesInterop
    {
        private readonly List<IRibbonStateCallback> ribbonStateCallbacks = new List<IRibbonStateCallback>();
        private readonly List<IInitializedCallback> initializedCallbacks = new List<IInitializedCallback>();
        private readonly List<IAuthenticationCallback> authenticationCallbacks = new List<IAuthenticationCallback>();
        private readonly List<IUpdateNotificationCallback> updateNotificationCallbacks = new List<IUpdateNotificationCallback>();
        private bool initialized;

        public EmpowerSlidesInterop()
        {
            this.Edition = Edition.Enterprise;
            this.UpdateNotificationMode = UpdateNotificationMode.ShowNotificationBar;
            this.AllowedFormats = "{\"LineColors\":[],\"FontColors\":[],\"FillColors\":[],\"FontNames\":[]}";
        }

        /// <summary>The windows the add-in was asked to open, in order ("Library:Slides", "Agenda", ...).</summary>
        public List<string> OpenedWindows { get; } = new List<string>();

        public Edition Edition { get; set; }

        /// <summary>The allowed formats as the add-in sends them (JSON).</summary>
        public string AllowedFormats { get; set; }

        public UpdateNotificationMode UpdateNotificationMode { get; private set; }

        public bool CurrentUserIsCdAdmin { get; set; }

        public string AuthenticationToken { get; private set; }

        public int SaveCount { get; private set; }

        /// <summary>
        /// The add-in has finished loading (some time after PowerPoint started it): it says so to
        /// every initialized callback registered.
        /// </summary>
        public void CompleteInitialization()
        {
            this.initialized = true;
            foreach (IInitializedCallback callback in this.initializedCallbacks.ToArray())
            {
                callback.Initialized();
            }
        }

        public void RegisterRibbonStateCallback(IRibbonStateCallback callback)
        {
            this.ribbonStateCallbacks.Add(callback);
        }

        public void UnregisterRibbonStateCallback(IRibbonStateCallback callback)
        {
            this.ribbonStateCallbacks.Remove(callback);
        }

        public void OpenLibrary(LibraryView libraryView)
        {
            this.OpenedWindows.Add("Library:" + libraryView);
        }

        public void OpenCdCheck()
        {
            this.OpenedWindows.Add("DesignCheck");
        }

        public void OpenAgenda()
        {
            this.OpenedWindows.Add("Agenda");
        }

        public void OpenCustomizing()
        {
            this.OpenedWindows.Add("Customizing");
        }

        public string GetAllowedFormats()
        {
            return this.AllowedFormats;
        }

        public void RegisterInitializedCallback(IInitializedCallback callback)
        {
            this.initializedCallbacks.Add(callback);
        }

        public void UnregisterInitializedCallback(IInitializedCallback callback)
        {
            this.initializedCallbacks.Remove(callback);
        }

        public bool IsInitialized()
        {
            return this.initialized;
        }

        public Edition GetEdition()
        {
            return this.Edition;
        }

        public void RegisterAuthenticationCallback(IAuthenticationCallback callback)
        {
            this.authenticationCallbacks.Add(callback);
        }

        public void UnregisterAuthenticationCallback(IAuthenticationCallback callback)
        {
            this.authenticationCallbacks.Remove(callback);
        }

        public void SetAuthenticationToken(string token, bool forceReauthenticate)
        {
            if (forceReauthenticate || this.AuthenticationToken == null)
            {
                this.AuthenticationToken = token;
            }
        }

        public void GetAllowedFormats(IGetAllowedFormatsCallback callback)
        {
            callback.SendResult(this.AllowedFormats);
        }

        public void OpenPresentationSettings()
        {
            this.OpenedWindows.Add("PresentationSettings");
        }

        public void CheckForUpdates()
        {
            this.OpenedWindows.Add("Updates");
        }

        public void RegisterUpdateNotificationCallback(IUpdateNotificationCallback callback)
        {
            this.updateNotificationCallbacks.Add(callback);
        }

        public void UnregisterUpdateNotificationCallback(IUpdateNotificationCallback callback)
        {
            this.updateNotificationCallbacks.Remove(callback);
        }

        public void SetUpdateNotificationMode(UpdateNotificationMode updateNotificationMode)
        {
            this.UpdateNotificationMode = updateNotificationMode;
        }

        public void GetUpdateNotificationMode(IGetUpdateNotificationModeCallback callback)
        {
            callback.SendResult(this.UpdateNotificationMode);
        }

        public void StartSave()
        {
            this.SaveCount++;
        }

        public void GetIsCurrentUserCdAdmin(IGetIsCurrentUserCdAdminCallback callback)
        {
            callback.SendResult(this.CurrentUserIsCdAdmin);
        }
    }
}
