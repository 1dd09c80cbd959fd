using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MITEZA.Localization;

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Operating System information class
    /// </summary>
    public class OSInformation
    {
        /// <summary>
        /// Enum with information about the Windows operating system version
        /// </summary>
        public enum Version : int
        {
            WinUndefined = -1,
            Win2000,
            WinXP,
            Win2003,
            WinVista,
            Win2008,
            Win7,
            Win2008R2,
            Win8,
            Win81,
            Win2012,
            Win2012R2,
            Win10,

            // Other spellings callers use
            OSVersionUnknown = WinUndefined,
            WindowsXP = WinXP,
            WindowsVista = WinVista,
            Windows7 = Win7,
            Windows8 = Win8
        };

        #region Public Methods and Operators

        /// <summary>
        /// Retrieve the product Type
        /// </summary>
        /// <param name="resProductType"></param>
        public static void ProductType(out byte resProductType)
        {
            // Set before the call so the out value is defined even when the method throws.
            resProductType = 0;
            PlatformInvoke.Types.OSVERSIONINFOEX osInfo;

            osInfo = default(global::FENDALIO.PlatformInvoke.Types.OSVERSIONINFOEX);
            osInfo.Initialize();

            // On failure the Win32 error text is wrapped into a localized exception instead of
            // returning 0.
            if (PlatformInvoke.Kernel32.GetVersionEx(ref osInfo))
            {
                resProductType = osInfo.wProductType;
            }
            else
            {
                var errorMsg = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message;

                throw new Exception(string.Format(ResourceStrings.LocalSystem_CanotDetermine, errorMsg));
            }
        }
        /// <summary>
        /// Returns the Version of the Windows Operating System, or WinUndefined if it is not recognized.
        /// </summary>
        /// <returns></returns>
        public static Version GetVersion()
        {
            Version version = Version.WinUndefined;

            // Get once instead of twice
            byte productType = 0;
            var windowsMajorVersion = Environment.OSVersion.Version.Major;
            var windowsMinorVersion = Environment.OSVersion.Version.Minor;

            // 5:Win2k, XP, Server 2003; 6:Vista to 8.1, Server 2008 to 2012 R2; 10:Win10
            if (windowsMajorVersion > 5 && windowsMajorVersion < 10)
            {
                // Product type is queried only for major version 6 and stays 0 otherwise, which
                // the version 10 branch relies on.
                ProductType(out productType);
            }

            switch (windowsMajorVersion)
            {
                case 5:
                    switch (windowsMinorVersion)
                    {
                        case 0:
                            version = Version.Win2000;
                            break;
                        case 1:
                            version = Version.WinXP;
                            break;
                        case 2:
                            version = Version.Win2003;
                            break;
                    }

                    break;
                case 6:
                    switch (windowsMinorVersion)
                    {
                        case 0:
                            switch (productType)
                            {
                                // Product type 1 marks a workstation, 2 a domain controller and 3 a
                                // server; other values leave the result WinUndefined.
                                case 1:
                                    version = Version.WinVista;
                                    break;
                                case 2:
                                case 3:
                                    version = Version.Win2008;
                                    break;
                            }

                            break;
                        case 1:
                            switch (productType)
                            {
                                case 1:
                                    version = Version.Win7;
                                    break;
                                case 2:
                                case 3:
                                    version = Version.Win2008R2;
                                    break;
                            }

                            break;
                        case 2:
                            switch (productType)
                            {
                                case 1:
                                    version = Version.Win8;
                                    break;
                                case 2:
                                case 3:
                                    version = Version.Win2012;
                                    break;
                            }

                            break;
                        case 3:
                            switch (productType)
                            {
                                case 1:
                                    version = Version.Win81;
                                    break;
                                case 2:
                                case 3:
                                    version = Version.Win2012R2;
                                    break;
                            }

                            break;
                    }

                    break;
                case 10:
                    // productType is always 0 here, so every 10.0 system, client or server, is
                    // reported as Win10.
                    if (windowsMinorVersion == 0 && productType == 0)
                    {
                        version = Version.Win10;
                    }

                    break;

            }

            // Unrecognised combinations, such as 5.3 or a major version other than 5, 6 or 10,
            // return WinUndefined.
            return version;
        }

        /// <summary>
        /// Returns the OSVersion Name of the current operating system as string
        /// </summary>
        /// <returns></returns>
        public static string GetVersionName()
        {
            return GetVersionName(GetVersion());
        }

        /// <summary>
        /// Returns the OSVersion Name as string via passed in OSVersion object
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string GetVersionName(Version version)
        {
            if (_versionToNameMap.ContainsKey(version))
            {
                return _versionToNameMap[version];
            }

            // Every enum member is in the map, so null comes only from a cast integer outside the
            // enum.
            return null;
        }

        /// <summary>
        /// Returns current version number of Windows as a System.Version object
        /// </summary>
        /// <returns></returns>
        public static System.Version VersionNumber()
        {
            return Environment.OSVersion.Version;
        }

        /// <summary>
        /// Returns X64 on a 64-bit operating system, otherwise X86.
        /// </summary>
        /// <returns></returns>
        public static CpuArchitecture GetArchitecture()
        {
            // Reports the bitness of the operating system, not of the current process.
            if (Environment.Is64BitOperatingSystem)
            {
                return CpuArchitecture.X64;
            }

            return CpuArchitecture.X86;
        }
        #endregion

        #region Static Fields

        /// <summary>
        /// Static member map of Windows OS Version to a readable name.
        /// </summary>
        private static Dictionary<Version, string> _versionToNameMap = new Dictionary<Version, string>()
           {
              {Version.WinUndefined, "Unknown"},
              {Version.Win2000, "2000"},
              {Version.WinXP, "XP"},
              {Version.Win2003, "Server 2003"},
              {Version.WinVista, "Vista"},
              {Version.Win2008, "Server 2008"},
              {Version.Win7, "7"},
              {Version.Win2008R2, "Server 2008 R2"},
              {Version.Win8, "8"},
              {Version.Win81, "8.1"},
              {Version.Win2012, "Server 2012"},
              {Version.Win2012R2, "Server 2012 R2"},
              {Version.Win10, "10"}
           };
        #endregion
    }
}
