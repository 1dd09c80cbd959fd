/*
 * A central table of image resource paths for tool buttons. Each path is a relative WPF pack-style
 * URI of the form /Assembly;Component/path, naming a PNG under Resources/Images in this assembly.
 */
namespace MITEZA.WordDocumentToolsUi.Shared
{
    /// <summary>
    /// The fields are static readonly rather than const, so assemblies that reference them read the
    /// current value at run time instead of keeping a copy made when they were compiled.
    /// </summary>
    public static class WordImageSourceUrls
    {
        /// <summary>
        /// The assembly name and file path in each string must match a file embedded as a resource.
        /// A wrong name or a moved file only shows up at run time as a missing image, not as a
        /// compile error.
        /// </summary>
        public static readonly string LineSpacing32x32 = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Line_Spacing_32x32.png";
        /// <summary>
        /// Same picture name as LineSpacing32x32 but a different file, the one without the size
        /// suffix.
        /// </summary>
        public static readonly string LineSpacing = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Line_Spacing.png";
        public static readonly string AlignCenter = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Align_Center_32x32.png";
        public static readonly string AlignLeft = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Align_Left_32x32.png";
        public static readonly string AlignRight = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Align_Right_32x32.png";
        public static readonly string DecreaseIndent = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Decrease_Indent_32x32.png";
        public static readonly string IncreaseIndent = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Increase_Indent_32x32.png";
        public static readonly string Justify = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Justify_32x32.png";
        public static readonly string PasteColor = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Paste_Color_32x32.png";
        /// <summary>
        /// PasteFont and PasteFontSize point at the plain Font and Font_Size images, so the field
        /// names do not match the file names.
        /// </summary>
        public static readonly string PasteFont = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Font_32x32.png";
        public static readonly string PasteFontSize = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Font_Size_32x32.png";

        // ParagraphTab
        public static readonly string Alignment = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Alignment_32x32.png";

        /// <summary>
        /// Sizing images: grow, shrink and set scale, all at 32x32.
        /// </summary>
        public static readonly string IncreaseSize = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Sizing_IncreaseSize_32x32.png";
        public static readonly string DecreaseSize = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Sizing_DecreaseSize_32x32.png";
        public static readonly string SetScale = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Sizing_Scale_32x32.png";

        /// <summary>
        /// This group uses the 16x16 files; the size is spelled out in each field name as well.
        /// </summary>
        public static readonly string FontColor16x16 = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Font_Color_16x16.png";
        public static readonly string PaintFill16x16 = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Paint_Fill_16x16.png";
        /// <summary>
        /// This file name has no underscore before the size, unlike its neighbours, so copy the
        /// path exactly when editing.
        /// </summary>
        public static readonly string Borders16x16 = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Borders16x16.png";

        // Picture Tab
        public static readonly string PositionBehind = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Position_Behind_32x32.png";
        /// <summary>
        /// Text-wrapping position images, one per placement option, all at 32x32.
        /// </summary>
        public static readonly string PositionFront = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Position_Front_32x32.png";
        public static readonly string PositionSquare = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Position_Square_32x32.png";
        public static readonly string PositionThrough = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Position_Through_32x32.png";
        public static readonly string PositionTight = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Position_Tight_32x32.png";
        public static readonly string PositionTopBottom = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Position_TopBottom_32x32.png";
        /// <summary>
        /// Here the field name and the file name differ: InLineWithText maps to Inline_wText.
        /// </summary>
        public static readonly string PositionInLineWithText = "/MITEZA.WordDocumentToolsUi;Component/Resources/Images/Inline_wText_32x32.png";
    }
}
