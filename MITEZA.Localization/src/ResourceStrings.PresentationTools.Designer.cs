namespace MITEZA.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class ResourceStrings {
        
        public static string PPT_OfficeToolsManager_VerticalDistributionCycleDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_VerticalDistributionCycleDesc", resourceCulture);
            }
        }
        
        public static string PPT_OfficeToolsManager_VerticalResizeAndDistribute {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_VerticalResizeAndDistribute", resourceCulture);
            }
        }
        
        public static string PPT_OfficeToolsManager_VerticalResizeAndDistributeDesc {
            get {
                return ResourceManager.GetString("PPT_OfficeToolsManager_VerticalResizeAndDistributeDesc", resourceCulture);
            }
        }
        
        public static string PPT_QKSettings_HorizontalResizeAndDistribute_Title {
            get {
                return ResourceManager.GetString("PPT_QKSettings_HorizontalResizeAndDistribute_Title", resourceCulture);
            }
        }
        
        public static string PPT_QKSettings_VerticalResizeAndDistribute_Title {
            get {
                return ResourceManager.GetString("PPT_QKSettings_VerticalResizeAndDistribute_Title", resourceCulture);
            }
        }
        
        public static string PptAutomator_AttachFailed {
            get {
                return ResourceManager.GetString("PptAutomator_AttachFailed", resourceCulture);
            }
        }
        
        public static string PPTWith_HandOutMasterView {
            get {
                return ResourceManager.GetString("PPTWith_HandOutMasterView", resourceCulture);
            }
        }
        
        public static string PPTWith_MasterThumbnailView {
            get {
                return ResourceManager.GetString("PPTWith_MasterThumbnailView", resourceCulture);
            }
        }
        
        public static string PPTWith_NotesMasterView {
            get {
                return ResourceManager.GetString("PPTWith_NotesMasterView", resourceCulture);
            }
        }
        
        public static string PPTWith_NotesPageView {
            get {
                return ResourceManager.GetString("PPTWith_NotesPageView", resourceCulture);
            }
        }
        
        public static string PPTWith_SlideMasterView {
            get {
                return ResourceManager.GetString("PPTWith_SlideMasterView", resourceCulture);
            }
        }
        
        public static string PrerequisiteException {
            get {
                return ResourceManager.GetString("PrerequisiteException", resourceCulture);
            }
        }
        
        public static string Presentations {
            get {
                return ResourceManager.GetString("Presentations", resourceCulture);
            }
        }
        
        public static string PresentationTools_Alignment_Bottom {
            get {
                return ResourceManager.GetString("PresentationTools_Alignment_Bottom", resourceCulture);
            }
        }
        
        public static string PresentationTools_Alignment_Center {
            get {
                return ResourceManager.GetString("PresentationTools_Alignment_Center", resourceCulture);
            }
        }
        
        public static string PresentationTools_Alignment_Left {
            get {
                return ResourceManager.GetString("PresentationTools_Alignment_Left", resourceCulture);
            }
        }
        
        public static string PresentationTools_Alignment_Middle {
            get {
                return ResourceManager.GetString("PresentationTools_Alignment_Middle", resourceCulture);
            }
        }
        
        public static string PresentationTools_Alignment_Right {
            get {
                return ResourceManager.GetString("PresentationTools_Alignment_Right", resourceCulture);
            }
        }
        
        public static string PresentationTools_Alignment_Top {
            get {
                return ResourceManager.GetString("PresentationTools_Alignment_Top", resourceCulture);
            }
        }
        
        public static string PresentationTools_Category_Alignment {
            get {
                return ResourceManager.GetString("PresentationTools_Category_Alignment", resourceCulture);
            }
        }
        
        public static string PresentationTools_Colors_BorderTitle {
            get {
                return ResourceManager.GetString("PresentationTools_Colors_BorderTitle", resourceCulture);
            }
        }
        
        public static string PresentationTools_Colors_Corporate {
            get {
                return ResourceManager.GetString("PresentationTools_Colors_Corporate", resourceCulture);
            }
        }
        
        public static string PresentationTools_Colors_Custom {
            get {
                return ResourceManager.GetString("PresentationTools_Colors_Custom", resourceCulture);
            }
        }
        
        public static string PresentationTools_Colors_FillTitle {
            get {
                return ResourceManager.GetString("PresentationTools_Colors_FillTitle", resourceCulture);
            }
        }
        
        public static string PresentationTools_Colors_FontTitle {
            get {
                return ResourceManager.GetString("PresentationTools_Colors_FontTitle", resourceCulture);
            }
        }
        
        public static string PresentationTools_Colors_LessColorsCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Colors_LessColorsCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Colors_MoreColorsCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Colors_MoreColorsCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_ColorsSection_Title {
            get {
                return ResourceManager.GetString("PresentationTools_ColorsSection_Title", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CopyToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CopyToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Alignment {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Alignment", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Bottom {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Bottom", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Color {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Color", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Format {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Format", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Height {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Height", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_HorizontalMidpoint {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_HorizontalMidpoint", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Left {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Left", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Margin {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Margin", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Right {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Right", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Top {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Top", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_VerticalMidpoint {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_VerticalMidpoint", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPaste_Width {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPaste_Width", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_CustomPasteToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_CustomPasteToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_FormatCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_FormatCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_MidpointCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_MidpointCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteAlignmentToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteAlignmentToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteAllToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteAllToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteBottomToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteBottomToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteCenterToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteCenterToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteColorToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteColorToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteCopiedItems {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteCopiedItems", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteFormatToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteFormatToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteHeightToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteHeightToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteHorizontalMidpointToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteHorizontalMidpointToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteLeftToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteLeftToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteMarginToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteMarginToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PastePositionToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PastePositionToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteRightToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteRightToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteSizeToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteSizeToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteTopToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteTopToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteVerticalMidpoiontToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteVerticalMidpoiontToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PasteWidthToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PasteWidthToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_PositionCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_PositionCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_SizeAndPositionCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_SizeAndPositionCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_SizeCaption {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_SizeCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_CopyPaste_Title {
            get {
                return ResourceManager.GetString("PresentationTools_CopyPaste_Title", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_CategoryTitle {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_CategoryTitle", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_HorizontalDistributeToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_HorizontalDistributeToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_HorizontalEdgeToEdgeToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_HorizontalEdgeToEdgeToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_HorizontalMoreToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_HorizontalMoreToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_HorizontalNarrowPaddingToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_HorizontalNarrowPaddingToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_HorizontalSlideToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_HorizontalSlideToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_HorizontalStandardPaddingToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_HorizontalStandardPaddingToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_HorizontalWidePaddingToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_HorizontalWidePaddingToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_HorizontalWorkingAreaToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_HorizontalWorkingAreaToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_ResizeAndDistribute {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_ResizeAndDistribute", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_VerticalDistributeToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_VerticalDistributeToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_VerticalEdgeToEdgeToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_VerticalEdgeToEdgeToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_VerticalMoreToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_VerticalMoreToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_VerticalNarrowPaddingToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_VerticalNarrowPaddingToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_VerticalSlideToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_VerticalSlideToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_VerticalStandardPaddingToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_VerticalStandardPaddingToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_VerticalWidePaddingToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_VerticalWidePaddingToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Distribution_VerticalWorkingAreaToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Distribution_VerticalWorkingAreaToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_LayoutTools {
            get {
                return ResourceManager.GetString("PresentationTools_LayoutTools", resourceCulture);
            }
        }
        
        public static string PresentationTools_LayoutToolsSection_Title {
            get {
                return ResourceManager.GetString("PresentationTools_LayoutToolsSection_Title", resourceCulture);
            }
        }
        
        public static string PresentationTools_QuickKey_Tooltip {
            get {
                return ResourceManager.GetString("PresentationTools_QuickKey_Tooltip", resourceCulture);
            }
        }
        
        public static string PresentationTools_RGB_Tooltip {
            get {
                return ResourceManager.GetString("PresentationTools_RGB_Tooltip", resourceCulture);
            }
        }
        
        public static string PresentationTools_SetScale_Height {
            get {
                return ResourceManager.GetString("PresentationTools_SetScale_Height", resourceCulture);
            }
        }
        
        public static string PresentationTools_SetScale_Title {
            get {
                return ResourceManager.GetString("PresentationTools_SetScale_Title", resourceCulture);
            }
        }
        
        public static string PresentationTools_SetScale_ValidationError {
            get {
                return ResourceManager.GetString("PresentationTools_SetScale_ValidationError", resourceCulture);
            }
        }
        
        public static string PresentationTools_SetScale_Width {
            get {
                return ResourceManager.GetString("PresentationTools_SetScale_Width", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_CancelButtonCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_CancelButtonCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_CaptureButtonCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_CaptureButtonCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_CaptureShapeEditDialogTitle {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_CaptureShapeEditDialogTitle", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_CaptureShapeSaveDialogTitle {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_CaptureShapeSaveDialogTitle", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_CaptureToolCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_CaptureToolCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_DefaultCaptureShapeErrorMessage {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_DefaultCaptureShapeErrorMessage", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_DeleteDialogWindowTitle {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_DeleteDialogWindowTitle", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_DuplicateNameErrorMessage {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_DuplicateNameErrorMessage", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_HeightCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_HeightCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_HorizontalPositionCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_HorizontalPositionCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_NameWatermarkCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_NameWatermarkCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_PositionCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_PositionCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_SaveButtonCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_SaveButtonCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_SaveFailed {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_SaveFailed", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_SaveSuccessful {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_SaveSuccessful", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_SizeCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_SizeCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_UpdateButtonCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_UpdateButtonCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_VerticalPositionCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_VerticalPositionCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_SizeAndPosition_WidthCaption {
            get {
                return ResourceManager.GetString("PresentationTools_SizeAndPosition_WidthCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_AspectRatioCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_AspectRatioCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_AspectRatioLockCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_AspectRatioLockCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_BringForwardCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_BringForwardCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_BringToFrontCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_BringToFrontCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_CategoryHeader {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_CategoryHeader", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_DecreaseSize {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_DecreaseSize", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_HeightSpinboxCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_HeightSpinboxCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_IncreaseSize {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_IncreaseSize", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_MaintainAspectRatio {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_MaintainAspectRatio", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_MatchHeight {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_MatchHeight", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_MatchSize {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_MatchSize", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_MatchWidth {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_MatchWidth", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_OrderCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_OrderCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_ResetAspectRatioCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_ResetAspectRatioCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_SendBackwardCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_SendBackwardCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_SendToBackCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_SendToBackCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_SetScaleCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_SetScaleCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_SwapPositionCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_SwapPositionCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_SwapPositionTooltip {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_SwapPositionTooltip", resourceCulture);
            }
        }
        
        public static string PresentationTools_Sizing_WidthSpinboxCaption {
            get {
                return ResourceManager.GetString("PresentationTools_Sizing_WidthSpinboxCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_ApplyButtonCaption {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_ApplyButtonCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_ApplyPositionSettingCaption {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_ApplyPositionSettingCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_ApplySizeSettingCaption {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_ApplySizeSettingCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_CategoryTitle {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_CategoryTitle", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_DeleteShapeCaption {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_DeleteShapeCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_DeleteShapePrompt {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_DeleteShapePrompt", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_EditShapeCaption {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_EditShapeCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_HasNoStoredShapesCaption {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_HasNoStoredShapesCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_StoredSizeAndPosition_HasStoredShapesCaption {
            get {
                return ResourceManager.GetString("PresentationTools_StoredSizeAndPosition_HasStoredShapesCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_AlignmentCaption {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_AlignmentCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_BottomMarginsCaption {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_BottomMarginsCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_LeftMarginsCaption {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_LeftMarginsCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_RightMarginsCaption {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_RightMarginsCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_SetMarginsCaption {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_SetMarginsCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_TextOverflowOptions_DoNotAutofit {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_TextOverflowOptions_DoNotAutofit", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_TextOverflowOptions_ResizeToFitText {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_TextOverflowOptions_ResizeToFitText", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_TextOverflowOptions_ShrinkOnOverflow {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_TextOverflowOptions_ShrinkOnOverflow", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_TopMarginsCaption {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_TopMarginsCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_BottomCentered {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_BottomCentered", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_BottomLeft {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_BottomLeft", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_BottomRight {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_BottomRight", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleCentered {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleCentered", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleLeft {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleLeft", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleRight {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleRight", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_TopCentered {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_TopCentered", resourceCulture);
            }
        }
    }
}
