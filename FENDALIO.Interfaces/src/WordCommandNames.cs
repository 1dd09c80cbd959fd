/*
 * Command identifiers for Word as string constants, each value unique within the class. Most
 * values equal their identifiers, but the indent and align constants carry a Native prefix that
 * their identifiers lack. Many values match PowerPointCommandNames text, yet the native commands
 * here use a plain Native prefix instead of NativePowerPoint. Being const, the values are compiled
 * into callers, so changing one requires rebuilding each assembly that uses it.
 */
namespace FENDALIO.Interfaces
{
    public static class WordCommandNames
    {
        /// <summary>
        /// The message box and toast values are exactly the same strings as their namesakes in
        /// PowerPointCommandNames.
        /// </summary>
        public const string DisplayMessageBox = "DisplayMessageBox";
        public const string DisplayToast = "DisplayToast";
        public const string PasteRangeAsPicture = "PasteRangeAsPicture";
        public const string PasteRangeAsText = "PasteRangeAsText";
        /// <summary>
        /// Where PowerPointCommandNames has PasteRangeAsChart, this class has PasteChartAsPicture;
        /// the two strings never compare equal.
        /// </summary>
        public const string PasteChartAsPicture = "PasteChartAsPicture";
        public const string PasteRangeAsTable = "PasteRangeAsTable";
        public const string PasteRangeAsDefault = "PasteRangeAsDefault";
        public const string GoToSource = "GoToSource";
        public const string UpdateSelection = "UpdateSelection";
        /// <summary>
        /// UpdatePage and UpdateDocument exist only here, while UpdateSelection and UpdateSmart
        /// match the PowerPoint text exactly.
        /// </summary>
        public const string UpdatePage = "UpdatePage";
        public const string UpdateDocument = "UpdateDocument";
        public const string UpdateSmart = "UpdateSmart";
        public const string Login = "Login";
        public const string LaunchLinkedItemManager = "LaunchLinkedItemManager";
        public const string OfficeToolsManager = "OfficeToolsManager";
        public const string ExportSettings = "ExportSettings";
        public const string ImportSettings = "ImportSettings";
        public const string AutoBackUpSettings = "AutoBackUpSettings";
        public const string LaunchChartBuilder = "LaunchChartBuilder";
        public const string EditMITEZAChart = "EditMITEZAChart";
        public const string RefreshMITEZAChart = "RefreshMITEZAChart";
        public const string ExportChart = "ExportChart";
        /// <summary>
        /// The highlight values use a For infix, such as HighlightLinksForPage, unlike PowerPoint's
        /// HighlightLinksSlides. RemoveHighlightLinks also differs from
        /// RemoveHighlightedLinksFromPresentation.
        /// </summary>
        public const string HighlightLinksForPage = "HighlightLinksForPage";
        public const string HighlightLinksForSelection = "HighlightLinksForSelection";
        public const string HighlightLinksForDocument = "HighlightLinksForDocument";
        public const string RemoveHighlightLinks = "RemoveHighlightLinks";
        public const string SelectNextLinkedItem = "SelectNextLinkedItem";
        public const string SelectPreviousLinkedItem = "SelectPreviousLinkedItem";
        public const string ValidateChartingGroup = "ValidateChartingGroup";
        public const string LaunchNewConfiguration = "LaunchNewConfiguration";
        /// <summary>
        /// LaunchDocumentToolsPanel has no value with the same text in PowerPointCommandNames.
        /// </summary>
        public const string LaunchDocumentToolsPanel = "LaunchDocumentToolsPanel";

