using System;
using static MITEZA.Localization.ResourceStrings;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Stores internal version information for comparison purposes
    /// </summary>
    public class VersionInformation : IComparable, IComparable<VersionInformation>
    {
        /// <summary>
        /// Complete client version string e.g. 4.6.1.38
        /// </summary>
        public string clientVersion;

        /// <summary>
        /// The first dot seperated version number (4 for the example above)
        /// </summary>
        public int clientMajor;

        /// <summary>
        /// The second dot seperated version number (6 for the example above)
        /// </summary>
        public int clientMinor;

        /// <summary>
        /// The third dot seperated version number (1 for the example above)
        /// </summary>
        public int clientBuild;

        /// <summary>
        /// The fourth dot seperated version number (38 for the example above)
        /// </summary>
        public int clientRevision;

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInformation"/> class.
        /// </summary>
        /// <param name="clientVersion">The client version.</param>
        public VersionInformation(string clientVersion)
        {
            this.clientVersion = clientVersion;
            InitializeVersionInformtion();
        }
        private void InitializeVersionInformtion()
        {
            // The version needs at least four dot-separated parts; fewer throw an index error, and
            // extra parts are ignored.
            string[] versions = clientVersion.Split('.');
            // Each part is parsed as base 10; a non-numeric part throws a FormatException.
            this.clientMajor = System.Convert.ToInt32(versions[0], 10);
            this.clientMinor = System.Convert.ToInt32(versions[1], 10);
            this.clientBuild = System.Convert.ToInt32(versions[2], 10);
            this.clientRevision = System.Convert.ToInt32(versions[3], 10);
        }

       /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            VersionInformation other = obj as VersionInformation;
            if (other == null)
            {
                return false;
            }
            // Equality uses CompareTo, so versions differing only in revision are equal.
            return CompareTo(other) == 0;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + this.clientMajor;
                hash = hash * 31 + this.clientMinor;
                hash = hash * 31 + this.clientBuild;
                return hash;
            }
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj"/> in the sort order.  Zero This instance occurs in the same position in the sort order as <paramref name="obj"/>.  Greater than zero This instance follows <paramref name="obj"/> in the sort order. 
        /// </returns>
        /// <exception cref="T:System.ArgumentException"><paramref name="obj"/> is not the same type as this instance. </exception>
        public int CompareTo(object obj)
        {
            // Any instance sorts after null.
            if (obj == null) return 1;

            VersionInformation other = obj as VersionInformation;
            if (other == null)
                throw new ArgumentException(Settings_SettingVersionObjectRequired, "obj");
            return CompareTo(other);
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other Version Information.</param>
        /// <returns></returns>
        public int CompareTo(VersionInformation other)
        {
            // Fields are compared major first, then minor, then build; 4.7.0 is newer than 4.6.9.
            if (this.clientMajor > other.clientMajor) return 1;
            if (this.clientMajor < other.clientMajor) return -1;

            if (this.clientMinor > other.clientMinor) return 1;
            if (this.clientMinor < other.clientMinor) return -1;

            if (this.clientBuild > other.clientBuild) return 1;
            if (this.clientBuild < other.clientBuild) return -1;

            return 0;
        }

        /// <summary>
        /// Implements the operator greater.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator > (VersionInformation left, VersionInformation right)
        {
            // A null left operand throws; a null right operand throws in CompareTo when it reads
            // the fields.
            return (left.CompareTo(right) > 0);
        }

        /// <summary>
        /// Implements the operator lesser.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator <(VersionInformation left, VersionInformation right)
        {
            return (left.CompareTo(right) < 0);
        }
    }
}
