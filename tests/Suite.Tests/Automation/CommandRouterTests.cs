using System.Collections.Generic;
using System;
using System.Windows.Forms;
using FENDALIO.InputHandling;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using Microsoft.Practices.ServiceLocation;
using MITEZA.CommandRouter;
using MITEZA.Settings.QuickKeySettings;
using Suite.Tests.Settings;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;

namespace Suite.Tests.Automation
{
    // A command id (ribbon button, QuickKey, UI add-in) reaches its function through the host's
    // command router, which holds it back until the user has signed in.
    [Collection("Settings")]
    public class CommandRouterTests
    {
        private class ExcelToolsRouter : AbstractCommandRouter
        {
            public readonly List<string> Ran = new List<string>();
            public readonly List<bool> Interactivity = new List<bool>();

            /// <summary>
            /// ExcelQuickKeyManager.Instance is shared across tests. Bindings changed here must be
            /// restored, and the Settings collection keeps such tests from running in parallel.
            /// </summary>
            protected override QuickKeyManager KeyBindingManager => ExcelQuickKeyManager.Instance;

            /// <summary>
            /// This is empty because the tests initialize the router with a null application.
            /// </summary>
            protected override void InitializeInstanceFields(IOfficeApplication application)
            {
            }

            protected override void BuildCommandMap()
            {
                // Login must be mapped: while signed out, the router runs Login in place of the
                // command.
                AddCommandRouting("Login", ExcelCommandIds.Login, check => { Ran.Add("Login"); return true; });
                AddCommandRouting("IncreaseZoom", ExcelCommandIds.IncreaseZoom, check => { Ran.Add("IncreaseZoom"); return true; });
            }

            /// <summary>
            /// Calls are recorded; the signed-out test expects exactly one false while waiting for
            /// login.
            /// </summary>
            public override void SetApplicationInteractivityStatus(bool status)
            {
                Interactivity.Add(status);
            }
        }

        // The key hook hands each key-down to the QuickKey router (Excel's main window class).
        private class ExcelQuickKeys : AbstractQuickKeyRouter
        {
            public ExcelQuickKeys(AbstractCommandRouter router) : base(router)
            {
            }

            protected override IDictionary<int, QuickKeyBinding> KeyBindings => ExcelQuickKeyManager.Instance.KeyBindingsByCommandId;
            protected override string MainWindowClass => "XLMAIN";
            protected override bool EnableFENDALIOQuickKeys => true;

            public bool Press(Keys keys)
            {
                // The Keys value is passed as the first argument and zero as the second.
                var e = new KeyEventArgsFENDALIO((IntPtr)(int)keys, IntPtr.Zero);
                CheckIfQuickKey(this, e);
                // EatKey is true when the key was routed and kept from the application.
                return e.EatKey;
            }
        }

        private static SecurityProvider SignIn(string token)
        {
            // The settings host is started before the provider is resolved from the
            // ServiceLocator.
            SettingsHost.Start();
            var provider = ServiceLocator.Current.GetInstance<SecurityProvider>();
            // A null token leaves the store untouched. The signed-out test removes any token left
            // there itself.
            if (token != null)
            {
                // what the sign-in hands back into the session store
                provider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, token);
            }
            return provider;
        }

        [Fact]
        public void ACommandIdOrNameReachesItsFunctionWhenSignedIn()
        {
            CoreSettings.Instance.SecurityProvider = SignIn("token-" + Guid.NewGuid().ToString("N"));
            var router = new ExcelToolsRouter();
            router.Initialize(null);

            Assert.True(router.RouteCommand(ExcelCommandIds.IncreaseZoom));
            Assert.True(router.RouteCommand("IncreaseZoom"));
            // The first entry is the most recently routed id.
            Assert.Equal(ExcelCommandIds.IncreaseZoom, ExcelQuickKeyManager.Instance.RecentCommandIds.First.Value);
            // DecreaseZoom is not in the command map, so routing it returns false and nothing
            // runs.
            Assert.False(router.RouteCommand(ExcelCommandIds.DecreaseZoom));
            Assert.Equal(new[] { "IncreaseZoom", "IncreaseZoom" }, router.Ran);
        }

        [Fact]
        public void AQuickKeyResolvesToItsBoundCommandAndIsKeptFromTheApplication()
        {
            CoreSettings.Instance.SecurityProvider = SignIn("token-" + Guid.NewGuid().ToString("N"));
            var router = new ExcelToolsRouter();
            router.Initialize(null);
            var quickKeys = new ExcelQuickKeys(router);

            // the default binding of IncreaseZoom is Ctrl+Alt+=
            Assert.True(quickKeys.Press(Keys.Control | Keys.Alt | Keys.Oemplus));
            // Plain "=" has no binding, so it passes through to the application.
            Assert.False(quickKeys.Press(Keys.Oemplus));
            Assert.False(quickKeys.Press(Keys.Control | Keys.Alt | Keys.F12));
            Assert.Equal(new[] { "IncreaseZoom" }, router.Ran);
        }

        [Fact]
        public void AQuickKeyOnANativeCommandLeavesTheUsersBindingsAsTheyWere()
        {
            CoreSettings.Instance.SecurityProvider = SignIn("token-" + Guid.NewGuid().ToString("N"));
            var router = new ExcelToolsRouter();
            router.Initialize(null);
            var quickKeys = new ExcelQuickKeys(router);
            var selectAll = ExcelQuickKeyManager.Instance.KeyBindingsByCommandId[ExcelCommandIds.NativeExcelSelectAll];
            var nativeMask = selectAll.KeyMask;

            // the user moved Select All (natively Ctrl+A) onto Ctrl+Alt+Shift+F11; no tool routes it
            selectAll.KeyMask = "CAS-F11";
            try
            {
                // The native command has no routing, so the key is not eaten and the user's mask
                // stays.
                Assert.False(quickKeys.Press(Keys.Control | Keys.Alt | Keys.Shift | Keys.F11));
                Assert.Equal("CAS-F11", selectAll.KeyMask);
            }
            finally
            {
                selectAll.KeyMask = nativeMask;
            }
        }

        [Fact]
        public void SignedOutTheFirstCommandWaitsForLoginAndRunsOnceAfterIt()
        {
            var provider = SignIn(null);
            provider.SecuritySessionFolder.RemoveStoreItemValue(CommonConstants.SecurityAccessTokenName);
            CoreSettings.Instance.SecurityProvider = provider;
            var router = new ExcelToolsRouter();
            router.Initialize(null);

            Assert.True(router.RouteCommand(ExcelCommandIds.IncreaseZoom));
            // While waiting for login, a further command still returns true but does not start
            // Login again.
            Assert.True(router.RouteCommand(ExcelCommandIds.IncreaseZoom));
            Assert.Equal(new[] { "Login" }, router.Ran);
            Assert.Equal(new[] { false }, router.Interactivity);

            provider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, "token");
            router.ResumeCommandExecution();
            // The second resume runs nothing: the held command runs once after login.
            router.ResumeCommandExecution();
            Assert.Equal(new[] { "Login", "IncreaseZoom" }, router.Ran);
        }
    }
}
