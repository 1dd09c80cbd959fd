/*
 * Reports whether any of the three process names in PROCESSLIST is running for the current user,
 * checking them in list order through PluginUtilities and returning true at the first match.
 */
using MITEZA.PluginManager.Model;
using System.Collections.Generic;

namespace MITEZA.PluginManager.ViewModel
{
    public class RunningOfficeApplicationsViewModel
    {
        private static List<string> PROCESSLIST = new List<string> { "EXCEL", "POWERPNT", "WINWORD" };

        public static bool CheckForRunningProcess()
        {
            foreach (string processName in PROCESSLIST)
            {
                if (PluginUtilities.IsProcessRunningForCurrentUser(processName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
