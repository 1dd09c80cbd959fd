using System;
using System.IO;
using System.Linq;
using Extensibility;
using FENDALIO.Excel;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;
using Suite.Tests.ProductQuery;
using Suite.Tests.Settings;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;

namespace Suite.Tests.AddIns
{
    // The tools ask the host's UI add-in for its actions by name (MITEZA.UiOfficeComBridge's bridges, WELRINIX.Clients.Office.Common InvokeActionAsync3, which
    // finds the name in the action table of the add-in's UserInterface.resx): the add-in connected as Office
    // connects it finds the names the tools send. The page an action opens needs a renderer: under Mono its
    // host window is not made here.
    public class UiActionTests
    {
        /// <summary>Excel's jobs, in the add-in's domain: the add-in signed in, the tools' router set up as Startup does.</summary>
        public class Excel : MarshalByRefObject
        {
            private static readonly Lazy<bool> Started = new Lazy<bool>(() =>
            {
                OfficeModel model = ConnectedExcel.Current.Model;
                // the sign-in page's part: the token into the add-in's security session; the tools read that session
                model.SecurityProvider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, "token-" + Guid.NewGuid().ToString("N"));
                SettingsHost.Start();
                CoreSettings.Instance.SecurityProvider = model.SecurityProvider;
                ConnectedExcel.Current.Application.Workbooks.Add();
                ExcelCommandRouter.Instance.Initialize(FENDALIO.ExcelWrappers.Application.CreateWrapper(ConnectedExcel.Current.Application));
                return true;
            });

            /// <summary>Routes the tools' command to the add-in, then: whether the add-in has the action of the name.</summary>
            public bool Run(int commandId, string action)
            {
                Assert.True(Started.Value && ExcelCommandRouter.Instance.RouteCommand(commandId));
                return ConnectedExcel.Current.Model.InvokeActionAsync3(action, null, null);
            }
        }

        /// <summary>PowerPoint's or Word's add-in connected in a domain of its own; whether it has each action.</summary>
        public class Office : MarshalByRefObject
        {
            public bool[] Find(string app, string[] actions)
            {
                string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WELRINIX.Clients.Office." + app + ".dll.settings");
                if (!File.Exists(settingsFile))
                {
                    File.WriteAllText(settingsFile, "<configuration><appSettings><MinimumRequiredIEVersion>4.0.0.0</MinimumRequiredIEVersion></appSettings></configuration>");
                }
                object application = app == "Word" ? (object)new Microsoft.Office.Interop.Word.ApplicationClass() : new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                var addIns = (COMAddInsStandIn)(app == "Word" ? ((Microsoft.Office.Interop.Word.ApplicationClass)application).COMAddIns : ((Microsoft.Office.Interop.PowerPoint.ApplicationClass)application).COMAddIns);
                CommonActivator activator = app == "Word" ? (CommonActivator)new WELRINIX.Clients.Office.Word.Interop.WordActivator() : new WELRINIX.Clients.Office.PowerPoint.Interop.PowerPointActivator();
                var comAddIn = addIns.Add("WELRINIX.Clients.Office." + app + "." + app + "AddIn", null, app);
                addIns.Add("MITEZA." + app + "Shell", null, "shell").Connect = true;
                var addIn = (AddInBase)activator.AddIn;
                Array custom = new object[0];
                addIn.OnConnection(application, ext_ConnectMode.ext_cm_Startup, comAddIn, ref custom);
                var model = (OfficeModel)((IOfficeModelProvider)addIn).Model;
                bool[] found = actions.Select(a => model.InvokeActionAsync3(a, null, null)).ToArray();
                addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                return found;
            }
        }

        private static bool Excels(int commandId, string action)
        {
            using (var host = new ExcelAddInHost())
            {
                return host.Create<Excel>().Run(commandId, action);
            }
        }

        private static bool[] Find(string app, params string[] actions)
        {
            var domain = AppDomain.CreateDomain(app, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                return ((Office)domain.CreateInstanceAndUnwrap(typeof(Office).Assembly.FullName, typeof(Office).FullName)).Find(app, actions);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void ExcelsIdentifierLookupCommandReachesTheIdentifierLookupAction()
        {
            Assert.True(Excels(ExcelCommandIds.IdentifierLookup, UiActionConstants.IdentifierLookup));
        }

        [Fact]
        public void ExcelsRefreshSelectionCommandReachesTheRefreshSelectedCellsActionAndAnUnknownNameIsNotFound()
        {
            using (var host = new ExcelAddInHost())
            {
                var excel = host.Create<Excel>();
                Assert.True(excel.Run(ExcelCommandIds.RefreshSelection, "refreshDataSelectedCells"));
                Assert.False(excel.Run(ExcelCommandIds.RefreshSelection, "noSuchAction"));
            }
        }

        [Fact]
        public void PowerPointsAddInHasTheActionsThePowerPointToolsAskFor()
        {
            Assert.Equal(new[] { true, true, true, true, true, false }, Find("PowerPoint", UiActionConstants.OfficeToolsManager, UiActionConstants.LaunchLinkManager,
                UiActionConstants.LaunchPresentationTools, UiActionConstants.LaunchTaskPaneChartBuilder, UiActionConstants.LaunchSwapPositionSettings, "noSuchAction"));
        }

        [Fact]
        public void WordsAddInHasTheActionsTheWordToolsAskFor()
        {
            Assert.Equal(new[] { true, true, true, true }, Find("Word", UiActionConstants.OfficeToolsManager, UiActionConstants.LaunchLinkManager,
                UiActionConstants.LaunchChartBuilder, UiActionConstants.LaunchTaskPaneChartBuilder));
        }
    }
}
