/*
 * Wraps one result row so that rows can be sorted on one key column, either by decimal value
 * through IComparable or by key text through AscendingStringComparer. The key is parsed once, in
 * the constructor.
 */
using System;
using System.Collections;
using System.Globalization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    public class ObjectArrayWrapper : IComparable
    {
        public decimal KeyAsDecimal { get; private set; }
        public string Key { get; private set; }
        public bool IsNumeric { get; private set; }
        public object[] ObjectArray { get; private set; }

        public ObjectArrayWrapper(object[] objArray, int keyIndex)
        {
            ObjectArray = objArray;

            decimal dec = new decimal();
            // Parsing uses the invariant culture, so "1,234.5" reads as 1234.5 and is stored as
            // the key "1234.500"; text that does not parse keeps its own text and gets
            // decimal.MaxValue.
            if (decimal.TryParse(ObjectArray[keyIndex].ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out dec))
            {
                KeyAsDecimal = dec;
                Key = KeyAsDecimal.ToString("0.000", CultureInfo.InvariantCulture);
                IsNumeric = true;
            }
            else
            {
                KeyAsDecimal = decimal.MaxValue;
                Key = ObjectArray[keyIndex].ToString();
                IsNumeric = false;
            }
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            // The argument is compared to this instance, reversing the usual order, so Array.Sort
            // puts larger keys first and non-numeric rows, which hold MaxValue, ahead of all
            // numbers.
            return (obj as ObjectArrayWrapper).KeyAsDecimal.CompareTo(this.KeyAsDecimal);
        }
    }

    public class AscendingStringComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            if (x == null)
                return 1;
            if (y == null)
                return 1;

            ObjectArrayWrapper o1 = x as ObjectArrayWrapper;
            ObjectArrayWrapper o2 = y as ObjectArrayWrapper;

            // Key text is compared with the current culture's string comparison; a null argument
            // on either side returns 1.
            return o1.Key.CompareTo(o2.Key);
        }
    }
}
