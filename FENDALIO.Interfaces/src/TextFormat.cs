using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.Interfaces
{
    /// <summary>
    /// A Word text format captured from the selection and stored by name (CoreSettings keeps the
    /// stored ones as JSON). EnabledOptions tells which parts are pasted back.
    /// </summary>
    public class TextFormat
    {
        public string Name { get; set; }
        public PasteFormatOptions EnabledOptions { get; set; }

        public string Font { get; set; }
        public float FontSize { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public WordUnderline UnderlineStyle { get; set; }
        public int Color { get; set; }

        public WordParagraphAlignment Alignment { get; set; }
        public float LeftIndent { get; set; }
        public float RightIndent { get; set; }
        public float LineSpacing { get; set; }
        public WordLineSpacing LineSpacingRule { get; set; }
    }
}
