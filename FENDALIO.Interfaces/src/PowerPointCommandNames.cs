/*
 * Command identifiers for PowerPoint, held as string constants. Each value is unique within the
 * class, and each value equals its identifier except OpenLayoutTools. Because they are const, the
 * values are copied into compiled callers, so changing a string requires rebuilding every assembly
 * that uses it. Many values, such as DisplayMessageBox and PasteFormat, have identical text in
 * WordCommandNames, so a bare string does not show which host's table it came from.
 */
namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Contains only const fields, so the class holds no state and needs no initialization, and
    /// each member can serve as a switch case label or an attribute argument.
    /// </summary>
    public static class PowerPointCommandNames
    {
        /// <summary>
        /// DisplayMessageBox and DisplayToast have exactly the same text in WordCommandNames.
        /// </summary>
        public const string DisplayMessageBox = "DisplayMessageBox";
        public const string DisplayToast = "DisplayToast";
        /// <summary>
        /// The PasteRangeAs values differ only by suffix: Picture, Text and Chart here, and Table
        /// and Default further below. WordCommandNames has no PasteRangeAsChart; it uses
        /// PasteChartAsPicture, which is a different string.
        /// </summary>
        public const string PasteRangeAsPicture = "PasteRangeAsPicture";
        public const string PasteRangeAsText = "PasteRangeAsText";
        public const string PasteRangeAsChart = "PasteRangeAsChart";
        public const string GoToSource = "GoToSource";
        /// <summary>
        /// Update scopes here are Selection, Presentation, Slide and Smart. Word uses UpdatePage
        /// and UpdateDocument for the middle two, so scope strings cannot be swapped between the
        /// two classes.
        /// </summary>
        public const string UpdateSelection = "UpdateSelection";
        public const string UpdatePresentation = "UpdatePresentation";
        public const string UpdateSlide = "UpdateSlide";
        public const string PasteRangeAsTable = "PasteRangeAsTable";
        public const string PasteRangeAsDefault = "PasteRangeAsDefault";
        public const string UpdateSmart = "UpdateSmart";

        /// <summary>
        /// The copy value and the four paste values that follow are separate keys. The part after
        /// Paste is the only thing that tells PasteSize from PasteSizeOrPosition.
        /// </summary>
        public const string CopySizeOrPosition = "CopySizeOrPosition";
        public const string PasteSizeOrPosition = "PasteSizeOrPosition";
        public const string PasteSize = "PasteSize";
        public const string PastePositionMidpoint = "PastePositionMidpoint";
        public const string PasteTopAndLeft = "PasteTopAndLeft";

        /// <summary>
        /// Top, VerticalMidpoint and Bottom are mirrored by Left, HorizontalMidpoint and Right
        /// below. A StartsWith("PasteTop") test also matches PasteTopAndLeft, so only a
        /// whole-string comparison separates them.
        /// </summary>
        public const string PasteTop = "PasteTop";
        public const string PasteVerticalMidpoint = "PasteVerticalMidpoint";
        public const string PasteBottom = "PasteBottom";

        public const string PasteLeft = "PasteLeft";
        public const string PasteHorizontalMidpoint = "PasteHorizontalMidpoint";
        public const string PasteRight = "PasteRight";

        /// <summary>
        /// These differ from MatchHeight and MatchWidth only by prefix, so a check such as
        /// EndsWith("Height") accepts both PasteHeight and MatchHeight.
        /// </summary>
        public const string PasteHeight = "PasteHeight";
        public const string PasteWidth = "PasteWidth";

        /// <summary>
        /// ExportSettings and ImportSettings have identical text in WordCommandNames.
        /// </summary>
        public const string ExportSettings = "ExportSettings";
        public const string ImportSettings = "ImportSettings";

        public const string MatchSize = "MatchSize";
        public const string MatchHeight = "MatchHeight";
        public const string MatchWidth = "MatchWidth";

        /// <summary>
        /// PasteToSelectedSlides is a different key from every Paste geometry value, and the two
        /// placeholder values differ only by Next or Previous.
        /// </summary>
        public const string PasteToSelectedSlides = "PasteToSelectedSlides";
        public const string NextTextPlaceholder = "NextTextPlaceholder";
        public const string PreviousTextPlaceholder = "PreviousTextPlaceholder";

        /// <summary>
        /// The value is "OpenLayoutsTool", not the identifier's spelling, so
        /// nameof(OpenLayoutTools) produces a different string, and literal comparisons must use
        /// the value.
        /// </summary>
        public const string OpenLayoutTools = "OpenLayoutsTool";
        public const string OpenPropertiesDialog = "OpenPropertiesDialog";

        /// <summary>
        /// These values start with NativeAlignShape rather than NativePowerPoint, so a
        /// NativePowerPoint prefix test misses these six and the NativeDistribute pair further
        /// down.
        /// </summary>
        public const string NativeAlignShapeLeft = "NativeAlignShapeLeft";
        public const string NativeAlignShapeCenter = "NativeAlignShapeCenter";
        public const string NativeAlignShapeRight = "NativeAlignShapeRight";
        public const string NativeAlignShapeTop = "NativeAlignShapeTop";
        public const string NativeAlignShapeMiddle = "NativeAlignShapeMiddle";
        public const string NativeAlignShapeBottom = "NativeAlignShapeBottom";

        /// <summary>
        /// WordCommandNames uses WordIncreaseShape and WordDecreaseShape, whose text differs from
        /// these two.
        /// </summary>
        public const string IncreaseShapeSize = "IncreaseShapeSize";
        public const string DecreaseShapeSize = "DecreaseShapeSize";

        public const string SwapPositions = "SwapPositions";

        /// <summary>
        /// In this padded block every value begins with NativePowerPoint and equals its identifier.
        /// The spaces before the semicolons sit outside the literals, so they do not change any
        /// string.
        /// </summary>
        public const string NativePowerPointAddSection                 = "NativePowerPointAddSection"                ;
        public const string NativePowerPointBold                       = "NativePowerPointBold"                      ;
        public const string NativePowerPointCenterText                 = "NativePowerPointCenterText"                ;
        public const string NativePowerPointCloseWindow                = "NativePowerPointCloseWindow"               ;
        public const string NativePowerPointCopy                       = "NativePowerPointCopy"                      ;
        public const string NativePowerPointCopyFormat                 = "NativePowerPointCopyFormat"                ;
        public const string NativePowerPointCreateNewPresentation      = "NativePowerPointCreateNewPresentation"     ;
        public const string NativePowerPointCut                        = "NativePowerPointCut"                       ;
        public const string NativePowerPointDecreaseFontSize           = "NativePowerPointDecreaseFontSize"          ;
        public const string NativePowerPointDeleteWordToLeft           = "NativePowerPointDeleteWordToLeft"          ;
        public const string NativePowerPointDuplicatePresentation      = "NativePowerPointDuplicatePresentation"     ;
        public const string NativePowerPointDuplicateSelectedShapes    = "NativePowerPointDuplicateSelectedShapes"   ;
        public const string NativePowerPointFind                       = "NativePowerPointFind"                      ;
        public const string NativePowerPointFontProperties             = "NativePowerPointFontProperties"            ;
        public const string NativePowerPointIncreaseFontSize           = "NativePowerPointIncreaseFontSize"          ;
        public const string NativePowerPointInsertHyperlink            = "NativePowerPointInsertHyperlink"           ;
        public const string NativePowerPointInsertNewSlide             = "NativePowerPointInsertNewSlide"            ;
        public const string NativePowerPointItalics                    = "NativePowerPointItalics"                   ;
        public const string NativePowerPointLeftAlignText              = "NativePowerPointLeftAlignText"             ;
        public const string NativePowerPointMoveDownOneParagraph       = "NativePowerPointMoveDownOneParagraph"      ;
        public const string NativePowerPointMoveLeftOneWord            = "NativePowerPointMoveLeftOneWord"           ;
        public const string NativePowerPointMoveRightOneWord           = "NativePowerPointMoveRightOneWord"          ;
        public const string NativePowerPointMoveToEnd                  = "NativePowerPointMoveToEnd"                 ;
        public const string NativePowerPointMoveToStart                = "NativePowerPointMoveToStart"               ;
        public const string NativePowerPointMoveUpOneParagraph         = "NativePowerPointMoveUpOneParagraph"        ;
        public const string NativePowerPointOpenFile                   = "NativePowerPointOpenFile"                  ;
        public const string NativePowerPointPaste                      = "NativePowerPointPaste"                     ;
        public const string NativePowerPointPasteFormat                = "NativePowerPointPasteFormat"               ;
        public const string NativePowerPointPasteSpecial               = "NativePowerPointPasteSpecial"              ;
        public const string NativePowerPointPrint                      = "NativePowerPointPrint"                     ;
        public const string NativePowerPointQuit                       = "NativePowerPointQuit"                      ;
        public const string NativePowerPointRedo                       = "NativePowerPointRedo"                      ;
        public const string NativePowerPointReplace                    = "NativePowerPointReplace"                   ;
        public const string NativePowerPointRightAlignText             = "NativePowerPointRightAlignText"            ;
        public const string NativePowerPointSave                       = "NativePowerPointSave"                      ;
        public const string NativePowerPointSelectAll                  = "NativePowerPointSelectAll"                 ;
        public const string NativePowerPointSelectLeftOneWord          = "NativePowerPointSelectLeftOneWord"         ;
        public const string NativePowerPointSelectRightOneWord         = "NativePowerPointSelectRightOneWord"        ;
        public const string NativePowerPointSelectToEnd                = "NativePowerPointSelectToEnd"               ;
        public const string NativePowerPointSelectToStart              = "NativePowerPointSelectToStart"             ;
        public const string NativePowerPointUnderline                  = "NativePowerPointUnderline"                 ;
        public const string NativePowerPointUndo                       = "NativePowerPointUndo"                      ;
        public const string NativePowerPointGroupObjects               = "NativePowerPointGroupObjects"              ;
        public const string NativePowerPointUngroupObjects             = "NativePowerPointUngroupObjects"            ;
        public const string NativePowerPointResetTextFormatting        = "NativePowerPointResetTextFormatting"       ;
        /// <summary>
        /// nameof ties the value to the identifier, so renaming the constant with a refactoring
        /// tool also changes the command text, and any literal copy of the old string elsewhere
        /// would no longer match.
        /// </summary>
        public const string LaunchLinkedItemManager                   = nameof(LaunchLinkedItemManager);
        /// <summary>
        /// OfficeToolsManager, and AutoBackUpSettings below, have identical text in
        /// WordCommandNames.
        /// </summary>
        public const string OfficeToolsManager                    = "OfficeToolsManager";
        /// <summary>
        /// FontColor and FillColor also appear as values in StyleNames, so the same text can reach
        /// code from either class. StyleNames has no plain BorderColor; it splits border color into
        /// one key per edge.
        /// </summary>
        public const string FontColor                                  = "FontColor";
        public const string FillColor                                  = "FillColor";
        public const string BorderColor                                = "BorderColor";
        /// <summary>
        /// These begin with Native but not NativePowerPoint. They are also distinct from
        /// DistributeVertically and DistributeHorizontally at the end of the class, because of the
        /// Native prefix.
        /// </summary>
        public const string NativeDistributeVertically                 = "NativeDistributeVertically";
        public const string NativeDistributeHorizontally               = "NativeDistributeHorizontally";
        public const string AutoBackUpSettings                    = "AutoBackUpSettings";
        /// <summary>
        /// The Cycle values are separate strings from the distribute values, so a switch or
        /// dictionary keyed on one never matches the other.
        /// </summary>
        public const string VerticalDistributionCycle                 = "VerticalDistributionCycle";
        public const string HorizontalDistributionCycle               = "HorizontalDistributionCycle";
        /// <summary>
        /// Unlink scopes run Presentation, Slide and Selection, the same scope words the Update
        /// group uses.
        /// </summary>
        public const string UnlinkPresentation                         = "UnlinkPresentation";
        public const string UnlinkSlide                                = "UnlinkSlide";
        public const string UnlinkSelection                           = "UnlinkSelection";
        /// <summary>
        /// Next and previous linked item have identical text in WordCommandNames.
        /// </summary>
        public const string SelectNextLinkedItem                      = "SelectNextLinkedItem";
        public const string SelectPreviousLinkedItem                  = "SelectPreviousLinkedItem";
        /// <summary>
        /// Four z-order values, each carrying the NativePowerPoint prefix and equal to its
        /// identifier.
        /// </summary>
        public const string NativePowerPointBringObjectToFront         = "NativePowerPointBringObjectToFront";
        public const string NativePowerPointBringObjectForward         = "NativePowerPointBringObjectForward";
        public const string NativePowerPointSendObjectBackward         = "NativePowerPointSendObjectBackward";
        public const string NativePowerPointSendObjectToBack           = "NativePowerPointSendObjectToBack";
        /// <summary>
        /// CustomPaste is a key separate from all the PasteRangeAs and Paste geometry values.
        /// </summary>
        public const string CustomPaste                                = "CustomPaste";
        /// <summary>
        /// The four header-footer values differ only by a trailing digit, and the first has none.
        /// An exact comparison tells all four apart, while
        /// StartsWith("NativePowerPointHeaderFooter") matches every one of them.
        /// </summary>
        public const string NativePowerPointHeaderFooter               = "NativePowerPointHeaderFooter";
        public const string NativePowerPointHeaderFooter2              = "NativePowerPointHeaderFooter2";
        public const string NativePowerPointHeaderFooter3              = "NativePowerPointHeaderFooter3";
        public const string NativePowerPointHeaderFooter4              = "NativePowerPointHeaderFooter4";
        public const string LaunchSetScale                             = "LaunchSetScale";
        /// <summary>
        /// The highlight values here have no For infix and use Presentation, Selection and Slides.
        /// Word uses HighlightLinksForPage, HighlightLinksForSelection and
        /// HighlightLinksForDocument, and removes with RemoveHighlightLinks, so neither set matches
        /// the other.
        /// </summary>
        public const string HighlightLinksPresentation                 = "HighlightLinksPresentation";
        public const string HighlightLinksSelection                    = "HighlightLinksSelection";
        public const string HighlightLinksSlides                        = "HighlightLinksSlides";
        public const string RemoveHighlightedLinksFromPresentation     = "RemoveHighlightedLinksFromPresentation";
        /// <summary>
        /// LaunchChartBuilder, EditMITEZAChart, RefreshMITEZAChart and ExportChart have identical
        /// text in WordCommandNames.
        /// </summary>
        public const string LaunchChartBuilder                         = "LaunchChartBuilder";
        public const string EditMITEZAChart                             = "EditMITEZAChart";
        public const string RefreshMITEZAChart                          = "RefreshMITEZAChart";
        public const string ExportChart                                = "ExportChart";
        public const string MoveSlidesNotesToASlide                    = "MoveSlidesNotesToASlide";
        public const string DeleteAllSlidesNotes                       = "DeleteAllSlidesNotes";
        /// <summary>
        /// Login, ValidateChartingGroup and LaunchNewConfiguration also have the same text in
        /// WordCommandNames.
        /// </summary>
        public const string Login                                      = "Login";
        /// <summary>
        /// PasteFormat is a distinct key from NativePowerPointPasteFormat above, and its text
        /// equals the PasteFormat value in WordCommandNames.
        /// </summary>
        public const string PasteFormat                                = "PasteFormat";
        public const string ValidateChartingGroup                      = "ValidateChartingGroup";
        public const string LaunchNewConfiguration                     = "LaunchNewConfiguration";
        /// <summary>
        /// PasteColor, PasteAlignment and PasteMargin are separate keys from PasteFormat and from
        /// one another.
        /// </summary>
        public const string PasteColor                                 = "PasteColor";
        public const string PasteAlignment                             = "PasteAlignment";
        public const string PasteMargin                                = "PasteMargin";
        /// <summary>
        /// These two values spell the member names of PptResizeAndDistribute exactly.
        /// Enum.Parse(typeof(PptResizeAndDistribute), HorizontalResizeAndDistribute) gives 0, and
        /// the vertical value gives 1.
        /// </summary>
        public const string VerticalResizeAndDistribute                = "VerticalResizeAndDistribute";
        public const string HorizontalResizeAndDistribute              = "HorizontalResizeAndDistribute";

        /// <summary>
        /// Every value in this block starts with Empower and equals its identifier.
        /// StartsWith("Empower") selects exactly these 25 values and no other constant in the
        /// class.
        /// </summary>
        public const string EmpowerNewPresentation                     = "EmpowerNewPresentation";
        public const string EmpowerFavorites                           = "EmpowerFavorites";
        public const string EmpowerPresentation                        = "EmpowerPresentation";
        public const string EmpowerSlides                              = "EmpowerSlides";
        public const string EmpowerIcons                               = "EmpowerIcons";
        public const string EmpowerImages                              = "EmpowerImages";
        public const string EmpowerShapes                              = "EmpowerShapes";
        public const string EmpowerTextElements                        = "EmpowerTextElements";
        public const string EmpowerChart                               = "EmpowerChart";
        public const string EmpowerTable                               = "EmpowerTable";
        public const string EmpowerAgenda                              = "EmpowerAgenda";
        public const string EmpowerDesignCheck                         = "EmpowerDesignCheck";
        /// <summary>
        /// The three set-color values name the same targets as ColorType's members: font, fill and
        /// line.
        /// </summary>
        public const string EmpowerSetFontColor                        = "EmpowerSetFontColor";
        public const string EmpowerSetFillColor                        = "EmpowerSetFillColor";
        public const string EmpowerSetLineColor                        = "EmpowerSetLineColor";
        public const string EmpowerOpenCustomizing                     = "EmpowerOpenCustomizing";
        public const string EmpowerSetFont                             = "EmpowerSetFont";
        public const string EmpowerSetFontSize                         = "EmpowerSetFontSize";
        /// <summary>
        /// These six share the longer prefix EmpowerContentLibrary, so
        /// StartsWith("EmpowerContentLibrary") picks out only them.
        /// </summary>
        public const string EmpowerContentLibrarySave                  = "EmpowerContentLibrarySave";
        public const string EmpowerContentLibraryFooter                = "EmpowerContentLibraryFooter";
        public const string EmpowerContentLibraryFullLibrary           = "EmpowerContentLibraryFullLibrary";
        public const string EmpowerContentLibraryGoTo                  = "EmpowerContentLibraryGoTo";
        public const string EmpowerContentLibraryPresentationSettings  = "EmpowerContentLibraryPresentationSettings";
        public const string EmpowerContentLibraryCustomizingTool       = "EmpowerContentLibraryCustomizingTool";
        public const string EmpowerUpdate                              = "EmpowerUpdate";
        /// <summary>
        /// Follows the Empower block but lacks its prefix. This value and the next have identical
        /// text in WordCommandNames.
        /// </summary>
        public const string LaunchTaskPaneChartBuilder                 = "LaunchTaskPaneChartBuilder";

        /// <summary>
        /// The text spells Autobackup with a lowercase b, while AutoBackUpSettings uses AutoBackUp.
        /// An ordinal Contains("AutoBackUp") therefore finds only AutoBackUpSettings.
        /// </summary>
        public const string ImportAutobackupSettingsFromServer   = "ImportAutobackupSettingsFromServer";

        /// <summary>
        /// Each nameof value equals its identifier; for example, DistributeToSlideVertically
        /// produces "DistributeToSlideVertically". EndsWith("Vertically") matches
        /// DistributeVertically, DistributeToSlideVertically and NativeDistributeVertically, but
        /// not the EdgeToEdge value.
        /// </summary>
        public const string DistributeHorizontally = nameof(DistributeHorizontally);
        public const string DistributeHorizontallyEdgeToEdge  = nameof(DistributeHorizontallyEdgeToEdge);
        public const string DistributeToSlideHorizontally     = nameof(DistributeToSlideHorizontally);
        public const string DistributeVertically              = nameof(DistributeVertically);
        public const string DistributeVerticallyEdgeToEdge    = nameof(DistributeVerticallyEdgeToEdge);
        public const string DistributeToSlideVertically       = nameof(DistributeToSlideVertically);
    }
}
