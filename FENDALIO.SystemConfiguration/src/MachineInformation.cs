/*
 * Gathers machine details: a cached, colon-separated MAC address picked from the network
 * interfaces, and the folder the executing assembly was loaded from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Machine information class used for research.
    /// </summary>
    public static class MachineInformation
    {
        #region Public Methods and Operators

        /// <summary>
        /// Cache for GetMacAddress; it stays null while no interface reports a usable address, so
        /// later calls search again.
        /// </summary>
        private static string _mac;

        public static string GetMacAddress()
        {
            if (string.IsNullOrEmpty(_mac))
            {
                var mac = new List<string>(10);
                var value = new StringBuilder();
                var count = 0;
                foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    var address = nic.GetPhysicalAddress().ToString();

                    // Empty addresses and this one fixed address string are left out.
                    if (string.IsNullOrEmpty(address) == false && address.Equals("00000000000000E0") == false)
                    {
                        mac.Add(address);
                    }
                }

                if (mac.Count > 0)
                {
                    // Sorting makes the pick independent of the order in which interfaces are
                    // enumerated.
                    mac.Sort();

                    var firstMac = mac[0];
                    // A colon follows every second character, so "001A2B3C4D5E" becomes
                    // "00:1A:2B:3C:4D:5E:".
                    foreach (var i in firstMac)
                    {
                        value.Append(i);
                        count++;
                        if (count % 2 == 0)
                        {
                            value.Append(":");
                        }
                    }

                    // Dropping the last character removes the trailing colon.
                    _mac = value.ToString(0, value.Length - 1);
                }
            }

            return _mac;
        }

        /// <summary>
        /// Returns the directory of the executing assembly, taken from its code base.
        /// The code base is an URL beginning with "file:///" (URLs are used in ClickOnce deployment).
        /// </summary>
        public static string GetClickOnceVstoInstallationDirectory()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // CodeBase is a file URL; LocalPath turns it into a local file path whose directory is
            // returned.
            var path = new Uri(assembly.CodeBase);
            return Path.GetDirectoryName(path.LocalPath.ToString());
        }

        #endregion
    }
}
