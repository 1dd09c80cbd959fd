/*
 * Declares the Word operations one formatting tool calls through a single object: paragraph
 * spacing, indents and alignment; copying and pasting text format; a store of named TextFormat
 * entries; shape size, scale and position relative to text; and font, fill and highlight colors.
 * Three events let listeners react to selection changes, shape-info updates and imported settings.
 * The apply and scale settings cross the interface as strings.
 */
using FENDALIO.OfficeWrappers;
using System;
using System.Collections.Generic;
using System.Drawing;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.Interfaces
{
    public interface IDocumentToolsAdapter
    {
        event EventHandler SelectionChanged;
        event EventHandler UpdateDocumentToolsShapeInfo;
        event VoidEventHandler SettingsImportedEventHandler;

        bool CanPasteFormat { get; }
        void SetOneLineSpacing();
        void SetOnePointFiveLineSpacing();
        void SetTwoLineSpacing();
        void SetTwoPointFiveLineSpacing();
        void SetThreeLineSpacing();
        void AlignLeft();

        void SetRightIndent(double amount);
        void SetLeftIndent(double amount);
        void Justify();

        void AlignCenter();

        void AlignRight();

        void DecreaseIndent();

        void IncreaseIndent();

        double GetLeftIndent();

        double GetRightIndent();

        double GetLineSpacing();
        /// <summary>
        /// GetLineSpacing returns only a number. Read this rule alongside it, because
        /// SetLineSpacingValue needs both and the number alone is ambiguous.
        /// </summary>
        WordLineSpacing GetLineSpacingRule();

        /// <summary>
        /// The first argument is the spacing rule and lineSpacing is read under that rule, so the same number
        /// means different things for different rules.
        /// </summary>
        void SetLineSpacingValue(WordLineSpacing rule, double lineSpacing);

        void SetParagraphBeforeValue(double beforeValue);

        void SetParagraphAfterValue(double afterValue);

        /// <summary>
        /// Both paragraph getters return float while their setters take double, so a value that is
        /// set and read back comes back at float precision.
        /// </summary>
        float GetParagraphBeforeValue();
        float GetParagraphAfterValue();
        void CopyTextFormat();
        /// <summary>
        /// The parameter named font takes the whole PasteFormatOptions flag set. For example, Font
        /// | Color is 1 + 4 = 5 and selects both parts.
        /// </summary>
        void PasteFormat(PasteFormatOptions font);
        void IncreaseShapeSize();

        void DecreaseShapeSize();

        void OpenSetScale();

        string GetSetScaleInfo();

        float SetScaleHeight(float height, float width, bool lockAspectRatio);

        float SetScaleWidth(float height, float width, bool lockAspectRatio);

        void SetLockAspectRatio(bool lockAspectRatio);

        void ApplyTextFormatByName(string name);

        /// <summary>
        /// The name is what identifies a stored format in ApplyTextFormatByName,
        /// IsTextFormatNameInUse and DeleteStoredFormat. UpdateFormat takes the old name
        /// separately, so the model passed with it can carry a different name.
        /// </summary>
        List<TextFormat> SavedStoredTextFormats { get; }

        void SaveFormat(TextFormat textFormat);

        void SaveSetScaleInfo(float height, float width);

        string GetApplySettings();

        void SetApplySettings(string json);

        List<int> GetThemeColors();

        List<string> GetNativeFontNames();

        List<string> GetNativeAndCloudFonts();

        List<float> GetFontSizeList();

        TextFormat CaptureFormat();

        bool IsTextFormatNameInUse(string name);

        void DeleteStoredFormat(string name);

        void UpdateFormat(string originalName, TextFormat model);

        string GetInitialHeightWidthAndLockAspectRatioWpf();

        float SetHeight(float height);

        float SetWidth(float width);

        void ResetAspectRatio();

        void SetPositionSquare();

        void SetPositionTight();

        void SetPositionThrough();

        void SetPositionTopBottom();

        //Behind Text
        void SetPositionBehind();

        //In Front of Text
        void SetPositionFront();

        void SetPositionInLineWithText();

        Word.DocumentColorSet GetCustomColors();

        void ApplyFontColor(Color model);

        void ApplyFillColor(Color model);

        /// <summary>
        /// Highlight takes an int index, while font and fill take a System.Drawing.Color.
        /// </summary>
        void ApplyHighlightColor(int colorIndex);
    }
}
