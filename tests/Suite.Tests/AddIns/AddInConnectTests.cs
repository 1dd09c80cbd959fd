using System;
using System.Collections.Generic;
using System.IO;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Models;
using Xunit;

namespace Suite.Tests.AddIns
{
    public class AddInConnectTests
    {
        /// <summary>
        /// Office's part, run in an application domain of its own: an add-in's start fills process-wide
        /// state (its bootstrapper's container, the Enterprise Library configuration) that the other
        /// tests must not see.
        /// </summary>
        public class Office : MarshalByRefObject
        {
            public Dictionary<string, string> ConnectAndDisconnect(string app)
            {
                // the add-in's local settings (the example's, where the build put them beside it)
                string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WELRINIX.Clients.Office." + app + ".dll.settings");
                // The file is written only when missing, so a settings file the build already put
                // beside the add-in is kept as it is.
                if (!File.Exists(settingsFile))
                {
                    File.WriteAllText(settingsFile, "<configuration><appSettings><MinimumRequiredIEVersion>4.0.0.0</MinimumRequiredIEVersion></appSettings></configuration>");
                }
                object application;
                COMAddIns addIns;
                CommonActivator activator;
                if (app == "Excel")
                {
                    var excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
                    application = excel;
                    addIns = excel.COMAddInsObject;
                    activator = new WELRINIX.Clients.Office.Excel.Interop.ExcelActivator();
                }
                else if (app == "Word")
                {
                    var word = new Microsoft.Office.Interop.Word.ApplicationClass();
                    application = word;
                    addIns = word.COMAddIns;
                    activator = new WELRINIX.Clients.Office.Word.Interop.WordActivator();
                }
                else
                {
                    var powerPoint = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                    application = powerPoint;
                    addIns = powerPoint.COMAddIns;
                    activator = new WELRINIX.Clients.Office.PowerPoint.Interop.PowerPointActivator();
                }

                var comAddIn = ((COMAddInsStandIn)addIns).Add("WELRINIX.Clients.Office." + app + "." + app + "AddIn", null, app);
                // the MITEZA shell of the host is connected: the add-in shows its ribbon only beside it
                ((COMAddInsStandIn)addIns).Add("MITEZA." + app + "Shell", null, "shell").Connect = true;
                var addIn = (AddInBase)activator.AddIn;
                // One empty custom array is passed by ref to each of the connect, startup-complete
                // and disconnect calls.
                Array custom = new object[0];
                // OnConnection comes before OnStartupComplete, the order Office uses at startup.
                addIn.OnConnection(application, ext_ConnectMode.ext_cm_Startup, comAddIn, ref custom);
                addIn.OnStartupComplete(ref custom);

                var answers = new Dictionary<string, string>();
                answers["type"] = addIn.GetType().FullName;
                answers["ribbon"] = addIn.GetCustomUI("Microsoft." + app);
                var login = new RibbonControlStandIn("showLogin", null, null);
                // This joins label, enabled and visible; bool.ToString gives "True" or "False".
                answers["login"] = addIn.GetRibbonControlLabel(login) + "|" + addIn.GetRibbonControlEnabled(login) + "|" + addIn.GetRibbonControlVisible(login);
                // the paste-with-link button's image follows the default paste type
                if (app != "Excel")
                {
                    var paste = new RibbonControlStandIn("pasteWithLinkMainButton", null, null);
                    // When there is no image, the null-conditional leaves the part after the bar
                    // empty.
                    answers["paste"] = addIn.GetRibbonControlLabel(paste) + "|" + addIn.GetRibbonControlImage(paste)?.GetType().Name;
                }

                // the shell's tools reach the add-in through its COM add-in object, as the interface they cast it to
                object settings = app == "Excel" ? ((FENDALIO.Interfaces.ISNLOfficeExcel)comAddIn.Object).OfficeApiSettings()
                    : app == "Word" ? ((FENDALIO.Interfaces.IGObleViaWord)comAddIn.Object).OfficeApiSettings()
                    : ((FENDALIO.Interfaces.IGObleViaPowerPoint)comAddIn.Object).OfficeApiSettings();
                answers["settings"] = Convert.ToString(settings);

                // The model is taken before disconnecting so it can be compared afterwards.
                // "released" is True when the Model read after disconnection is any other
                // reference, null included.
                var model = ((IOfficeModelProvider)addIn).Model;
                addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                answers["released"] = (!ReferenceEquals(model, ((IOfficeModelProvider)addIn).Model)).ToString();
                return answers;
            }
        }

        internal static Dictionary<string, string> Run(string app)
        {
            // The domain gets the current setup, so it loads the same assemblies from the same
            // base directory the settings file is written to.
            var domain = AppDomain.CreateDomain(app, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Office derives from MarshalByRefObject, so this is a proxy. The dictionary of
                // strings comes back serialized into this domain.
                var office = (Office)domain.CreateInstanceAndUnwrap(typeof(Office).Assembly.FullName, typeof(Office).FullName);
                return office.ConnectAndDisconnect(app);
            }
            finally
            {
                // Unloading in finally drops the add-in's process-wide state even when the call
                // throws.
                AppDomain.Unload(domain);
            }
        }

        [Theory]
        [InlineData("PowerPoint", "Login Label", "Paste With Link Label")]
        [InlineData("Word", "Login Label", "Paste With Link Label")]
        public void AddInConnectsAnswersItsRibbonAndDisconnects(string app, string loginLabel, string pasteLabel)
        {
            var answers = Run(app);

            Assert.Equal("WELRINIX.Clients.Office." + app + "." + app + "AddIn", answers["type"]);
            Assert.Contains("id=\"showLogin\"", answers["ribbon"]);
            Assert.Contains("onAction=\"OnRibbonAction\"", answers["ribbon"]);
            Assert.Contains("http://schemas.microsoft.com/office/2009/07/customui", answers["ribbon"]);
            Assert.Equal(loginLabel + "|True|True", answers["login"]);
            Assert.Equal(pasteLabel + "|Bitmap", answers["paste"]);
            Assert.Contains("\"clientVersion\"", answers["settings"]);
            Assert.Equal("True", answers["released"]);
        }

        /// <summary>
        /// Excel gives no paste answer, so only type, settings and release are checked.
        /// </summary>
        [Fact]
        public void ExcelAddInHandsTheShellItsModelAsTheInterfaceTheToolsCastTo()
        {
            var answers = Run("Excel");

            Assert.Equal("WELRINIX.Clients.Office.Excel.ExcelAddIn", answers["type"]);
            Assert.Contains("\"clientVersion\"", answers["settings"]);
            Assert.Equal("True", answers["released"]);
        }
    }
}
