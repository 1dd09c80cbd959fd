using FENDALIO.Linking.Api;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.Utilities
{
    /// <summary>
    /// Orders link sources by the integer after the first space of their name, ignoring anything
    /// from the first colon on, so "Source 10" sorts after "Source 2".
    /// </summary>
    public class ComparerForStringsWithNumbersAfterFirstSpace: IComparer<ApiLinkSource>
    {
        public int Compare(ApiLinkSource source1,ApiLinkSource source2)
        {
            string str1Val = source1.SourceName;
            string str2Val = source2.SourceName;

            try
            {
                string str1 = str1Val.Contains(":") ? str1Val.Split(':')[0] : str1Val;
                string str2 = str2Val.Contains(":") ? str2Val.Split(':')[0] : str2Val;

                // Only the second space-separated token is parsed, so a name without a space
                // throws and lands in the catch below; a non-numeric token throws a format error
                // instead.
                int str1Number = int.Parse(str1.Split(' ')[1]);
                int str2Number = int.Parse(str2.Split(' ')[1]);

                if (str1Number > str2Number)
                {
                    return 1;
                }

                if (str1Number == str2Number)
                {
                    return 0; 
                }

                return -1;
            }
            catch (Exception e)
            {
                // Only an index-out-of-range failure is absorbed, matched by its localized message
                // text; any other parse failure is rethrown.
                if (e.Message.Contains(ResourceStrings.Utilites_IndexOutOfBoundsArray))
                {
                    // A name containing a slash is sent towards the end; if both or neither name has one,
                    // the two are treated as equal.
                    if (str1Val.Contains("/") != str2Val.Contains("/"))
                    {
                        // Send the one with folder in end
                        return str1Val.Contains("/") ? 1 : -1;
                    }
                    else
                    {
                        return 0;
                    }
                }

                throw;
            }
        }
    }
}
