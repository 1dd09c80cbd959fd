using WELRINIX.Clients.Office.Common.Interop;

namespace WELRINIX.Clients.Office.PowerPoint.Interop
{
    /// <summary>
    /// The COM entry type PowerPoint loads; loading it is what triggers the add-in's setup.
    /// </summary>
    public class PowerPointActivator : WELRINIX.Clients.Office.Common.Interop.CommonActivator
    {
        static PowerPointActivator()
        {
            // Note: all static Office Add-Ins must have an explicit static constructor to force type-initialization
            // and ensure the bootstrapper gets executed before any other components are used.

            new PowerPointBootstrapper().Run();
        }
    }
}
