namespace MITEZA.Localization {
    public partial class ResourceStrings {

        public static string PPT_OfficeToolsManager_NativePowerPointInsertHyperlink {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointInsertHyperlink", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointInsertHyperlinkDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointInsertHyperlinkDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointInsertNewSlide {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointInsertNewSlide", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointInsertNewSlideDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointInsertNewSlideDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointItalics {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointItalics", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointItalicsDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointItalicsDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointLeftAlignText {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointLeftAlignText", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointLeftAlignTextDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointLeftAlignTextDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveDownOneParagraph {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveDownOneParagraph", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveDownOneParagraphDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveDownOneParagraphDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveLeftOneWord {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveLeftOneWord", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveLeftOneWordDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveLeftOneWordDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveRightOneWord {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveRightOneWord", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveRightOneWordDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveRightOneWordDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveToEnd {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveToEnd", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveToEndDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveToEndDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveToStart {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveToStart", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveToStartDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveToStartDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveUpOneParagraph {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveUpOneParagraph", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointMoveUpOneParagraphDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointMoveUpOneParagraphDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointOpenFile {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointOpenFile", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointOpenFileDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointOpenFileDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointPaste {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointPaste", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointPasteDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointPasteDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointPasteFormat {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointPasteFormat", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointPasteFormatDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointPasteFormatDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointPasteSpecial {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointPasteSpecial", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointPasteSpecialDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointPasteSpecialDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointPrint {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointPrint", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointPrintDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointPrintDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointQuit {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointQuit", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointQuitDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointQuitDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointRedo {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointRedo", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointRedoDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointRedoDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointReplace {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointReplace", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointReplaceDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointReplaceDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointResetTextFormatting {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointResetTextFormatting", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointResetTextFormattingDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointResetTextFormattingDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointRightAlignText {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointRightAlignText", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointRightAlignTextDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointRightAlignTextDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSave {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSave", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSaveDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSaveDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectAll {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectAll", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectAllDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectAllDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectLeftOneWord {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectLeftOneWord", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectLeftOneWordDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectLeftOneWordDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectRightOneWord {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectRightOneWord", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectRightOneWordDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectRightOneWordDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectToEnd {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectToEnd", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectToEndDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectToEndDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectToStart {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectToStart", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSelectToStartDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSelectToStartDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSendObjectBackDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSendObjectBackDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSendObjectBackward {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSendObjectBackward", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSendObjectBackwardDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSendObjectBackwardDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointSendObjectToBack {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointSendObjectToBack", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointUnderline {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointUnderline", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointUnderlineDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointUnderlineDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointUndo {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointUndo", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointUndoDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointUndoDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointUngroupObjects {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointUngroupObjects", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NativePowerPointUngroupObjectsDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointUngroupObjectsDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NextTextPlaceholder {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NextTextPlaceholder", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_NextTextPlaceholderDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NextTextPlaceholderDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_OfficeToolsManager {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_OfficeToolsManager", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_OfficeToolsManagerDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_OfficeToolsManagerDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_OpenLayoutTools {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_OpenLayoutTools", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_OpenLayoutToolsDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_OpenLayoutToolsDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_OpenPropertiesDialog {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_OpenPropertiesDialog", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_OpenPropertiesDialogDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_OpenPropertiesDialogDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteAlignment {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteAlignment", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteAlignmentDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteAlignmentDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteBottom {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteBottom", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteBottomDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteBottomDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteColor {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteColor", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteColorDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteColorDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteFormat {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteFormat", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteFormatDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteFormatDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteHeight {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteHeight", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteHeightDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteHeightDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteHorizontalMidpoint {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteHorizontalMidpoint", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteHorizontalMidpointDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteHorizontalMidpointDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteLeft {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteLeft", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteLeftDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteLeftDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteMargin {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteMargin", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteMarginDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteMarginDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PastePositionMidpoint {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PastePositionMidpoint", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PastePositionMidpointDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PastePositionMidpointDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsChart {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsChart", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsChartDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsChartDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsDefault {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsDefault", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsDefaultDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsDefaultDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsPicture {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsPicture", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsPictureDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsPictureDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsTable {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsTable", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsTableDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsTableDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsText {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsText", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRangeAsTextDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRangeAsTextDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRight {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRight", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteRightDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteRightDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteSize {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteSize", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteSizeDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteSizeDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteSizeOrPosition {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteSizeOrPosition", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteSizeOrPosition_ShortDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteSizeOrPosition_ShortDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteSizeOrPositionDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteSizeOrPositionDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteTop {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteTop", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteTopAndLeft {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteTopAndLeft", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteTopAndLeftDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteTopAndLeftDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteTopDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteTopDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteToSelectedSlides {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteToSelectedSlides", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteToSelectedSlidesDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteToSelectedSlidesDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteVerticalMidpoint {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteVerticalMidpoint", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteVerticalMidpointDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteVerticalMidpointDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteWidth {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteWidth", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PasteWidthDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PasteWidthDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PreviousTextPlaceholder {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PreviousTextPlaceholder", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_PreviousTextPlaceholderDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_PreviousTextPlaceholderDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_RemoveHighlightedLinksFromPresentation {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_RemoveHighlightedLinksFromPresentation", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_RemoveHighlightLinksFromPresentationDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_RemoveHighlightLinksFromPresentationDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SelectNextLinkedItem {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SelectNextLinkedItem", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SelectNextLinkedItemDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SelectNextLinkedItemDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SelectPreviousLinkedItem {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SelectPreviousLinkedItem", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SelectPreviousLinkedItemDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SelectPreviousLinkedItemDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SetScale {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SetScale", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SetScaleDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SetScaleDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SwapPositions {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SwapPositions", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SwapPositions_ShortDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SwapPositions_ShortDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_SwapPositionsDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_SwapPositionsDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UnlinkPresentation {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UnlinkPresentation", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UnlinkPresentationLinksDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UnlinkPresentationLinksDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UnlinkSelectedLinksDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UnlinkSelectedLinksDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UnlinkSelection {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UnlinkSelection", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UnlinkSlide {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UnlinkSlide", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UnlinkSlideLinksDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UnlinkSlideLinksDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdatePresentation {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdatePresentation", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdatePresentationDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdatePresentationDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdateSelection {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdateSelection", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdateSelectionDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdateSelectionDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdateSlide {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdateSlide", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdateSlideDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdateSlideDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdateSmart {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdateSmart", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdateSmart_ShortDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdateSmart_ShortDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_UpdateSmartDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_UpdateSmartDesc", resourceCulture);
            }
        }

        public static string PPT_OfficeToolsManager_VerticalDistributionCycle {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_VerticalDistributionCycle", resourceCulture);
            }
        }
    }
}
