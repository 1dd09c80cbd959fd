/*
 * Reads the ribbon-invalidation throttle interval, in milliseconds, from a setting exposed by the
 * Excel UI bridge, with a floor of 250 and a fallback of 5000 on any exception.
 */
using FENDALIO.ExcelWrappers;
using MITEZA.UiOfficeComBridge;
using System;

namespace FENDALIO.Excel
{
    public static class ExcelApiHelper
    {
        public static int GetThrottleValue(Application application)
        {
            int throttleMs = 5000;
            var bridge = new ExcelUiComBridge(application);
            try
            {
                if (bridge != null)
                {
                    // Example: a stored 100 yields 250, while 1000 stays 1000.
                    throttleMs = Math.Max(Convert.ToInt32(bridge.GetSetting("ThrottleInvalidateRibbonMilliseconds")), 250);
                }
            }
            catch
            {
                throttleMs = 5000;
            }
            return throttleMs;
        }
    }
}
