namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Represents a single currency format record, for use by outside consumers.
    /// </summary>
    public class CurrencyFormat
    {
        /// <summary>
        /// The LCID is kept as a string and is not parsed or checked against a culture here.
        /// </summary>
        private string lcid;
        private string symbol;
        private string cultureName;
        private CurrencyFormatSpecialType specialType;

        /// <summary>
        /// LCID of the currency format
        /// </summary>
        public string LCID
        {
            get { return lcid; }
            set { lcid = value; }
        }

        /// <summary>
        /// Symbol of the currency format
        /// </summary>
        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        /// <summary>
        /// Culture name of the currency format
        /// </summary>
        public string CultureName
        {
            get { return cultureName; }
            set { cultureName = value; }
        }

        /// <summary>
        /// Identify this currency format as the rate (@) or imputed (!) type
        /// By default, these currencies will not be shown in the currency selection UI, and they will leave the cells
        /// they are applied to in value mode.
        /// </summary>
        public CurrencyFormatSpecialType SpecialType
        {
            // The default is the enum's zero value until a caller assigns a type.
            get { return specialType; }
            set { specialType = value; }
        }
    }
}
