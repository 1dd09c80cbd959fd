/*
 * Splits a file name into a base name, a numeric version and a priority for how the version suffix
 * was written, using one compiled case-insensitive regex. The constructor does all the parsing.
 * Is60PercentNameMatch compares two base names character by character, and CompareTo orders
 * instances by Version. Names without a parsable suffix keep Version -1 and WithoutVersionNum.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace FENDALIO.Linking.Api
{
    /// <summary>
    /// Values 1 to 6 name each suffix form the constructor detects; 10 is the default when no
    /// version is found.
    /// </summary>
    public enum FileVersionPriorities
    {
        SpaceVersionNumber = 1,
        SpaceVNumber,
        SpaceNumber,
        VersionNumber,
        VNumber,
        Number,
        WithoutVersionNum = 10
    }


    public class FileVersionInfo : IComparable
    {
        /// <summary>
        /// FileName is lazy, so it takes the shortest prefix that leaves a valid suffix:
        /// "Budget123" gives FileName "Budget1" and Version "23", since Version allows only one or
        /// two digits plus an optional dot and one or two more. Short takes a v only when the next
        /// character is none of e, r, s, i, o, n in any case, so "version" goes to Decimal instead.
        /// "Report v2" yields FileName "Report", Space, Short and Version "2".
        /// </summary>
        private const string regexFilterString = @"\A(?'FileName'.+?)(?'Space'\s)?(?'Short'v(?=[^ersion]))?(?'Decimal'version)?(?'Version'[0-9]{1,2}(\.[0-9]{1,2})?)\Z";
        private static Regex parseFileName = new Regex(regexFilterString, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        private const string groupsKeyVersion = "Version";
        private const string groupsKeySpace = "Space";
        private const string groupsKeyShort = "Short";
        private const string groupsKeyLong = "Decimal";
        private const string groupsKeyFileName = "FileName";

        public FileVersionInfo(FileInfo file)
        {
            this.File = file;
            this.Version = -1;
            this.Priority = FileVersionPriorities.WithoutVersionNum;

            // Cuts the name at the last dot, so "Report v2.xlsx" becomes "Report v2"; a name with
            // no dot is kept whole.
            var extensionSeparatorIndex = File.Name.LastIndexOf('.');
            var nameStartIndex = extensionSeparatorIndex > -1 ? extensionSeparatorIndex : File.Name.Length;
            
            this.NormalizedFilename = File.Name.Substring(0, nameStartIndex);

            // Parses only when a dot comes after the first character with a digit right before it;
            // an all-digit base such as "2023" is skipped too and keeps Version -1.
            if (extensionSeparatorIndex>0 && Char.IsDigit(File.Name[nameStartIndex-1]) )
            {
                if (NormalizedFilename.Any(c => ! Char.IsDigit(c) ))
                {
                    Match parseResult = parseFileName.Match(NormalizedFilename);
                    decimal parsedVersion;
                    if (decimal.TryParse(parseResult.Groups[groupsKeyVersion].Value, out parsedVersion))
                    {
                        this.Version = parsedVersion;
                    }
                    else
                    {
                        // Captured text that doesn't parse gives MaxValue, so that file ranks
                        // above any parsed version.
                        this.Version = decimal.MaxValue;
                    }

                    if (parseResult.Groups[groupsKeySpace].Success)
                    {
                        if (parseResult.Groups[groupsKeyShort].Success)
                        {
                            this.Priority = FileVersionPriorities.SpaceVNumber;
                        }
                        else if (parseResult.Groups[groupsKeyLong].Success)
                        {
                            this.Priority = FileVersionPriorities.SpaceVersionNumber;
                        }
                        else
                        {
                            this.Priority = FileVersionPriorities.SpaceNumber;
                        }
                    }
                    else if (parseResult.Groups[groupsKeyShort].Success)
                    {
                        this.Priority = FileVersionPriorities.VNumber;
                    }
                    else if (parseResult.Groups[groupsKeyLong].Success)
                    {
                        this.Priority = FileVersionPriorities.VersionNumber;
                    }
                    else
                    {
                        this.Priority = FileVersionPriorities.Number;
                    }

                    // The base name loses the space, v or version marker and the number, so
                    // "Report v2" compares as "Report".
                    NormalizedFilename = parseResult.Groups[groupsKeyFileName].Value;
                }
            }
        }

        /// <summary>
        /// Counts case-insensitive character matches while walking both base names. Before the
        /// first match only this name's index moves, which skips a leading prefix here; after that
        /// a mismatch moves both. The walk stops when either index reaches its name's last index,
        /// and the score is matches over the original's length. Example: "Final Report" against
        /// "Report" skips six characters, matches five, and 5/6 ≈ 0.83 passes.
        /// </summary>
        public bool Is60PercentNameMatch(FileVersionInfo origFile)
        {
            bool isFinished = false;

            // Grab normalized filenames from version info file object.
            var origName = origFile.NormalizedFilename;
            var thisName = this.NormalizedFilename;

            // Initialize all of our indexes.
            int iOrig = 0, iThis = 0, numberMatched = 0;
            var lastIndexOrig = origName.Length - 1;
            var lastIndexThis = thisName.Length - 1;

            try
            {
                while (isFinished == false)
                {
                    if (origName[iOrig].ToString().Equals(thisName[iThis].ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        iOrig++;
                        iThis++;
                        numberMatched++;
                    }
                    else
                    {
                        if (numberMatched == 0)
                        {
                            iThis++;
                        }
                        else
                        {
                            iOrig++;
                            iThis++;
                        }
                    }

                    if (iOrig == lastIndexOrig || iThis == lastIndexThis)
                    {
                        isFinished = true;
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                string debugMessage = String.Format(@"origFileName: {0}, thisFileName: {1}, lastIndexOrig: {2}, lastIndexThis: {3}, iOrig: {4}, iThis: {5}",
                    origName, thisName, lastIndexOrig, lastIndexThis, iOrig, iThis);
                FENDALIO.Logging.Logger.Default.Error(ex, debugMessage);
            }

            return  ( ( (double) numberMatched/(double) origName.Length) >= 0.6);
        }

        public FileInfo File { get; set; }
        public decimal Version { get; set; }
        public FileVersionPriorities Priority { get; set; }
        public string NormalizedFilename { get; set; }
        /// <summary>
        /// Compares by Version first. Only equal versions fall through to comparing names.
        /// </summary>
        public int CompareTo(object obj)
        {
            FileVersionInfo other = obj as FileVersionInfo;

            if (other == null)
            {
                throw new ArgumentException(string.Format("{0} is not of type FileVersionInfo", obj));
            }

            // A difference outside the int range is clamped, as with decimal.MaxValue against -1;
            // other differences reduce to -1, 0 or 1.
            decimal result = this.Version - other.Version;
            int resultInt = 0; ;
            if (result > int.MaxValue)
            {
                resultInt = int.MaxValue;
            }
            else if (result < int.MinValue)
            {
                resultInt = int.MinValue;
            }
            else
            {
                resultInt = Math.Sign(result);
            }

            if (resultInt == 0)
            {
                return this.NormalizedFilename.CompareTo(other.NormalizedFilename);
            }

            return resultInt;
        }
    }
}
