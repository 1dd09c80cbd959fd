namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Built-in Word ribbon control names, passed as idMso strings.
    /// </summary>
    public static class WordIdMso
    {
        // Addin: Natives
        public static readonly string NativeOpenFile = "FileOpen";
        /// <summary>
        /// Word receives these strings as given, so each must equal a built-in control name
        /// character for character.
        /// </summary>
        public static readonly string NativeCloseDocument = "FileClose";
        public static readonly string NativeDecreaseFontSize = "FontSizeDecreaseWord";
        public static readonly string NativeIncreaseFontSize = "FontSizeIncreaseWord";
        public static readonly string NativeSplitDocumentWindow = "WindowSplit";
        /// <summary>
        /// Same idMso as NativeSplitDocumentWindow, so a reverse lookup from the string cannot tell
        /// the two names apart.
        /// </summary>
        public static readonly string NativeRemoveDocumentWindowSplit2 = "WindowSplit";
        public static readonly string NativeGotoPreviousChanges = "ReviewPreviousChange";
        public static readonly string NativePrintPreview = "FilePrintPreview";
        /// <summary>
        /// Same idMso as NativePrintPreview; both names refer to one Word control.
        /// </summary>
        public static readonly string NativePrintPreview2 = "FilePrintPreview";
        public static readonly string NativeSwitchCase = "ChangeCaseGallery";
        public static readonly string NativeSubscript = "Subscript";
        public static readonly string NativeSuperscript = "Superscript";

        // Document tools: paragraph
        public static readonly string AlignLeft = "AlignLeft";
        public static readonly string AlignCenter = "AlignCenter";
        public static readonly string AlignRight = "AlignRight";
        public static readonly string AlignJustify = "AlignJustify";
        /// <summary>
        /// Word's ids here end in "Word", unlike the alignment ids above, but the field names drop
        /// that suffix.
        /// </summary>
        public static readonly string IncreaseIndent = "IndentIncreaseWord";
        public static readonly string DecreaseIndent = "IndentDecreaseWord";
    }
}
