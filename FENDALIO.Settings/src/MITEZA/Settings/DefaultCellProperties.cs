/*
 * Holds default cell formatting (font, fill, number format, size, alignment, merging and per-side
 * borders) with every property typed as string. Parsing and validation are left to whoever reads
 * the values.
 */
namespace MITEZA.Settings
{
    public class DefaultCellProperties
    {
        public string FontColor { get; set; }

        public string FillColor { get; set; }

        public string FontStyle { get; set; }

        /// <summary>
        /// On/off attributes like this one are strings too, so a reader must interpret the text,
        /// and null means no value was given.
        /// </summary>
        public string Strikethrough { get; set; }

        public string Subscript { get; set; }

        public string Superscript { get; set; }

        public string Underline { get; set; }

        public string NumberFormat { get; set; }

        /// <summary>
        /// Sizes are strings as well, with no unit or numeric range enforced here.
        /// </summary>
        public string ColumnWidth { get; set; }

        public string RowHeight { get; set; }

        public string HorizontalAlignment { get; set; }

        public string Indent { get; set; }

        public string IndentLevel { get; set; }

        public string MergeCells { get; set; }

        public string Orientation { get; set; }

        public string ShrinkToFit { get; set; }

        public string ReadingOrder { get; set; }

        public string VerticalAlignment { get; set; }

        public string WrapText { get; set; }

        /// <summary>
        /// Each of the four sides has its own colour, line style and weight, so a complete border
        /// takes twelve values.
        /// </summary>
        public string BorderBottomColor { get; set; }

        public string BorderLeftColor { get; set; }

        public string BorderRightColor { get; set; }

        public string BorderTopColor { get; set; }

        public string BottomLineStyle { get; set; }

        public string BottomWeight { get; set; }

        public string LeftLineStyle { get; set; }

        public string LeftWeight { get; set; }

        public string RightLineStyle { get; set; }

        public string RightWeight { get; set; }

        public string TopLineStyle { get; set; }

        public string TopWeight { get; set; }
    }
}
