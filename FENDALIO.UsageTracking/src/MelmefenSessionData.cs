using System;
using FENDALIO.SystemConfiguration;
using FENDALIO.UsageTracking.Helpers;

namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// Data shared by all events sent by MELMEFEN to the Kafka endpoint.
    /// </summary>
    public class MelmefenSessionData
    {
        /// <summary>
        /// Keeps -1 only until the constructor runs, since the constructor always assigns the user
        /// id passed in.
        /// </summary>
        private int _keyOnlineUser = -1;
        private string _ipAddress = "";


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="officeVersion"></param>
        /// <param name="hostApp"></param>
        /// <param name="userId"></param>
        /// <param name="ipAddress"></param>
        public MelmefenSessionData(string officeVersion, string hostApp, int userId, string ipAddress)
        {
            this.HostApp = hostApp;
            _keyOnlineUser = userId;
            _ipAddress = ipAddress;
            this.OfficeVersion = officeVersion;
        }

        /// <summary>
        /// User Id
        /// </summary>
        public int KeyOnlineUser
        {
            get
            {
                return _keyOnlineUser;
            }
        }


        /// <summary>
        /// Host application name
        /// </summary>
        public string HostApp
        {
            get;
            private set;
        }


        /// <summary>
        /// Local machine IP address
        /// </summary>
        public string IpAddress
        {
            get
            {
                return _ipAddress;
            }
        }


        /// <summary>
        /// Local machine Mac address
        /// </summary>
        public string MacAddress
        {
            get
            {
                // Read on every access rather than cached, so each event records whatever the
                // helper returns at write time.
                return MachineInformation.GetMacAddress();
            }
        }


        /// <summary>
        /// Local machine name
        /// </summary>
        public string MachineName
        {
            get
            {
                return System.Environment.MachineName;
            }
        }


        /// <summary>
        /// Local machine MELMEFEN plugin version
        /// </summary>
        public string PluginVersion
        {
            get
            {
                // The suffix reflects the bitness of the current process, not of the OS, so 32-bit
                // Office on 64-bit Windows yields "x32".
                string pluginVersion = SessionDataHelper.Default.PluginVersion;
                if (Environment.Is64BitProcess)
                {
                    pluginVersion += "x64";
                }
                else
                {
                    pluginVersion += "x32";
                }
                return pluginVersion;
            }
        }


        /// <summary>
        /// Windows version on local machine
        /// </summary>
        public string WindowsVersion
        {
            get
            {
                return OSInformation.GetVersionName();
            }
        }


        /// <summary>
        /// Microsoft Office version installed on local machine
        /// </summary>
        public string OfficeVersion
        {
            get;
            set;
        }


        /// <summary>
        /// CPU consumption on local machine
        /// </summary>
        public int CPU
        {
            // Sampled again on every read, so two events in one session can carry different CPU
            // and memory figures.
            get
            {
                return SessionDataHelper.Default.CPU;
            }
        }


        /// <summary>
        /// Available memory on local machine
        /// </summary>
        public int Memory
        {
            get
            {
                return SessionDataHelper.Default.AvailableMemory;
            }
        }
    }
}
