/*
 * Orders link sources by the number after the first space in their name, after cutting off
 * anything from the first colon onward. Names without that number are compared by whether they
 * contain a slash.
 */
using FENDALIO.Linking.Api;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.Utilities
{
    public class ComparerForStringsWithNumbersAfterFirstSpace: IComparer<ApiLinkSource>
    {
        public int Compare(ApiLinkSource source1,ApiLinkSource source2)
        {
            string sourceName1 = source1.SourceName;
            string sourceName2 = source2.SourceName;

            try
            {
                // Only the text before the first colon is kept. For example, "Source 12: Sales"
                // becomes "Source 12".
                string name1 = sourceName1.Contains(":") ? sourceName1.Split(':')[0] : sourceName1;
                string name2 = sourceName2.Contains(":") ? sourceName2.Split(':')[0] : sourceName2;

                // Splitting "Source 12" on spaces gives "12" at index 1, so the number is 12.
                // "Source 3" sorts before "Source 12" because the numbers are compared, not the
                // text.
                int number1 = int.Parse(name1.Split(' ')[1]);
                int number2 = int.Parse(name2.Split(' ')[1]);

                if (number1 > number2)
                {
                    return 1;
                }

                if (number1 == number2)
                {
                    return 0; 
                }

                return -1;
            }
            catch (Exception e)
            {
                // Only an exception whose message contains this resource string is handled. A name
                // with no space reaches this point because reading index 1 fails.
                if (e.Message.Contains(ResourceStrings.Utilites_IndexOutOfBoundsArray))
                {
                    // A name containing a slash is sent towards the end; if both or neither name has one,
                    // the two are treated as equal.
                    if (sourceName1.Contains("/") != sourceName2.Contains("/"))
                    {
                        // Send the one with folder in end
                        return sourceName1.Contains("/") ? 1 : -1;
                    }
                    else
                    {
                        return 0;
                    }
                }

                // Other failures, such as a FormatException when the text after the space is not a
                // number, are rethrown to the caller of the sort.
                throw;
            }
        }
    }
}
