/*
 * Checks network reach by opening a TCP connection to port 80 on each host in a list, logging
 * diagnostics lines along the way. The host list comes from the NetworkTestHosts setting when that
 * has entries, otherwise from PIMConstants.VALVALOR_PRIMARY_IPS. CHINA_DOMAIN is added for
 * machines in the China Standard Time zone. The test fails if any host is unreachable, and it
 * cannot be fixed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Net;
using System.Net.Sockets;
using MITEZA.Utilities;
using MITEZA.PluginManager.ViewModel;

namespace MITEZA.PluginManager.Model
{
    public class ValvaLorNetworkTest : HealthTest
    {
        /// <summary>
        /// Milliseconds, used both for the socket timeouts and for the wait on the connect. The
        /// connect wait per host is capped at 1.2 seconds, but the DNS lookup is not covered.
        /// </summary>
        public const int TIMEOUT = 1200;
        public const string CHINA_DOMAIN = "regional-host.example";
        public ValvaLorNetworkTest()
        {
            this.Name = "Network Test";
            this.ErrorMessage = "The network test has failed. Please view diagnostics log for more details.";
            this.Fixable = HealthTestFixable.NOT_FIXABLE;
        }

        public override bool Test(bool disableErrorMessages = false)
        {
            bool testStatus = true;
            //Log all reachable/unreachable if troubleshooting
            LoggingViewModel.Instance.UpdateLogFile("", LoggingViewModel.LogFileType.DIAGNOSTICS);
            LoggingViewModel.Instance.UpdateLogFile("Network Status Results", LoggingViewModel.LogFileType.DIAGNOSTICS);
            LoggingViewModel.Instance.UpdateLogFile("----------------------------------------", LoggingViewModel.LogFileType.DIAGNOSTICS);
            var sites = Properties.Settings.Default.NetworkTestHosts.Count > 0 ? Properties.Settings.Default.NetworkTestHosts.Cast<string>().ToList() : PIMConstants.VALVALOR_PRIMARY_IPS;
            // Skipped when the host is already listed, so it is never tested twice.
            if (IsChinaRegion() && !sites.Contains(CHINA_DOMAIN))
            {
                sites.Add(CHINA_DOMAIN);
            }
            // Every host is tried with no early exit, so later hosts are still checked and logged
            // after a failure.
            foreach (string ipaddress in sites)
            {
                if (!this.isHostReachable(ipaddress))
                {
                    testStatus = false; // set status to false to indicate failure
                }
            }
            return testStatus;
        }

        public static bool IsChinaRegion()
        {
            string chinaTimeZoneIdString = "China Standard Time";
            return TimeZoneInfo.Local.Id == chinaTimeZoneIdString;
        }


       
        private bool isHostReachable(string ipaddress)
        {
            try
            {
                // Only the first resolved address is tried. A lookup failure throws into the catch
                // and is logged as Not Reachable with the exception message.
                IPAddress hostIPAddress = Dns.GetHostEntry(ipaddress).AddressList[0];
                using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, TIMEOUT);
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, TIMEOUT);

                    var ar = socket.BeginConnect(new IPEndPoint(hostIPAddress, 80), null, null);
                    // A timeout returns false without writing a log line, since neither the
                    // success branch nor the catch runs. Disposing the socket then closes the
                    // pending connect.
                    var connectSuccess = ar.AsyncWaitHandle.WaitOne(TIMEOUT);
                    if (connectSuccess && socket.Connected)
                    {
                        string successMsg = String.Format("{0}: {1}", ipaddress, "Reachable");
                        LoggingViewModel.Instance.UpdateLogFile(successMsg, LoggingViewModel.LogFileType.DIAGNOSTICS);
                    }
                    // A completed but refused connect returns false here, since the socket is
                    // not connected.
                    return connectSuccess && socket.Connected;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = String.Format("{0}: {1} - {2}", ipaddress, "Not Reachable", ex.Message);
                LoggingViewModel.Instance.UpdateLogFile(errorMessage, LoggingViewModel.LogFileType.DIAGNOSTICS);
            }
            return false;
        }
        public override bool Fix()
        {
            throw new NotSupportedException();
        }
    }
}
