/* There is a lot of formatting that goes on with some of these
 * comments, but it makes auto generated documentation better.
 */

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Mso version is 2 digits - everything before decimal is version, everything after decimal is
    /// actually a service pack.
    /// (aka 14 means Office 14, 15 means Office 15, 16 means Office 16 and: 10 means 2003, 
    /// 11 means 2007, and so-on).  Bottom line: remember that anything that was not in the
    /// Office 15 era starts with a 1, if it was that or lower, starts with a 0 and that the
    /// Mso version should never be confused with the AddInVersion indicated for each EXBL project.
    /// if a method requires an Mso version, it should return an MSO version.  when returning
    /// AddInVersions, return them as doubles or ints, not an MSO version.
    /// </summary>
    public enum MsoVersion
    {
        /// <summary>
        /// Undefined, None
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Office 2000 - MSO.dll version 9.0
        /// </summary>
        Office2000 = 9,

        /// <summary>
        /// Office XP - MSO.dll version 10.0
        /// </summary>
        OfficeXP = 10,

        /// <summary>
        /// Office 2003 - MSO.dll version 11.0
        /// </summary>
        Office2003 = 11,

        /// <summary>
        /// Office 2007 - MSO.dll version 12.0
        /// </summary>
        Office2007 = 12,

        /// <summary>
        /// Office 2010 - MSO.dll version 14.0
        /// </summary>
        Office2010 = 14,

        /// <summary>
        /// Office 2013 - MSO.dll version 15.0
        /// </summary>
        Office2013 = 15,

        /// <summary>
        /// Office 2016 MSO.dll version 16.0.
        /// </summary>
        Office16 = 16,

        /// <summary>
        /// All versions. Enums start at 9 for the first version (Office 2000) to maintain a prior meaning
        /// (and why we care only presently about Office2010 and higher).
        /// </summary>
        All = -1,

        /// <summary>
        /// Other spellings of the same versions, as callers name them.
        /// </summary>
        MsoVersionUnknown = Undefined,
        Office_2003 = Office2003,
        MSO12 = Office2007, Office12 = Office2007, MsoVersion12 = Office2007, Version12 = Office2007,
        MSO14 = Office2010, Version14 = Office2010, ver2010 = Office2010,
        MSO15 = Office2013, Mso15 = Office2013, Office15 = Office2013, Excel15 = Office2013,
        MSO16 = Office16, MsoVersion16 = Office16
    }
}
