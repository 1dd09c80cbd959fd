namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Specifies what a linked item becomes in the destination document.
    /// </summary>
    /// <remarks>
    /// The hosts name the same kind in their own way (PowerPoint commands say PasteRangeAs*, Word
    /// says RichText*, the linking code says Word*/PowerPoint*), so those spellings share the value
    /// of the kind they name.
    /// </remarks>
    public enum DestinationType
    {
        Unsupported = -2,
        Unknown = -1,
        None = 0,
        Default = 1,
        Picture = 2,
        Text = 3,
        Table = 4,
        Chart = 5,
        Auto = 6,
        Native = 7,
        KeepSourceFormatting = 8,
        Image = 9,
        InlineText = 10,
        TextBox = 11,
        TableRowsAsColumns = 12,
        TableColumnsAsColumns = 13,
        Download = 14,
        DownloadScreenshot = 15,
        ClipboardExcel = 16,
        ClipboardImage = 17,
        Excel = 18,
        ExcelRange = 19,
        PowerPoint = 20,
        PasteAsText = 21,
        PasteTable = 22,

        PasteRangeAsDefault = Default,
        PasteRangeAsPicture = Picture,
        PasteRangeAsText = Text,
        PasteRangeAsTable = Table,
        PasteRangeAsChart = Chart,

        PowerPointDefault = Default,
        PowerPointPicture = Picture,
        PowerPointText = Text,
        PowerPointTable = Table,
        PowerPointNewChart = Chart,
        PPTChart = Chart,
        PresentationChart = Chart,

        WordDefault = Default,
        WordPicture = Picture,
        WordText = Text,
        WordTable = Table,
        WordChart = Chart,

        RichTextObject = Default,
        RichTextPicture = Picture,
        RichText = Text
    }
}
