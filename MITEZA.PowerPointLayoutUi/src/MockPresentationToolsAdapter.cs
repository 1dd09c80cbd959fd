/*
 * Implements the presentation tools adapter interface so the panel's views can load with fixed
 * data. Read methods return JSON literals or strings built with JsonUtilities.ToJson. Every
 * command and setter, and several queries, throw NotImplementedException. The getters share no
 * state, and every colour getter falls back on GetNativeFontColors, so editing that one literal
 * changes every palette at once. Nothing a setter receives is kept, so no later getter can reflect
 * it. No call order is needed, and each literal getter returns the same text on every call.
 */
using System;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using static MITEZA.Localization.UserMessageLocalization;

namespace MITEZA.PowerPointLayoutUi
{
    /// <summary>
    /// Design-time adapter that answers the panel's read calls with fixed sample JSON so the views
    /// can render without the host program. Every command that would change a shape throws
    /// NotImplementedException, so only the getters may be called while designing.
    /// </summary>
    class MockPresentationToolsAdapter : IPresentationToolsAdapter
    {
        /// <summary>
        /// The events are declared only to satisfy the interface; this class never raises them, so
        /// views depending on them see no updates.
        /// </summary>
        public event EventHandler ShapeSelectionChanged;
        public event EventHandler StoredShapeCollectionChanged;
        public event EventHandler SelectedShapesResized;
        public event EventHandler SlideSelectionChanged;

        /// <summary>
        /// The colour commands take the channels as separate ints in the order alpha, red, green,
        /// blue, the same four fields, a, r, g and b, that each palette entry carries. The
        /// isEmpower flag is never read, because the body throws before touching any argument.
        /// </summary>
        public void ApplyBorderColor(int alpha, int red, int green, int blue, bool isEmpower)
        {
            throw new NotImplementedException();
        }

        public void ApplyFillColor(int alpha, int red, int green, int blue, bool isEmpower)
        {
            throw new NotImplementedException();
        }

        public void ApplyFontColor(int alpha, int red, int green, int blue, bool isEmpower)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Inside this body the parameter named Guid hides the System.Guid type name, so Guid
        /// refers to the string argument and not to the type.
        /// </summary>
        public void ApplySizeAndPosition(string Guid)
        {
            throw new NotImplementedException();
        }

        public void BringForward()
        {
            throw new NotImplementedException();
        }

        public void BringToFront()
        {
            throw new NotImplementedException();
        }

        public void CopySizeOrPosition()
        {
            throw new NotImplementedException();
        }

        public void DeleteSavedShape(string deleteSizeAndPositionSettingsJson)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Even this read-only query throws, so a view that checks for duplicate names while
        /// loading cannot run it against this adapter.
        /// </summary>
        public bool DoesShapeHaveDuplicateName(string shapeJson)
        {
            throw new NotImplementedException();
        }

