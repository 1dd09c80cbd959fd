namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// This is an immutable class.  All data is loaded up front.  The intent is for an instance to live as long as
    /// data isn't changed, which is never.
    /// </summary>
    public class CellFormat
    {
        public CellFormat()
        {
        }
        /// <summary>
        /// Plain public fields; an instance carries one line style, one number format string and
        /// two palette colour indexes.
        /// </summary>
        public int _borderLineStyle;
        public string _numberFormat;
        public int _fontColorIndex;
        public int _backgroundColorIndex;
    }
}
