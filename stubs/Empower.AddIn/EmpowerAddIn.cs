// Stand-in for the third-party slide library add-in (a PowerPoint COM add-in of another maker): the object
// PowerPoint hands out as the add-in's COMAddIn.Object. The suite finds the add-in by its GUID and asks this
// object for its interop connection by name (GetSlidesV1InteropConnection).
namespace Empower.AddIn
{
    public class EmpowerAddIn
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
    }
}
