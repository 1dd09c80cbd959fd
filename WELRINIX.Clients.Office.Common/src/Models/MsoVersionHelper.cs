using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using WELRINIX.Clients.Office.Common.Legacy;

namespace WELRINIX.Clients.Office.Common.Models
{
    public static class MsoVersionHelper
    {
        /// <summary>
        /// LATEST is the newest version with a name in the map. GetMsoVersionName treats any value
        /// numbered above it as a future version instead of failing.
        /// </summary>
        public const MsoVersion LATEST = MsoVersion.Office2016;
        public const MsoVersion OLDEST = MsoVersion.Office2010;

        /// <summary>
        /// The Office2016 entry is never returned as a name. It must stay so that the ContainsKey
        /// check lets Office2016 reach the release detector.
        /// </summary>
        private static Dictionary<MsoVersion, string> _msoVersionToNameMap = new Dictionary<MsoVersion, string>()
        {
            { MsoVersion.Office2000, "2000" },
            { MsoVersion.OfficeXP, "XP (2002)" },
            { MsoVersion.Office2003, "2003" },
            { MsoVersion.Office2007, "2007" },
            { MsoVersion.Office2010, "2010" },
            { MsoVersion.Office2013, "2013" },
            { MsoVersion.Office2016, "2016" }
        };

        //
        // Public Methods
        //

        /// <summary>
        /// Returns a list of the MsoVersions that support 64-bit.
        /// </summary>
        public static List<MsoVersion> MsoVersionsThatSupport64Bit()
        {
            var the64bitVersions = new List<MsoVersion>();

            // Every integer in the range is cast, whether or not it is a named member, and the
            // list comes out in ascending numeric order.
            for (int i = (int)MsoVersion.Office2010; i <= (int)MsoVersion.Office2016; i++)
            {
                var ver = (MsoVersion)i;
                if (ver != 0)
                {
                    the64bitVersions.Add(ver);
                }
            }
            return the64bitVersions;
        }

        /// <summary>
        /// Returns a list of the MsoVersions that support CTR
        /// </summary>
        public static List<MsoVersion> MsoVersionsThatSupportCTR()
        {
            var ctrVersions = new List<MsoVersion>();

            for (int i = (int)MsoVersion.Office2013; i <= (int)MsoVersion.Office2016; i++)
            {
                var ver = (MsoVersion)i;
                if (ver != 0)
                {
                    ctrVersions.Add(ver);
                }
            }
            return ctrVersions;
        }

        /// <summary>
        /// Returns <value>true</value> if this version of office supports 64-bit,
        /// returns <value>false</value> otherwise.
        /// </summary>
        public static bool MsoVersionSupports64Bit(MsoVersion version)
        {
            // This relies on the enum numbering following release order, so every value numbered
            // above Office2010 also counts as supporting 64-bit.
            return version >= MsoVersion.Office2010;
        }

        /// <summary>
        /// Returns <value>true</value> if this version of office supports CTR,
        /// returns <value>false</value> otherwise.
        /// </summary>

        public static bool MsoVersionSupportsCTR(MsoVersion version)
        {
            // The same ordering rule applies here: every value from Office2013 upward counts as
            // supporting CTR.
            return version >= MsoVersion.Office2013;
        }

        /// <summary>
        /// Returns the human readable name of the given <paramref name="version"/>.
        /// </summary>
        /// <param name="version">the <see cref="MsoVersion"/>.</param>
        /// <returns>a human readable name.</returns>
        /// <exception cref="System.ArgumentException">when the MsoVersion isn't defined in this class' MsoVersionMap (but it is defined in the MsoVersion Enum).</exception>
        public static string GetMsoVersionName(MsoVersion version)
        {
            if (_msoVersionToNameMap.ContainsKey(version))
            {
                // The 2016 name is taken from Office16ReleaseDetector on each call, not from the
                // map.
                if (version == MsoVersion.Office2016)
                {
                    return (new Office16ReleaseDetector()).GetVersion();
                }
                return _msoVersionToNameMap[version];
            }

            // DEVNOTE: For use when compiled in future versions, return some default version representation.
            else if ((int)version > (int)MsoVersionHelper.LATEST)
            {
                return version.ToString();
            }
            else
            {
                throw new ArgumentException(string.Format("The MsoVersion {0} is not in the map.", version));
            }
        }

        /// <summary>
        /// Returns the human readable name of the given <paramref name="version"/>.
        /// </summary>
        /// <param name="version">the <see cref="MsoVersion"/> string.</param>
        /// <returns>a human readable name.</returns>
        /// <exception cref="System.ArgumentException">when the MsoVersion isn't defined in this class' MsoVersionMap (but it is defined in the MsoVersion Enum).</exception>
        public static string GetMsoVersionName(string version)
        {
            // Null or empty input is turned into Undefined before the lookup.
            MsoVersion msoVersion = ParseMsoVersion(version);
            return GetMsoVersionName(msoVersion);
        }

        /// <summary>
        /// Returns the value of the <paramref name="version"/>.
        /// </summary>
        /// <param name="version">A string that starts with the version number, for example "15.0" or just "16".</param>
        /// <returns>The parsed <see cref="MsoVersion"/>.</returns>
        public static MsoVersion GetMsoVersion(string version)
        {
            return ParseMsoVersion(version);
        }

        public static MsoVersion GetMsoVersion(int i)
        {
            // Unlike ParseMsoVersion, this clamps. Any number above Office2016 maps to Office2016,
            // and undefined numbers below it map to Undefined.
            if (i > (int)MsoVersion.Office2016)
            {
                return MsoVersion.Office2016;
            }

            if (!(Enum.IsDefined(typeof(MsoVersion), i)))
            {
                return MsoVersion.Undefined;
            }

            return (MsoVersion)i;
        }

        //
        // Private Helpers
        //

        /// <summary>
        /// Parses the leading digits of the string, for instance: "16" or "16.0"
        /// </summary>
        private static MsoVersion ParseMsoVersion(string ver)
        {
            if (string.IsNullOrEmpty(ver))
            {
                return MsoVersion.Undefined;
            }

            // Because of the *, the match succeeds even when there are no leading digits. "16.0"
            // gives "16" and then 16, while "abc" gives an empty match that fails to parse and
            // leaves 0.
            var r = new Regex("(^[0-9]*)");

            var m = r.Match(ver);
            var i = 0;
            if (m.Success)
            {
                var val = m.Value;
                double result;
                if (Double.TryParse(val, NumberStyles.Integer, CultureInfo.CurrentCulture, out result)) // Double due to Office2000 (version "900046", the old Build version)
                {
                    i = (int)result;
                }
            }
            // The result is neither clamped nor checked with Enum.IsDefined, so it can be a value
            // with no named member.
            return (MsoVersion)i;
        }
    }
}
