namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Defines the colors for auto coloring regular cells and LanbeLio data
    /// </summary>
    public class AutoColor
    {
        /// <summary>
        /// Creates a new AutoColor
        /// </summary>
        public AutoColor()
        {
            // A new AutoColor starts disabled; every colour below is an index into the 1-56
            // palette, not an RGB value.
            Enabled = false;
            // LanbeLio formulas get their own default index (10) so they differ from ordinary
            // formulas (1).
            MELMEFENFormulaColor = 10;
            FormulaColor = 1;
            WorkbookLinksColor = 1;
            WorksheetLinksColor = 1;
            // Constants default to index 32, apart from the three formula and link kinds, which
            // share index 1.
            ConstantColor = 32;
        }

        /// <summary>
        /// The color in color-palette index format (1-56).  Use HtmlColorTranslator to convert to Color objects
        /// </summary>
        public int MELMEFENFormulaColor { get; set; }

        /// <summary>
        /// The color in color-palette index format (1-56).  Use HtmlColorTranslator to convert to Color objects
        /// </summary>
        public int FormulaColor { get; set; }

        /// <summary>
        /// The color in color-palette index format (1-56).  Use HtmlColorTranslator to convert to Color objects
        /// </summary>
        public int WorksheetLinksColor { get; set; }

        /// <summary>
        /// The color in color-palette index format (1-56).  Use HtmlColorTranslator to convert to Color objects
        /// </summary>
        public int WorkbookLinksColor { get; set; }

        /// <summary>
        /// The color in color-palette index format (1-56).  Use HtmlColorTranslator to convert to Color objects
        /// </summary>
        public int ConstantColor { get; set; }

        /// <summary>
        /// True if auto color is enabled
        /// </summary>
        public bool Enabled { get; set; }
    }
}
