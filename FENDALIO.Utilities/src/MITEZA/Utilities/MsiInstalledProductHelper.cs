using System.Text;

namespace MITEZA.Utilities
{
    public class MsiInstalledProductHelper
    {
        /// <summary>
        /// The default version string, incase it is not found
        /// </summary>
        private const string VERSION_DEFAULT = "1.0.0.0";

        /// <summary>
        /// The version property name
        /// </summary>
        private const string VERSION_PROPERTY = "VersionString";

        /// <summary>
        /// The installed Location property name
        /// </summary>
        private const string INSTALLED_LOCATION = "InstallLocation";

        /// <summary>
        /// Uses the native Windows Installer API to get the version string for the specified product on the localmachine.
        /// </summary>
        /// <param name="productCode">The product code.</param>
        /// <returns>The version string or the default version if not found.</returns>
        public static string GetApplicationVersion(string productCode)
        {
            if (string.IsNullOrEmpty(productCode))
            {
                return VERSION_DEFAULT;
            }
            // 512 characters is the buffer capacity given for the version string.
            var length = 512;
            string version = GetProperty(productCode, VERSION_PROPERTY, length);
            if (string.IsNullOrEmpty(version))
            {
                return VERSION_DEFAULT;
            }
            else
            {
                return version;
            }
        }

        public static string GetProperty(string productCode, string property, int bufferLength)
        {
            StringBuilder sb = new StringBuilder(bufferLength);

            // bufferLength is passed by ref, so the native call may change it; only a return code
            // of 0 is treated as success.
            var error = FENDALIO.PlatformInvoke.NativeMsiMethods.MsiGetProductInfo(productCode, property, sb, ref bufferLength);
            if (error == 0)
            {
                return sb.ToString();
            }
            else
            {
                FENDALIO.Logging.Logger.Default.Error("GetProperty Error, Error Code = " + error);
                // Every non-zero code is logged and turned into null, so callers cannot tell a
                // missing property from a buffer that was too small.
                return null;
            }
        }

        public static string GetProductCodeFromUpgradeCode(string upgradecode)
        {
            // The capacity of 39 holds a braced GUID of 38 characters plus the terminator.
            StringBuilder sb = new StringBuilder(39);

            int index = 0;
            while (true)
            {
                // The enumeration keeps overwriting the same buffer until a non-zero code ends the
                // loop, so the last related product found is returned. An empty string means none
                // was found.
                var error = FENDALIO.PlatformInvoke.NativeMsiMethods.MsiEnumRelatedProducts(upgradecode, 0, index, sb);
                if (error != 0)
                {
                    break;
                }
                index++;
            }

            return sb.ToString();
        }

        public static string GetApplicationInstalledLocation(string productCode)
        {
            if (string.IsNullOrEmpty(productCode))
            {
                return string.Empty;
            }
            // Install paths get a larger buffer of 2048 characters.
            var length = 2048;
            string version = GetProperty(productCode, INSTALLED_LOCATION, length);
            if (string.IsNullOrEmpty(version))
            {
                return string.Empty;
            }
            else
            {
                return version;
            }
        }
    }
}
