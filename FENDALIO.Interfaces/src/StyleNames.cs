/*
 * Style attribute names as string constants, each value equal to its identifier, grouped into
 * font, size and alignment, border, interior and text layout keys. Border keys follow one naming
 * pattern across eight edges and three attributes, while the other keys stand alone.
 */
namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Convenience collection of style names to use with excel styles.
    /// </summary>
    public static class StyleNames
    {
        /// <summary>
        /// Bold, Italic and BoldItalic are separate keys, so comparing BoldItalic against Bold or
        /// Italic never matches. Regular and Normal are also two distinct strings.
        /// </summary>
        public const string Bold = "Bold";
        public const string Italic = "Italic";
        public const string Regular = "Regular";
        public const string Normal = "Normal";
        public const string Strikethrough = "Strikethrough";
        public const string Subscript = "Subscript";
        public const string Superscript = "Superscript";
        public const string OutlineFont = "OutlineFont";
        public const string Shadow = "Shadow";
        public const string BoldItalic = "BoldItalic";
        /// <summary>
        /// FontColor and FillColor have exactly the same text as the PowerPointCommandNames
        /// constants of the same name.
        /// </summary>
        public const string FontName = "FontName";
        public const string FontSize = "FontSize";
        public const string FontColor = "FontColor";
        public const string FillColor = "FillColor";
        public const string Underline = "Underline";
        public const string NumberFormat = "NumberFormat";

        /// <summary>
        /// "Indent" is a prefix of "IndentLevel", so only an exact comparison separates the two.
        /// AddIndent below is a third, distinct key.
        /// </summary>
        public const string Indent = "Indent";

        public const string HorizontalAlignment = "HorizontalAlignment";
        public const string VerticalAlignment = "VerticalAlignment";

        public const string RowHeight = "RowHeight";
        public const string ColumnWidth = "ColumnWidth";

        /// <summary>
        /// BorderDiagonalStyles falls outside the per-edge pattern that follows.
        /// </summary>
        public const string BorderDiagonalStyles = "BorderDiagonalStyles";

        /// <summary>
        /// Each border key is "Border" + edge + attribute, where the edges are Top, Left, Right,
        /// Bottom, InsideVertical, InsideHorizontal, DiagonalDown and DiagonalUp and the attributes
        /// are Color, Weight and LineStyle, giving 24 keys. For example, Border + DiagonalUp +
        /// Weight gives BorderDiagonalUpWeight.
        /// </summary>
        public const string BorderTopColor = "BorderTopColor";
        public const string BorderLeftColor = "BorderLeftColor";
        public const string BorderRightColor = "BorderRightColor";
        public const string BorderBottomColor = "BorderBottomColor";
        public const string BorderInsideVerticalColor = "BorderInsideVerticalColor";
        public const string BorderInsideHorizontalColor = "BorderInsideHorizontalColor";
        public const string BorderDiagonalDownColor = "BorderDiagonalDownColor";
        public const string BorderDiagonalUpColor = "BorderDiagonalUpColor";

        public const string BorderTopWeight = "BorderTopWeight";
        public const string BorderLeftWeight = "BorderLeftWeight";
        public const string BorderRightWeight = "BorderRightWeight";
        public const string BorderBottomWeight = "BorderBottomWeight";
        public const string BorderInsideVerticalWeight = "BorderInsideVerticalWeight";
        public const string BorderInsideHorizontalWeight = "BorderInsideHorizontalWeight";
        public const string BorderDiagonalDownWeight = "BorderDiagonalDownWeight";
        public const string BorderDiagonalUpWeight = "BorderDiagonalUpWeight";

        public const string BorderTopLineStyle = "BorderTopLineStyle";
        public const string BorderLeftLineStyle = "BorderLeftLineStyle";
        public const string BorderRightLineStyle = "BorderRightLineStyle";
        public const string BorderBottomLineStyle = "BorderBottomLineStyle";
        public const string BorderInsideVerticalLineStyle = "BorderInsideVerticalLineStyle";
        public const string BorderInsideHorizontalLineStyle = "BorderInsideHorizontalLineStyle";
        public const string BorderDiagonalDownLineStyle = "BorderDiagonalDownLineStyle";
        public const string BorderDiagonalUpLineStyle = "BorderDiagonalUpLineStyle";

        public const string CharacterCase = "CharacterCase";

        /// <summary>
        /// All seven Interior keys start with Interior, and the two gradient style keys after them
        /// do not.
        /// </summary>
        public const string InteriorPattern = "InteriorPattern";
        public const string InteriorColor = "InteriorColor";
        public const string InteriorPatternColor = "InteriorPatternColor";
        public const string InteriorThemeColor = "InteriorThemeColor";
        public const string InteriorPatternThemeColor = "InteriorPatternThemeColor";
        public const string InteriorTintAndShade = "InteriorTintAndShade";
        public const string InteriorPatternTintAndShade = "InteriorPatternTintAndShade";
        public const string LinearGradientStyle = "LinearGradientStyle";
        public const string RectangularGradientStyle = "RectangularGradientStyle";

        /// <summary>
        /// Six text layout keys, each a distinct exact string equal to its identifier.
        /// </summary>
        public const string WrapText = "WrapText";
        public const string Orientation = "Orientation";
        public const string AddIndent = "AddIndent";
        public const string IndentLevel = "IndentLevel";
        public const string ShrinkToFit = "ShrinkToFit";
        public const string ReadingOrder = "ReadingOrder";

        public const string MergeCells = "MergeCells";

        public const string TextDirection = "TextDirection";
    }
}
