/*
 * Holds one on/off flag for each text format aspect: font, font size, color, alignment,
 * indentation and line spacing.
 */
namespace MITEZA.WordDocumentTools
{
    public class ApplyTextFormatSettings
    {
        public bool Font { get; set; }
        public bool FontSize { get; set; }
        public bool Color { get; set; }
        public bool Alignment { get; set; }
        public bool Indentation { get; set; }
        public bool LineSpacing { get; set; }
    }
}
