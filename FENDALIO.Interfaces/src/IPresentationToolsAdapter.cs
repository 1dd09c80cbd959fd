/*
 * Declares the PowerPoint shape and slide commands one object provides: copying and pasting size,
 * position, format and color; native align, distribute, order and match; resizing; text margins
 * and layout; stored size-and-position entries; and alignment cycles. Four events report
 * selection, stored-shape and resize changes. Many settings and results cross as strings, several
 * named as JSON. This differs from IDocumentToolsAdapter, where the same names take floats or
 * bools.
 */
using System;

namespace FENDALIO.Interfaces
{
    public interface IPresentationToolsAdapter
    {
        #region Events
        event EventHandler ShapeSelectionChanged;

        event EventHandler SlideSelectionChanged;

        event EventHandler StoredShapeCollectionChanged;

        event EventHandler SelectedShapesResized;

        #endregion Events

        #region Methods
        #region Quick Key Stuff
        string GetQuickKeyCombination(int commandId, string delimiter);
        #endregion

        #region Copy/Paste
        /// <summary>
        /// Every RunPaste method below takes no arguments, so the caller passes nothing that says
        /// what to apply. This is the only copy call declared in this group.
        /// </summary>
        void CopySizeOrPosition();
        #endregion Copy/Paste

        #region Navigate
        void NavigateNextTextPlaceHolder();
        void NavigatePreviousTextPlaceHolder();
        #endregion Navigate

        #region Paste Alignment
        void RunPasteAlignment();
        #endregion

        #region Paste Margin

        void RunPasteMargin();

        #endregion Paste Margin

        #region Paste Size and Position

        void RunPasteSizeAndPosition();

        void RunPasteTopAndLeft();

        #endregion Paste Size and Position

        #region Raw Paste stuff

        void RunPastePositionMidpoint();

        void RunPasteTop();

        void RunPasteVerticalMidpoint();

        void RunPasteBottom();

        void RunPasteLeft();

        void RunPasteHorizontalMidpoint();

        void RunPasteRight();

        void RunPasteSize();

        void RunPasteWidth();

        void RunPasteFormat();

        void RunPasteColor();

        void RunPasteHeight();

        void RunPasteToSelectedSlides();

        #endregion

        #region Align

        void RunNativeAlignLeft();

        void RunNativeAlignCenter();

        void RunNativeAlignRight();

        void RunNativeAlignTop();

        void RunNativeAlignMiddle();

        void RunNativeAlignBottom();

        #endregion Align

        #region Match

        void RunMatchWidth();

        void RunMatchHeight();

        void RunMatchSize();

        #endregion Match

        #region Size

        void RunIncreaseSize();

        void RunDecreaseSize();
        #endregion Size

        #region Format Colors

        string GetNativeFontColors();

        string GetCorporateFontColors();

        string GetCorporateFillColors();

        string GetCorporateBorderColors();

        /// <summary>
        /// Color arrives as four separate ARGB ints, for example opaque red as 255, 255, 0, 0.
        /// Nothing in the signature limits each one to 0 to 255.
        /// </summary>
        void ApplyFontColor(int alpha, int red, int green, int blue, bool isEmpower);

        void ApplyFillColor(int alpha, int red, int green, int blue, bool isEmpower);

        void ApplyBorderColor(int alpha, int red, int green, int blue, bool isEmpower);

        #endregion Format Colors

        #region Distribute

        void RunNativeVerticalDistribute();

        void RunNativeHorizontalDistribute();

        string GetEmpowerColors();

        string GetCustomColors();

        #endregion Distribute

        #region End Paste Settings UI
        /// <summary>
        /// Returns an int count of copied shapes.
        /// </summary>
        int GetCopiedShapeCount();

        string GetSizeAndPositionOfSelectedShape();

        string GetStoredSizeAndPositionObjects();
        void SaveSizeAndPositionOfSelectedShape(string updatedSizeAndPositionSettingsJson);

        /// <summary>
        /// Stored entries are addressed by the string named Guid here. Save, update and delete
        /// instead take whole JSON settings strings.
        /// </summary>
        void ApplySizeAndPosition(string Guid);
        void UpdateSizeAndPositionInfoInSettings(string updatedSizeAndPositionSettingsJson);

