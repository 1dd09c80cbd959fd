namespace MITEZA.PowerPointLayoutUi.Shared
{
    /// <summary>
    /// The fields are static readonly rather than const, so their values are set when the type
    /// initializes. Because of that, they cannot be used where C# needs a compile-time constant,
    /// such as attribute arguments or switch labels.
    /// </summary>
    public static class ImageSourceUrls
    {
        /// <summary>
        /// The leading slash makes each value a relative URI. Code that turns one into a System.Uri
        /// has to treat it as relative, for example with UriKind.Relative, for WPF to resolve it as
        /// an application pack resource.
        /// </summary>
        public static readonly string AlignBottom32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Align_Bottom_32x32.png";
        public static readonly string AlignCenter32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Align_Center_32x32.png";
        public static readonly string AlignLeft32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Align_Left_32x32.png";
        public static readonly string AlignMiddle32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Align_Middle_32x32.png";
        public static readonly string AlignRight32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Align_Right_32x32.png";
        public static readonly string AlignTop32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Align_Top_32x32.png";
        /// <summary>
        /// The 16x16 entries are mixed in among the 32x32 ones. The size in each field name matches
        /// the size suffix in its file name, so pick the field by the pixel size the control
        /// displays.
        /// </summary>
        public static readonly string Borders16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Borders_16x16.png";
        /// <summary>
        /// The image file names abbreviate the direction ("Distribute_H", "Distribute_Horiz"),
        /// while the field names spell out Horizontal and Vertical. Searching the image folder for
        /// a field name will therefore not find the file.
        /// </summary>
        public static readonly string DistributeHorizontalEdgeToEdge32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Distribute_H_EdgetoEdge_32x32.png";
        public static readonly string DistributeHorizontal32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Distribute_Horiz_32x32.png";
        public static readonly string DistributeHorizontalMore32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Distribute_Horiz_More_32x32.png";
        public static readonly string DistributeVerticalEdgeToEdge32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Distribute_V_EdgetoEdge_32x32.png";
        public static readonly string DistributeVertical32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Distribute_Vert_32x32.png";
        public static readonly string DistributeVerticalMore32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Distribute_Vert_More_32x32.png";
        public static readonly string FontColor16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Font_Color_16x16.png";
        public static readonly string MatchHeight16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Match_Height_16x16.png";
        /// <summary>
        /// MatchSizeNew16x16 points to a file that also contains "New". The next field,
        /// MatchWidthNew16x16, points to Match_Width_16x16.png, which does not, so a field name
        /// does not reliably predict its file name.
        /// </summary>
        public static readonly string MatchSizeNew16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Match_Size_New_16x16.png";
        public static readonly string MatchWidthNew16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Match_Width_16x16.png";
        public static readonly string Order32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Order_32x32.png";
        public static readonly string OrderBringForward16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Order_BringForward_16x16.png";
        public static readonly string OrderBringToFront16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Order_BringToFront_16x16.png";
        public static readonly string OrderSendBackward16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Order_SendBackward_16x16.png";
        public static readonly string OrderSendToBack16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Order_SendToBack_16x16.png";
        public static readonly string PaintFill16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paint_Fill_16x16.png";
        /// <summary>
        /// The Paste entries from here down to PasteWidth32x32 are all 32x32 images that share the
        /// Paste_ file prefix.
        /// </summary>
        public static readonly string PasteAlignment32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Alignment_32x32.png";
        public static readonly string PasteColor32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Color_32x32.png";
        public static readonly string PasteBottom32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Bottom_32x32.png";
        public static readonly string PasteHeight32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Height_32x32.png";
        public static readonly string PasteHorizontalMidpointCenter32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Horizontal_Midpoint_Center_32x32.png";
        public static readonly string PasteLeft32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Left_32x32.png";
        public static readonly string PasteMargin32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Margin_32x32.png";
        public static readonly string PastePosition32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Position_32x32.png";
        public static readonly string PastePositionLeftAndTop32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Position_Left_and_Top_32x32.png";
        public static readonly string PastePositionMidpoint32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Position_Midpoint_32x32.png";
        public static readonly string PasteRight32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Right_32x32.png";
        public static readonly string PasteSize32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Size_32x32.png";
        public static readonly string PasteTop32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Top_32x32.png";
        public static readonly string PasteVerticalMidpoint32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Vertical_Midpoint_32x32.png";
        public static readonly string PasteWidth32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Width_32x32.png";
        /// <summary>
        /// FormattingFormatPainter32x32 points to Paste_Format_32x32.png. It uses the Paste_ file
        /// prefix even though its field name starts with Formatting.
        /// </summary>
        public static readonly string FormattingFormatPainter32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Paste_Format_32x32.png";
        public static readonly string PositionSwap32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Position_Swap_32x32.png";
        /// <summary>
        /// SizingDescreaseSize32x32 points to Sizing_DecreaseSize_32x32.png. Renaming the field
        /// breaks every reference to it by name, while renaming the file breaks only this string.
        /// </summary>
        public static readonly string SizingDescreaseSize32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Sizing_DecreaseSize_32x32.png";
        public static readonly string SizingIncreaseSize32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Sizing_IncreaseSize_32x32.png";
        public static readonly string SizingMatchHeight32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Sizing_MatchHeight_32x32.png";
        public static readonly string SizingMatchSize32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Sizing_MatchSize_32x32.png";
        public static readonly string SizingMatchWidth32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Sizing_MatchWidth_32x32.png";
        public static readonly string SizingScale32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Sizing_Scale_32x32.png";
        /// <summary>
        /// The two StoredSizePosition paths are spelled differently: the 32x32 file has an
        /// underscore between StoredSize and Position, and the 16x16 file does not. Each path
        /// therefore has to be edited on its own.
        /// </summary>
        public static readonly string StoredSizePosition32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/StoredSize_Position_32x32.png";
        public static readonly string StoredSizePosition16x16 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/StoredSizePosition_16x16.png";
        /// <summary>
        /// To add an image, put the PNG under Resources/Images as a Resource and add a field here
        /// with the exact file name. The compiler does not check that the file name is correct.
        /// </summary>
        public static readonly string SwapRedBlack32x32 = "/MITEZA.PowerPointLayoutUi;Component/Resources/Images/Swap_Red_Black_32x32.png";
    }
}
