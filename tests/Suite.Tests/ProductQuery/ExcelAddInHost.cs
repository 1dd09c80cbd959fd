using System;
using System.IO;
using Extensibility;
using Microsoft.Office.Core.StandIn;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Models;

namespace Suite.Tests.ProductQuery
{
    /// <summary>
    /// The Excel stand-in with the WELRINIX Excel add-in connected as Office connects it (the MITEZA shell beside it),
    /// in an application domain of its own: the add-in's start fills process-wide state that other tests must not see.
    /// One per test class (an xunit class fixture): its tests run their jobs in that domain; afterwards the add-in is
    /// disconnected and the domain unloaded.
    /// </summary>
    public class ExcelAddInHost : IDisposable
    {
        private readonly AppDomain domain = AppDomain.CreateDomain("ExcelAddIn", null, AppDomain.CurrentDomain.SetupInformation);
        private readonly ConnectedExcel excel;

        public ExcelAddInHost()
        {
            this.excel = this.Create<ConnectedExcel>();
        }

        /// <summary>An object of the test's in the add-in's domain, to run a job there.</summary>
        public T Create<T>() where T : MarshalByRefObject
        {
            return (T)this.domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        public void Dispose()
        {
            try
            {
                this.excel.Disconnect();
            }
            finally
            {
                AppDomain.Unload(this.domain);
            }
        }
    }

    /// <summary>The connected Excel in the add-in's domain.</summary>
    public class ConnectedExcel : MarshalByRefObject
    {
        private Array custom = new object[0];

        public ConnectedExcel()
        {
            // the add-in's local settings (the example's, where the build put them beside it)
            string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WELRINIX.Clients.Office.Excel.dll.settings");
            if (!File.Exists(settingsFile))
            {
                File.WriteAllText(settingsFile, "<configuration><appSettings><MinimumRequiredIEVersion>4.0.0.0</MinimumRequiredIEVersion><LanbeLioHostName>127.0.0.1</LanbeLioHostName></appSettings></configuration>");
            }
            this.Application = new Microsoft.Office.Interop.Excel.ApplicationClass();
            var comAddIn = this.Application.COMAddInsObject.Add("WELRINIX.Clients.Office.Excel.ExcelAddIn", null, "Excel");
            this.Application.COMAddInsObject.Add("MITEZA.ExcelShell", null, "shell").Connect = true;
            this.AddIn = (AddInBase)new WELRINIX.Clients.Office.Excel.Interop.ExcelActivator().AddIn;
            this.AddIn.OnConnection(this.Application, ext_ConnectMode.ext_cm_Startup, comAddIn, ref this.custom);
            this.Model = (OfficeModel)((IOfficeModelProvider)this.AddIn).Model;
            Current = this;
        }

        /// <summary>The connected Excel of this domain.</summary>
        public static ConnectedExcel Current { get; private set; }

        public Microsoft.Office.Interop.Excel.ApplicationClass Application { get; }

        public AddInBase AddIn { get; }

        public OfficeModel Model { get; }

        public void Disconnect()
        {
            this.AddIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref this.custom);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
