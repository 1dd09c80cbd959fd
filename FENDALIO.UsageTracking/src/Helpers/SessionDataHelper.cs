/*
 * Collects machine facts for usage records once, on first use of Default: processor clock speed
 * and installed memory through WMI queries, and a plugin version string tagged by how it was
 * installed. Each value is computed in the constructor and afterwards only read through the
 * properties. WMI failures are logged and replaced by sentinel values instead of being thrown.
 */
using System;
using System.Deployment.Application;
using System.Management;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace FENDALIO.UsageTracking.Helpers
{
    internal class SessionDataHelper
    {
        private static SessionDataHelper _instance;
        /// <summary>
        /// Lazily creates the shared instance on first read; later reads return the same object.
        /// </summary>
        public static SessionDataHelper Default
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SessionDataHelper();
                }

                return _instance;
            }
        }

        internal int CPU { get; private set; }
        internal int AvailableMemory { get; private set; }
        internal int HostApp { get; private set; }
        internal string PluginVersion { get; private set; }

        internal SessionDataHelper()
        {
            UpdateCPU();
            UpdateAvailableMemory();
            GetPluginVersion();
        }

        private void UpdateCPU()
        {
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                // Only the first processor instance is read, and CurrentClockSpeed is in MHz; if
                // WMI returns no instances, CPU keeps its default 0.
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    CPU = Convert.ToInt32(managementObject.Properties["CurrentClockSpeed"].Value);
                    break;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Could not determine CPU info for usage tracking.");
                CPU = 0;
            }
        }

        private void UpdateAvailableMemory()
        {
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_ComputerSystem");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // TotalPhysicalMemory is in bytes; dividing by 1,048,576 gives MiB, e.g.
                    // 17,179,869,184 becomes 16,384.
                    AvailableMemory = (int)(Convert.ToUInt64(managementObject.Properties["TotalPhysicalMemory"].Value) / 1048576);
                    break;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Could not determine available memory for usage tracking.");
                // -1 marks a failed query, unlike CPU, whose failure value is 0.
                AvailableMemory = -1;
            }
        }

        private enum PLUGIN_INSTALLATIONTYPE_SUFFIX
        {
            A,  // Add-in
            M   // MSI-Based Installation
        }

        private void GetPluginVersion()
        {
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment currentDeployment = ApplicationDeployment.CurrentDeployment;
                if (currentDeployment != null)
                {
                    PluginVersion = currentDeployment.CurrentVersion + PLUGIN_INSTALLATIONTYPE_SUFFIX.A.ToString();
                }
            }
            else
            {
                PluginVersion = RegistryOfficeSettings.Default.OfficeToolsVersion + PLUGIN_INSTALLATIONTYPE_SUFFIX.M.ToString();
            }
        }
    }
}
