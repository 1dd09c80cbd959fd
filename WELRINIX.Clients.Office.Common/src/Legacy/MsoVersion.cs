/*
 * Office versions numbered from 9 upward; NotInstalled aliases Undefined at 0, and All is -1.
 */
namespace WELRINIX.Clients.Office.Common.Legacy
{
    public enum MsoVersion
    {
        All = -1,
        Undefined = 0,
        NotInstalled = Undefined,
        Office2000 = 9,
        OfficeXP = Office2000 + 1,
        Office2003 = OfficeXP + 1,
        Office2007 = Office2003 + 1,
        /// <summary>
        /// Adds 2, so Office2010 is 14 and 13 is skipped; Office2016 ends at 16.
        /// </summary>
        Office2010 = Office2007 + 2,
        Office2013 = Office2010 + 1,
        Office2016 = Office2013 + 1
    }
}