        /// <summary>
        /// In the native block each value starts with Native and equals its identifier. A trailing
        /// 2 makes a separate key, so NativeOpenFile and NativeOpenFile2 never compare equal.
        /// </summary>
        public const string NativeOpenFile                    = "NativeOpenFile";
        public const string NativeOpenFile2                   = "NativeOpenFile2";
        public const string NativeCreateNewDocument           = "NativeCreateNewDocument";
        public const string NativeSave                        = "NativeSave";
        public const string NativeCloseDocument               = "NativeCloseDocument";
        public const string NativeCloseDocument2              = "NativeCloseDocument2";
        public const string NativeCut                         = "NativeCut";
        public const string NativeCopy                        = "NativeCopy";
        public const string NativePaste                       = "NativePaste";
        public const string NativeSelectAll                   = "NativeSelectAll";
        public const string NativeBold                        = "NativeBold";
        public const string NativeItalics                     = "NativeItalics";
        public const string NativeUnderline                   = "NativeUnderline";
        public const string NativeDecreaseFontSize            = "NativeDecreaseFontSize";
        public const string NativeIncreaseFontSize            = "NativeIncreaseFontSize";
        public const string NativeCenterText                  = "NativeCenterText";
        public const string NativeLeftAlignText               = "NativeLeftAlignText";
        public const string NativeRightAlignText              = "NativeRightAlignText";
        public const string NativeJustifyText                 = "NativeJustifyText";
        public const string NativeUndo                        = "NativeUndo";
        public const string NativeRedo                        = "NativeRedo";
        public const string NativeSplitDocumentWindow         = "NativeSplitDocumentWindow";
        public const string NativeRemoveDocumentWindowSplit2  = "NativeRemoveDocumentWindowSplit2";
        /// <summary>
        /// Casing matters here: NativeMovetoEnd and NativeSelecttoEnd use a lowercase "to", so an
        /// ordinal comparison with "NativeMovetoEnd" succeeds but one with "NativeMoveToEnd" fails,
        /// while OrdinalIgnoreCase accepts both.
        /// </summary>
        public const string NativeMoveLeftOneWord             = "NativeMoveLeftOneWord";
        public const string NativeMoveRightOneWord            = "NativeMoveRightOneWord";
        public const string NativeMoveUpOneParagraph          = "NativeMoveUpOneParagraph";
        public const string NativeMoveDownOneParagraph        = "NativeMoveDownOneParagraph";
        public const string NativeMovetoTopofScreen           = "NativeMovetoTopofScreen";
        public const string NativeMovetoBottomofScreen        = "NativeMovetoBottomofScreen";
        public const string NativeMovetoNextPage              = "NativeMovetoNextPage";
        public const string NativeMovetoPreviousPage          = "NativeMovetoPreviousPage";
        public const string NativeMovetoEnd                   = "NativeMovetoEnd";
        public const string NativeMovetoStart                 = "NativeMovetoStart";
        public const string NativeFind                        = "NativeFind";
        public const string NativeReplace                     = "NativeReplace";
        public const string NativeBookmark                    = "NativeBookmark";
        public const string NativeGoTo                        = "NativeGoTo";
        public const string NativeGotoPreviousChanges         = "NativeGotoPreviousChanges";
        public const string NativeSelectUpOneParagraph        = "NativeSelectUpOneParagraph";
        public const string NativeSelectDownOneParagraph      = "NativeSelectDownOneParagraph";
        public const string NativeSelectLeftOneWord           = "NativeSelectLeftOneWord";
        public const string NativeSelectRightOneWord          = "NativeSelectRightOneWord";
        public const string NativeSelecttoEnd                 = "NativeSelecttoEnd";
        public const string NativeSelecttoBeginning           = "NativeSelecttoBeginning";
        public const string NativeSelecttoBottomofWindow      = "NativeSelecttoBottomofWindow";
        public const string NativeSwitchtoNextDocument        = "NativeSwitchtoNextDocument";
        public const string NativeSwitchtoPreviousDocument    = "NativeSwitchtoPreviousDocument";
        public const string NativePrint                       = "NativePrint";
        public const string NativePrintPreview                = "NativePrintPreview";
        public const string NativePrintPreview2               = "NativePrintPreview2";
        public const string NativeInsertHyperlink             = "NativeInsertHyperlink";
        /// <summary>
        /// Spelled DeleteWordtotheLeft, whereas PowerPoint's value ends in DeleteWordToLeft, so the
        /// strings differ in words as well as in case.
        /// </summary>
        public const string NativeDeleteWordtotheLeft         = "NativeDeleteWordtotheLeft";
        public const string NativeFontDialog                  = "NativeFontDialog";
        public const string NativeSwitchCase                  = "NativeSwitchCase";
        public const string NativeSubscript                   = "NativeSubscript";
        public const string NativeSuperscript                 = "NativeSuperscript";
        /// <summary>
        /// LineSpacing, ParagraphSpacing, SetLeftIndent and SetRightIndent carry no Native prefix,
        /// yet the DecreaseIndent and IncreaseIndent values between them do.
        /// </summary>
        public const string LineSpacing                       = "LineSpacing";
        public const string ParagraphSpacing                  = "ParagraphSpacing";
        /// <summary>
        /// The value and the identifier differ: DecreaseIndent holds "NativeDecreaseIndent", so
        /// nameof(DecreaseIndent) produces a different string from the value.
        /// </summary>
        public const string DecreaseIndent                    = "NativeDecreaseIndent";
        public const string IncreaseIndent                    = "NativeIncreaseIndent";
        public const string SetLeftIndent                     = "SetLeftIndent";
        public const string SetRightIndent                    = "SetRightIndent";

        /// <summary>
        /// The identifiers drop the Native prefix that the values keep, so AlignLeft is
        /// "NativeAlignLeft". A StartsWith("Native") test on values therefore catches these four
        /// and the indent pair, but not LineSpacing. They are also distinct from
        /// NativeLeftAlignText and its siblings above.
        /// </summary>
        public const string AlignLeft                         = "NativeAlignLeft";
        public const string AlignRight                        = "NativeAlignRight";
        public const string AlignCenter                       = "NativeAlignCenter";
        public const string AlignJustify                      = "NativeAlignJustify";
        /// <summary>
        /// PasteFormat has the same text as the PasteFormat value in PowerPointCommandNames, while
        /// CopyFormat differs from PowerPoint's NativePowerPointCopyFormat.
        /// </summary>
        public const string CopyFormat                        = "CopyFormat";
        public const string PasteFormat                       = "PasteFormat";

        /// <summary>
        /// The Word-prefixed shape and scale values differ from PowerPoint's IncreaseShapeSize,
        /// DecreaseShapeSize and LaunchSetScale.
        /// </summary>
        public const string WordIncreaseShape                 = "WordIncreaseShape";
        public const string WordDecreaseShape                 = "WordDecreaseShape";
        public const string WordSetScale                      = "WordSetScale";

        /// <summary>
        /// Font and fill correspond to two of ColorType's three members, while highlight has no
        /// ColorType member.
        /// </summary>
        public const string WordApplyFontColor                = "WordApplyFontColor";
        public const string WordApplyFillColor                = "WordApplyFillColor";
        public const string WordApplyHighlightColor           = "WordApplyHighlightColor";

        /// <summary>
        /// Both values have identical text in PowerPointCommandNames, including the lowercase b in
        /// Autobackup.
        /// </summary>
        public const string LaunchTaskPaneChartBuilder        = "LaunchTaskPaneChartBuilder";
        public const string ImportAutobackupSettingsFromServer       = "ImportAutobackupSettingsFromServer";
    }
}