        void DeleteSavedShape(string deleteSizeAndPositionSettingsJson);
        #endregion End Paste Settings UI

        bool DoesShapeHaveDuplicateName(string shapeJson);
        #endregion Methods

      

        #region Alignment Cycles
        /// <summary>
        /// Both alignment steps choose their step by an int cycleIndex.
        /// </summary>
        void RunVerticalAlignmentStep(int cycleIndex);

        void RunHorizontalAlignmentStep(int cycleIndex);

        /// <summary>
        /// Unlike IDocumentToolsAdapter.SetHeight, which takes and returns float, both height and
        /// width here take and return strings.
        /// </summary>
        string SetHeight(string heightJson);

        string SetWidth(string widthJson);

        /// <summary>
        /// The lock flag arrives as a string, not a bool as in the document adapter.
        /// </summary>
        void SetLockAspectRatio(string lockAspect);

        void ResetAspectRatio();

        string GetInitialHeightWidthAndLockAspectRatioWpf();

        string GetApplySettings();

        void SetApplySettings(string json);

        void RunSwapPositions();

        /// <summary>
        /// commandId is a string here, while GetQuickKeyCombination takes it as an int.
        /// </summary>
        void RunNativeOrder(string commandId);

        void RunCustomPaste();

        string GetCustomPasteSettings();

        void SetCustomPasteSettings(string property);

        void OpenSetScale();

        string SetScaleHeight(string json);

        string SetScaleWidth(string json);

        string GetDefaultScaleInfoWpf();

        string GetSlideDimensions();
        #endregion

        #region Styles and Cycles
        /// <summary>
        /// A cycle is found by its name and a step by its index within it. The property name then
        /// selects which value to return as a string.
        /// </summary>
        string FindQuickKeyCycleFormatChangeValue(string cycleName, int cycleStepIndex, string propertyName);
        #endregion

        #region Styles, Cycles and Quick Keys

            //Ribbon

            #region Order

            void BringToFront();

            void BringForward();

            void SendBackward();

            void SendToBack();
        #endregion

        #region Distribute
            /// <summary>
            /// Each axis has the same six commands: edge to edge, three padding widths, working
            /// area and slide.
            /// </summary>
            void HorizontalEdgeToEdge();

            void HorizontalNarrowPadding();

            void HorizontalStandardPadding();

            void HorizontalWidePadding();

            void HorizontalDistributeToWorkingArea();

            void HorizontalDistributeToSlide();

            void VerticalEdgeToEdge();

            void VerticalNarrowPadding();

            void VerticalStandardPadding();

            void VerticalWidePadding();

            void VerticalDistributeToWorkingArea();

            void VerticalDistributeToSlide();

            /// <summary>
            /// There are six getters, one for each padding command above, and each returns its
            /// setting as a string.
            /// </summary>
            string GetHorizontalNarrowPaddingSetting();

            string GetHorizontalStandardPaddingSetting();

            string GetHorizontalWidePaddingSetting();

            string GetVerticalNarrowPaddingSetting();

            string GetVerticalStandardPaddingSetting();

            string GetVerticalWidePaddingSetting();

        #endregion Distribute

        #region Text Format
            /// <summary>
            /// All four margins take a double.
            /// </summary>
            void SetTextFormatLeftMargin(double margin);

            void SetTextFormatRightMargin(double margin);

            void SetTextFormatTopMargin(double margin);

            void SetTextFormatBottomMargin(double margin);

            string GetShapeTextFormattingInfo();

            string GetShapeMarginInfo();

            void SetTextFormatOverFlow(PptTextOverflowOptions selectedTextOverflowOption);

            void SetTextFormatAlignment(PptTextAlignmentOptions selectedVerticalAlignmentOption);

            void SetTextFormatWrapText(bool wrapText);

        #endregion Text Format
        #endregion Styles, Cycles and Quick Keys

        void RunHorizontalResizeAndDistribute();

        void RunVerticalResizeAndDistribute();

    }
}
