// Stand-in for the third-party slide library add-in (a PowerPoint COM add-in of another maker): PowerPoint loads it
// and it hands itself out as its COMAddIn.Object. The suite finds the add-in by its GUID and asks this object for
// its interop connection by name (GetSlidesV1InteropConnection). Its loading finishes after PowerPoint's start.
using System;
using System.Runtime.InteropServices;
using Extensibility;

namespace Empower.AddIn
{
    [ComVisible(true)]
    [Guid("A6EAC3D6-1940-4212-A97F-D6CBD7628C9C")]
    [ProgId(EmpowerAddIn.ProgId)]
    public class EmpowerAddIn : IDTExtensibility2
    {
        /// <summary>The GUID under which PowerPoint lists the add-in, as the suite looks it up.</summary>
        public const string Guid = "{A6EAC3D6-1940-4212-A97F-D6CBD7628C9C}";

        public const string ProgId = "Empower.AddIn";

        public EmpowerAddIn()
        {
            this.Interop = new EmpowerSlidesInterop();
        }

        /// <summary>The add-in's state: what it was asked to open and what it holds.</summary>
        public EmpowerSlidesInterop Interop { get; }

        public object GetSlidesV1InteropConnection()
        {
            return this.Interop;
        }

        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            ((Microsoft.Office.Core.COMAddIn)AddInInst).Object = this;
        }

        public void OnStartupComplete(ref Array custom)
        {
            this.Interop.CompleteInitialization();
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }
    }
}
