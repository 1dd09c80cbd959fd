using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using MITEZA.Localization;
using MITEZA.SystemConfiguration;

// Never add definitions to this file unless they
// are not specific to particular apps, or specific
// to how software retrieves some data on Office
// For instance, do not add definitions here about
// the properties of Markets, Markets Mobile, etc.

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Utility Class to work with MSO version from third party code.
    /// </summary>
    public static class MsoVersionHelper
    {
        #region Public Constants

        /// <summary>
        /// Current "latest" version of Mso supported by the software.
        /// </summary>
        public const MsoVersion LATEST = MsoVersion.Office16;

        /// <summary>
        /// Current "oldest" version of Mso supported by the software.
        /// </summary>
        public const MsoVersion OLDEST = MsoVersion.Office2010;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets list of MSO(s) versions that support 64-bit.
        /// </summary>
        /// <returns>List of MSO versions that support 64-bit</returns>
        public static List<MsoVersion> MsoVersionsThatSupport64Bit()
        {
            var result = new List<MsoVersion>();

            // Walks the enum's integer range 14 to 16; 13 is skipped by the Undefined check only
            // if it maps to Undefined, so any undefined integer in range is still cast and added.
            for (var i = (int)MsoVersion.Office2010; i <= (int)MsoVersion.Office16; ++i)
            {
                if ((MsoVersion)i != MsoVersion.Undefined)
                {
                    result.Add((MsoVersion)i);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets list of MSO(s) versions that support CTR.
        /// </summary>
        /// <returns>List of MSO versions that support Click-to-Run</returns>
        public static List<MsoVersion> MsoVersionsThatSupportCTR()
        {
            var result = new List<MsoVersion>();

            for (var i = (int)MsoVersion.Office2013; i <= (int)MsoVersion.Office16; ++i)
            {
                if ((MsoVersion)i != MsoVersion.Undefined)
                {
                    result.Add((MsoVersion)i);
                }
            }

            return result;
        }

        /// <summary>
        /// Tells us if an MSO version supports 64-bit.
        /// </summary>
        /// <param name="version">MSO version in question.</param>
        /// <returns>A boolean saying if this MSO version supports 64-bit.</returns>
        public static bool MsoVersionSupports64Bit(MsoVersion version)
        {
            // Undefined (0) and All (-1) compare below Office2010 and so report no 64-bit support.
            return (int)version >= (int)MsoVersion.Office2010;
        }

        /// <summary>
        /// Tells us if an MSO version supports CTR.
        /// </summary>
        /// <param name="version">MSO version in question.</param>
        /// <returns>A boolean saying if this MSO version supports Click-to-Run.</returns>
        public static bool MsoVersionSupportsCTR(MsoVersion version)
        {
            return (int)version >= (int)MsoVersion.Office2013;
        }

        /// <summary>
        /// Gets the public name of a given MSO version. Studios service
        /// see this.
        /// </summary>
        /// <param name="version">Typed MSO version.</param>
        /// <returns>String representing the consumer-friendly name.</returns>
        public static string GetMsoVersionName(MsoVersion version)
        {
            if (_msoVersionToNameMap.ContainsKey(version) == false)
            {
                // Values above Office16 are named by their enum text or number, e.g. 17 gives
                // "17", instead of throwing.
                if ((int)version > (int)MsoVersion.Office16)
                {
                    return version.ToString();
                }

                // Undefined, All and any value between defined members that is not mapped land
                // here and throw.
                throw new ArgumentException(string.Format(ResourceStrings.WindowsHelper_MsoVersionNotMapped, version));
            }
            else if (version == MsoVersion.Office16)
            {
                // Office 16 covers several releases, so its name comes from the registry, not from
                // the map entry.
                Office16ReleaseDetector detector = new Office16ReleaseDetector();
                return detector.GetVersion();
            }
            else
            {
                return _msoVersionToNameMap[version];
            }        }

        /// <summary>
        /// Gets the public name of a given MSO version. Studio services see
        /// this.
        /// </summary>
        /// <param name="version">String of MSO version from an environment.</param>
        /// <returns>String representing the consumer-friendly name.</returns>
        public static string GetMsoVersionName(string version)
        {
            return GetMsoVersionName(ParseMsoVersion(version));
        }

        /// <summary>
        /// Gets an MSO version enum from a string representing an MSO version. Can be used
        /// to get MSO versions from the environment. Handles MSO versions represented in
        /// 16.0, 15.0, and 1162.
        /// </summary>
        /// <param name="version">The string representing the MSO version coming
        /// from the environment.</param>
        /// <returns>An MSO version enum.</returns>
        public static MsoVersion GetMsoVersion(string version)
        {
            return ParseMsoVersion(version);
        }

        /// <summary>
        /// Gets an MSO version enum from an integer (typically created by a cast from
        /// another enum, say WiX.Msi.Database.MsoVersionEnumeration.
        /// </summary>
        /// <param name="i">The integer to map to an MSO version enum.</param>
        /// <returns>MsoVersion typed enum if i is recognized as a known int already mapped to an
        /// enum.</returns>
        public static MsoVersion GetMsoVersion(int i)
        {
            // Any number above 16 is treated as Office16, unlike GetMsoVersionName, which keeps
            // such values as they are.
            if (i > 16)
            {
                return MsoVersion.Office16;
            }

            if (!Enum.IsDefined(typeof(MsoVersion), i))
            {
                return MsoVersion.Undefined;
            }

            return (MsoVersion)i;
        }
        #endregion

        #region Private Static Methods

        /// <summary>
        /// Parses a string representing an MSO version from the environment.
        /// </summary>
        /// <param name="ver">String representing the MSO version retrieved
        /// from the environment.</param>
        /// <returns>An MSO version enum type value.</returns>
        private static MsoVersion ParseMsoVersion(string ver)
        {
            if (string.IsNullOrEmpty(ver))
            {
                return MsoVersion.Undefined;
            }

            // ver comes from the environment from various places and can be in many different
            // formats: 16.0, 16.0 (32-bit), 16.01162 (32-bit), 1162!*&^%&^$%&*%!#@#!);]]> or simply
            // semantic versioning like present, i.e. 1.0, 1.1, etc.
            // Use an escaped version number to avoid any symbols (since, after all, it is an environmental variable):
            var numberFilter = new Regex("(^[0-9]*)");
            // The pattern always matches, possibly with an empty string, so only the leading
            // digits are ever taken, e.g. "16.0 (32-bit)" gives "16".
            var match = numberFilter.Match(ver);

            double versionNumber = 0;

            if (match.Success)
            {
                // A failed parse leaves versionNumber at 0, which is Undefined; "1162" yields 1162, a value no
                // member defines.
                double.TryParse(match.Value, NumberStyles.Integer, CultureInfo.CurrentCulture, out versionNumber);
            }

            // The cast keeps values with no enum member; callers must not assume a named result.
            return (MsoVersion)versionNumber;
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Mapping of enum to Office build version to a user-friendly name that can be consumed
        /// throughout any of our applications.
        /// </summary>
        private static Dictionary<MsoVersion, string> _msoVersionToNameMap = new Dictionary<MsoVersion, string>()
        {
            {MsoVersion.Office2000, "2000"},
            {MsoVersion.OfficeXP, "XP (2002)"},
            {MsoVersion.Office2003, "2003"},
            {MsoVersion.Office2007, "2007"},
            {MsoVersion.Office2010, "2010"},
            {MsoVersion.Office2013, "2013"},
            {MsoVersion.Office16, "2016"},
        };
        #endregion
    }
}