        public string FindQuickKeyCycleFormatChangeValue(string cycleName, int cycleStepIndex,
            string propertyName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both flags are true, so the sample marks size and position as applied together.
        /// </summary>
        public string GetApplySettings()
        {
            return "{\"size\": true, \"position\": true}";
        }

        /// <summary>
        /// No copied-shape count is sampled, so a view that asks for it as it loads stops with the
        /// exception.
        /// </summary>
        public int GetCopiedShapeCount()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike most getters here, this one answers instead of throwing, so paste settings views
        /// can load.
        /// </summary>
        public string GetCustomPasteSettings()
        {
            // An empty JSON object stands for "no custom paste settings"; readers must cope with
            // every property missing.
            return "{}";
        }

        public string GetDefaultScaleInfoWpf()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The padding is serialized as the string "10", not a number, so the reader must accept a
        /// quoted value. Narrow, standard and wide use 10, 20 and 30, the same on both axes.
        /// </summary>
        public string GetHorizontalNarrowPaddingSetting()
        {
            return JsonUtilities.ToJson("10", true, false);
        }


        public string GetHorizontalStandardPaddingSetting()
        {
            return JsonUtilities.ToJson("20", true, false);
        }
        
        public string GetHorizontalWidePaddingSetting()
        {
            return JsonUtilities.ToJson("30", true, false);
        }


        /// <summary>
        /// Zero height and width with lockAspectRatio as the string "False" give the sizing view a
        /// neutral starting state; the flag is text, not a JSON boolean.
        /// </summary>
        public string GetInitialHeightWidthAndLockAspectRatioWpf()
        {
            return "{\"height\":0,\"width\":0,\"lockAspectRatio\":\"False\"}";
        }

        /// <summary>
        /// Twelve opaque colours, each an object with a, r, g and b channels from 0 to 255. The
        /// corporate, empower and custom getters all reuse this list, so one palette feeds every
        /// colour picker.
        /// </summary>
        public string GetNativeFontColors()
        {
            return
                "[{\"a\":255,\"r\":0,\"g\":0,\"b\":0},{\"a\":255,\"r\":255,\"g\":255,\"b\":255},{\"a\":255,\"r\":68,\"g\":84,\"b\":106},{\"a\":255,\"r\":231,\"g\":230,\"b\":230},{\"a\":255,\"r\":91,\"g\":155,\"b\":213},{\"a\":255,\"r\":237,\"g\":125,\"b\":49},{\"a\":255,\"r\":165,\"g\":165,\"b\":165},{\"a\":255,\"r\":255,\"g\":192,\"b\":0},{\"a\":255,\"r\":68,\"g\":114,\"b\":196},{\"a\":255,\"r\":112,\"g\":173,\"b\":71},{\"a\":255,\"r\":5,\"g\":99,\"b\":193},{\"a\":255,\"r\":149,\"g\":79,\"b\":114}]";
        }

        public string GetCorporateFontColors()
        {
            return GetNativeFontColors();
        }

        public string GetCorporateFillColors()
        {
            return GetNativeFontColors();
        }

        public string GetCorporateBorderColors()
        {
            return GetNativeFontColors();
        }

        public string GetSizeAndPositionOfSelectedShape()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Slide dimensions are not sampled, although each stored entry carries its own slideHeight
        /// and slideWidth: 7.5 by 13.333333 for six entries and zero for two.
        /// </summary>
        public string GetSlideDimensions()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sample saved entries cover edge cases: a name at the longest allowed length with
        /// symbols, entries with zero slide size and aspect ratio, and two entries, "Sample 5" and
        /// "Test", with identical geometry under different names and ids. The aspect ratio is width
        /// over height, for example 13.333333 / 7.5 = 1.7777.
        /// </summary>
        public string GetStoredSizeAndPositionObjects()
        {
            // There are eight entries. Sample 1, Sample 2, Sample 3, yellow square, Sample 5 and
            // Test use the 7.5 by 13.333333 slide. The max-length name entry and Sample 4 use
            // zeros for the slide fields. Every id is written with a space on each side of its
            // hyphens, so code that reads these ids gets that exact text.
            return
                "[{\"name\":\"Sample 1\",\"id\":\"4d47bdf0 - 8c36 - 4b7d - a713 - 4f3203b6052f\",\"horizontalPosition\":9.473684,\"verticalPosition\":4.209064,\"height\":5.0,\"width\":20.0,\"slideHeight\":7.5,\"slideWidth\":13.333333,\"slideAspectRatio\":1.77777779},{\"name\":\"Sample 2\",\"id\":\"3165860c - f8c3 - 4835 - 8efa - d672816d6a9a\",\"horizontalPosition\":3.28130579,\"verticalPosition\":3.4849267,\"height\":0.968695343,\"width\":0.787401557,\"slideHeight\":7.5,\"slideWidth\":13.333333,\"slideAspectRatio\":1.77777779},{\"name\":\"Sample 3\",\"id\":\"29d27ea6 - c7d5 - 48bc - b622 - 634ccf44396f\",\"horizontalPosition\":12.3676233,\"verticalPosition\":2.01262474,\"height\":0.5526312,\"width\":0.7368416,\"slideHeight\":7.5,\"slideWidth\":13.333333,\"slideAspectRatio\":1.77777779},{\"name\":\"yellow square\",\"id\":\"8f77e9cb - 61c5 - 4cc7 - ac2b - 46e1297dc68e\",\"horizontalPosition\":9.965244,\"verticalPosition\":1.81432641,\"height\":1.76315832,\"width\":2.01315832,\"slideHeight\":7.5,\"slideWidth\":13.333333,\"slideAspectRatio\":1.77777779},{\"name\":\"This name is the max name length!@#$%^&\",\"id\":\"fa7da0d6 - 93c3 - 422f - 938b - c18e1b114ed1\",\"horizontalPosition\":0.0,\"verticalPosition\":0.0,\"height\":1.0,\"width\":1.0,\"slideHeight\":0.0,\"slideWidth\":0.0,\"slideAspectRatio\":0.0},{\"name\":\"Sample 4\",\"id\":\"51be2480 - c559 - 4d86 - 9ad3 - 983c45e88575\",\"horizontalPosition\":0.0,\"verticalPosition\":0.0,\"height\":0.1,\"width\":0.1,\"slideHeight\":0.0,\"slideWidth\":0.0,\"slideAspectRatio\":0.0},{\"name\":\"Sample 5\",\"id\":\"b5ef8118 - 5ff2 - 44c0 - bc0a - 7d191d76aa38\",\"horizontalPosition\":2.539474,\"verticalPosition\":0.7236844,\"height\":1.30263126,\"width\":3.97368455,\"slideHeight\":7.5,\"slideWidth\":13.333333,\"slideAspectRatio\":1.77777779},{\"name\":\"Test\",\"id\":\"7cc7a2b2 - 11a0 - 4436 - a98d - 83118aceefee\",\"horizontalPosition\":2.539474,\"verticalPosition\":0.7236844,\"height\":1.30263126,\"width\":3.97368455,\"slideHeight\":7.5,\"slideWidth\":13.333333,\"slideAspectRatio\":1.77777779}]";
        }

        /// <summary>
        /// Each vertical getter calls ToJson with the same arguments as its horizontal twin. To
        /// keep the two axes equal, a change to one must be repeated in the other.
        /// </summary>
        public string GetVerticalNarrowPaddingSetting()
        {
            return JsonUtilities.ToJson("10", true, false);
        }

        public string GetVerticalStandardPaddingSetting()
        {
            return JsonUtilities.ToJson("20", true, false);
        }

        public string GetVerticalWidePaddingSetting()
        {
            return JsonUtilities.ToJson("30", true, false);
        }

        public void HorizontalDistributeToSlide()
        {
            throw new NotImplementedException();
        }

        public void HorizontalDistributeToWorkingArea()
        {
            throw new NotImplementedException();
        }

        public void HorizontalEdgeToEdge()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The three padding commands pair with the three padding getters. Only the getters have
        /// sample data, so a view can show 10, 20 and 30 but cannot apply them here.
        /// </summary>
        public void HorizontalNarrowPadding()
        {
            throw new NotImplementedException();
        }

        public void HorizontalStandardPadding()
        {
            throw new NotImplementedException();
        }

        public void HorizontalWidePadding()
        {
            throw new NotImplementedException();
        }

        public void NavigateNextTextPlaceHolder()
        {
            throw new NotImplementedException();
        }

        public void NavigatePreviousTextPlaceHolder()
        {
            throw new NotImplementedException();
        }

        public void OpenSetScale()
        {
            throw new NotImplementedException();
        }

        public void ResetAspectRatio()
        {
            throw new NotImplementedException();
        }

        public void RunCustomPaste()
        {
            throw new NotImplementedException();
        }

        public void RunDecreaseSize()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The step index is passed straight through as an int. With the throw, no index, negative
        /// or out of range, is ever checked.
        /// </summary>
        public void RunHorizontalAlignmentStep(int cycleIndex)
        {
            throw new NotImplementedException();
        }

        public void RunIncreaseSize()
        {
            throw new NotImplementedException();
        }

        public void RunMatchHeight()
        {
            throw new NotImplementedException();
        }

        public void RunMatchSize()
        {
            throw new NotImplementedException();
        }

        public void RunMatchWidth()
        {
            throw new NotImplementedException();
        }

        public void RunNativeAlignBottom()
        {
            throw new NotImplementedException();
        }

        public void RunNativeAlignCenter()
        {
            throw new NotImplementedException();
        }

        public void RunNativeAlignLeft()
        {
            throw new NotImplementedException();
        }

        public void RunNativeAlignMiddle()
        {
            throw new NotImplementedException();
        }

        public void RunNativeAlignRight()
        {
            throw new NotImplementedException();
        }

        public void RunNativeAlignTop()
        {
            throw new NotImplementedException();
        }

        public void RunNativeHorizontalDistribute()
        {
            throw new NotImplementedException();
        }

       /// <summary>
       /// Here commandId is a string, while GetQuickKeyCombination takes an int commandId, so the
       /// two methods identify commands by different types.
       /// </summary>
       public void RunNativeOrder(string commandId)
        {
            throw new NotImplementedException();
        }

        public void RunNativeVerticalDistribute()
        {
            throw new NotImplementedException();
        }

        public void RunPasteBottom()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The fully qualified System.NotImplementedException is the same type the other methods
        /// throw through the using directive, so a caller catching it sees no difference.
        /// </summary>
        public void RunPasteFormat()
        {
            throw new System.NotImplementedException();
        }

        public void RunPasteHeight()
        {
            throw new NotImplementedException();
        }

        public void RunPasteHorizontalMidpoint()
        {
            throw new System.NotImplementedException();
        }

        public void RunPasteLeft()
        {
            throw new NotImplementedException();
        }

        public void RunPastePositionMidpoint()
        {
            throw new System.NotImplementedException();
        }

        public void RunPasteRight()
        {
            throw new NotImplementedException();
        }

        public void RunPasteSize()
        {
            throw new NotImplementedException();
        }

        public void RunPasteSizeAndPosition()
        {
            throw new NotImplementedException();
        }

        public void RunPasteTop()
        {
            throw new NotImplementedException();
        }

        public void RunPasteTopAndLeft()
        {
            throw new NotImplementedException();
        }

        public void RunPasteToSelectedSlides()
        {
            throw new NotImplementedException();
        }

        public void RunPasteVerticalMidpoint()
        {
            throw new System.NotImplementedException();
        }

        public void RunPasteWidth()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The scale setters return a string, unlike the void commands, so a caller expects JSON
        /// back. Here the throw means none is returned.
        /// </summary>
        public string SetScaleHeight(string json)
        {
            throw new NotImplementedException();
        }

        public string SetScaleWidth(string json)
        {
            throw new NotImplementedException();
        }

        public void RunSwapPositions()
        {
            throw new NotImplementedException();
        }

        public void RunVerticalAlignmentStep(int cycleIndex)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saving throws and nothing is stored, so the list from GetStoredSizeAndPositionObjects
        /// stays at the same eight entries whatever is saved, deleted or updated.
        /// </summary>
        public void SaveSizeAndPositionOfSelectedShape(string updatedSizeAndPositionSettingsJson)
        {
            throw new NotImplementedException();
        }

        public void SendBackward()
        {
            throw new NotImplementedException();
        }

        public void SendToBack()
        {
            throw new NotImplementedException();
        }

        public void SetApplySettings(string json)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No write reaches the paste settings: GetCustomPasteSettings returns the empty object on
        /// every call.
        /// </summary>
        public void SetCustomPasteSettings(string property)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Height and width setters take JSON text and return a string. Neither value changes the
        /// zero height and width that the initial sizing getter reports.
        /// </summary>
        public string SetHeight(string heightJson)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The flag arrives as a string, the same form in which the initial sizing sample gives
        /// lockAspectRatio.
        /// </summary>
        public void SetLockAspectRatio(string lockAspect)
        {
            throw new NotImplementedException();
        }

        public string SetWidth(string widthJson)
        {
            throw new NotImplementedException();
        }

        public void UpdateSizeAndPositionInfoInSettings(string updatedSizeAndPositionSettingsJson)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The distribute, edge-to-edge and padding commands come in horizontal and vertical pairs,
        /// and each member of a pair behaves the same here.
        /// </summary>
        public void VerticalDistributeToSlide()
        {
            throw new NotImplementedException();
        }

        public void VerticalDistributeToWorkingArea()
        {
            throw new NotImplementedException();
        }

        public void VerticalEdgeToEdge()
        {
            throw new NotImplementedException();
        }

        public void VerticalNarrowPadding()
        {
            throw new NotImplementedException();
        }

        public void VerticalStandardPadding()
        {
            throw new NotImplementedException();
        }

        public void VerticalWidePadding()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns one fixed combination whatever the command id or delimiter, so every command
        /// shows the same shortcut text while designing.
        /// </summary>
        public string GetQuickKeyCombination(int commandId, string delimiter)
        {
            return "CTRL ALT SHIFT A";
        }

        public void RunPasteColor()
        {
            throw new NotImplementedException();
        }

        public void RunPasteAlignment()
        {
            throw new NotImplementedException();
        }

        public void RunPasteMargin()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each margin side has its own setter, so changing all four sides takes four calls. None
        /// of them alters the 2.0 values that GetShapeMarginInfo returns.
        /// </summary>
        public void SetTextFormatLeftMargin(double margin)
        {
            throw new NotImplementedException();
        }

        public void SetTextFormatRightMargin(double margin)
        {
            throw new NotImplementedException();
        }

        public void SetTextFormatTopMargin(double margin)
        {
            throw new NotImplementedException();
        }

        public void SetTextFormatBottomMargin(double margin)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The option fields are enum ordinals, so changing the enum order changes what this sample
        /// means.
        /// </summary>
        public string GetShapeTextFormattingInfo()
        {
            // The textOverflowOption and alignmentOption numbers are positions in
            // PptTextOverflowOptions and PptTextAlignmentOptions, the enum types taken by
            // SetTextFormatOverFlow and SetTextFormatAlignment below.
            return "{ \"textOverflowOption\":1,\"alignmentOption\":0,\"wrapText\":true }";
        }

        /// <summary>
        /// All four margins are 2.0, so a view that mixes up sides cannot show it with this sample.
        /// </summary>
        public string GetShapeMarginInfo()
        {
            return "{ \"left\":2.0,\"right\":2.0,\"top\":2.0,\"bottom\":2.0 }";
        }

        /// <summary>
        /// The overflow, alignment and wrap setters mirror the three fields of
        /// GetShapeTextFormattingInfo, one setter per field.
        /// </summary>
        public void SetTextFormatOverFlow(PptTextOverflowOptions selectedTextOverflowOption)
        {
            throw new NotImplementedException();
        }

        public void SetTextFormatAlignment(PptTextAlignmentOptions selectedVerticalAlignmentOption)
        {
            throw new NotImplementedException();
        }

        public void SetTextFormatWrapText(bool wrapText)
        {
            throw new NotImplementedException();
        }


        public void RunHorizontalResizeAndDistribute()
        {
            throw new NotImplementedException();
        }

        public void RunVerticalResizeAndDistribute()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Empower font colours are the flat twelve-entry list, unlike GetEmpowerColors, which
        /// nests three copies of it.
        /// </summary>
        public string GetEmpowerFontColors()
        {
            return GetNativeFontColors();
        }

        /// <summary>
        /// Builds an array of three copies of the twelve-colour list, one inner array per palette
        /// group, so the consumer gets a nested array rather than a flat list.
        /// </summary>
        public string GetEmpowerColors()
        {
            return $"[{GetNativeFontColors()},{GetNativeFontColors()},{GetNativeFontColors()}]";
        }

        public string GetCustomColors()
        {
            // Custom colours have the same nested shape as GetEmpowerColors: three inner arrays of
            // twelve entries, 36 colours in all.
            return $"[{GetNativeFontColors()},{GetNativeFontColors()},{GetNativeFontColors()}]";
        }
    }
}
