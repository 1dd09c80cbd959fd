using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Interfaces.Word;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using WordColor = FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordColor;
using static FENDALIO.WordWrappers.WordEnums;
using WordWrapType = FENDALIO.WordWrappers.WordEnums.WordWrapType;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using FENDALIO.WordWrappers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeWrappers;
using MITEZA.Settings;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentTools;
using MITEZA.WordOfficeToolsManagerApi;

namespace MITEZA.WordDocumentToolsApi
{
    /// <summary>
    /// Exposed to COM so the pane's UI can call these members. Each formatting command is wrapped
    /// in an automation action and run with Execute, so every command goes through the same action
    /// pipeline.
    /// </summary>
    [ComVisible(true)]
    public class DocumentToolsAdapter : FENDALIO.Interfaces.IDocumentToolsAdapter, IDisposable
    {
        /// <summary>
        /// Variable that holds an instance off the application wrapper
        /// </summary>
        private FENDALIO.WordWrappers.ApplicationWrapper _application = null;

        /// <summary>
        /// Automation context to be used by the adapter
        /// </summary>
        private WordAutomationContext _automationContext;

        /// <summary>
        /// Word shape manager to be used by the adapter
        /// </summary>
        private WordShapeManager _wordShapeManager;

        /// <summary>
        /// Cloud font path that stores the downloadable fonts
        /// </summary>
        public const string CLOUD_FONT_PATH = @"Microsoft\FontCache\4\CloudFonts";

        /// <summary>
        /// Event handler that fire after settings have been imported
        /// </summary>
        public event VoidEventHandler SettingsImportedEventHandler;

        #region IDocumentTools Implementation

        /// <summary>
        /// Provides a way of indicating if the text format can be pasted or not
        /// </summary>
        public bool CanPasteFormat => TextFormatManager.Instance.CanPaste;

        /// <summary>
        /// Saves the current format
        /// </summary>
        /// <param name="textFormat">current selected text format</param>
        public void SaveFormat(TextFormat textFormat)
        {
            TextFormatManager.Instance.SaveFormat(textFormat);
            ToastNotificationManager.Instance.Show(ResourceStrings.Word_DocumentTools_SaveFormatSuccessToast, ToastNotificationType.Success);
        }

        /// <summary>
        /// Gets the saved text formats
        /// </summary>
        public List<TextFormat> SavedStoredTextFormats => TextFormatManager.Instance.SavedStoredTextFormats;

        /// <summary>
        /// Loads and applies a specified text format by it's name
        /// </summary>
        /// <param name="name">name of the format to apply</param>
        public void ApplyTextFormatByName(string name)
        {
            // The saved apply settings are read fresh from CoreSettings on every call, so changes
            // made through SetApplySettings take effect at once.
            ApplyTextFormatSettings settings = JsonUtilities.ParseJson<ApplyTextFormatSettings>(CoreSettings.Instance.ApplyTextFormatSettings);
            new ApplyFormatAutomationAction(_automationContext, name, settings).Execute();
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="application">Application wrapper</param>
        public DocumentToolsAdapter(ApplicationWrapper application)
        {
            // The context and the shape manager both hold this application wrapper, so they must
            // be built after it is assigned.
            _application = application;
            _automationContext = new WordAutomationContext(_application);
            _wordShapeManager = new WordShapeManager(_application);

            // This subscription is never removed in Dispose, so the application keeps this adapter
            // alive after disposal.
            _application.SelectionChange += OnSelectionChange;
            // Settings imports are relayed through SettingsImportedEventHandler. Dispose removes
            // this subscription.
            CoreSettings.Instance.SettingsImported += SettingsImported;
        }

        /// <summary>
        /// Fires when settings are imported
        /// </summary>
        public void SettingsImported()
        {
            SettingsImportedEventHandler?.Invoke();
        }

        /// <summary>
        /// Triggers UpdateDocumentToolsShapeInfo event in document tools ui to update ui information that has been modified
        /// </summary>
        public event EventHandler UpdateDocumentToolsShapeInfo;

        /// <summary>
        /// Prompts to set scale in word to be reset to 100%
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">args</param>
        public void OnSelectionChange(object sender, EventArgs e)
        {
            // Any selection change puts the stored scale back to 100 percent in both directions,
            // so a scale value never carries over from one shape to another.
            SetScaleSettings.GetInstance.ScaledHeightPercentage = 100;
            SetScaleSettings.GetInstance.ScaledWidthPercentage = 100;
        }

        /// <summary>
        /// Sets the line spacing to single
        /// </summary>
        public void SetOneLineSpacing()
        {
            var singleSpaceLineAction = new LineSpacingAutomationAction(_automationContext, WordLineSpacing.wdLineSpaceSingle);
            singleSpaceLineAction.Execute();
        }

        /// <summary>
        /// Sets the line spacing to 1.5
        /// </summary>
        public void SetOnePointFiveLineSpacing()
        {
            var onePointFiveLineSpacingAction = new LineSpacingAutomationAction(_automationContext, WordLineSpacing.wdLineSpace1pt5);
            onePointFiveLineSpacingAction.Execute();
        }

        /// <summary>
        /// Sets the line spacing to double
        /// </summary>
        public void SetTwoLineSpacing()
        {
            var doubleLineSpacingAction = new LineSpacingAutomationAction(_automationContext, WordLineSpacing.wdLineSpaceDouble);
            doubleLineSpacingAction.Execute();
        }

        /// <summary>
        /// Sets the line spacing to 2.5
        /// </summary>
        public void SetTwoPointFiveLineSpacing()
        {
            // The Multiple rule needs an explicit multiplier. Single, 1.5 and double have their
            // own rules and pass none.
            float fMultiple = 2.5f;
            var multipleLineSpacingAction = new LineSpacingAutomationAction(_automationContext, WordLineSpacing.wdLineSpaceMultiple, fMultiple);
            multipleLineSpacingAction.Execute();
        }

        /// <summary>
        /// Sets the line spacing to 3
        /// </summary>
        public void SetThreeLineSpacing()
        {
            float fMultiple = 3.0f;
            var multipleLineSpacingAction = new LineSpacingAutomationAction(_automationContext, WordLineSpacing.wdLineSpaceMultiple, fMultiple);
            multipleLineSpacingAction.Execute();
        }

        /// <summary>
        /// Sets the line spacing to the rule and value passed in.
        /// </summary>
        /// <param name="rule">WordLineSpacing enum value</param>
        /// <param name="lineSpacing">Line spacing value</param>
        public void SetLineSpacingValue(WordLineSpacing rule, double lineSpacing)
        {
            var lineSpacingAction = new LineSpacingAutomationAction(_automationContext, rule, (float)lineSpacing);
            lineSpacingAction.Execute();
        }

        /// <summary>
        /// Sets the paragraph before spacing to the values passed in.
        /// </summary>
        /// <param name="beforeValue">Before spacing value</param>
        public void SetParagraphBeforeValue(double beforeValue)
        {
            // Null means leave this side unchanged, so only the before spacing is set here.
            var paragraphSpacingAction = new ParagraphSpacingAutomationAction(_automationContext, (float)beforeValue, null);
            paragraphSpacingAction.Execute();
        }


        /// <summary>
        /// Sets the paragraph After spacing to the values passed in.
        /// </summary>
        /// <param name="afterValue">After spacing value</param>
        public void SetParagraphAfterValue(double afterValue)
        {
            // Null before spacing leaves that value alone; only the after spacing changes.
            var paragraphSpacingAction = new ParagraphSpacingAutomationAction(_automationContext, null, (float)afterValue);
            paragraphSpacingAction.Execute();
        }

        /// <summary>
        /// Disposes the document tools adapter and Unsubscribes event handlers
        /// </summary>
        public void Dispose()
        {
            CoreSettings.Instance.SettingsImported -= SettingsImported;
        }

        /// <summary>
        /// Set the right indent based on the amount in points
        /// </summary>
        /// <param name="amount">The specified indent amount.</param>
        public void SetRightIndent(double amount)
        {
            var setRightIndentAction = new SetIndentAutomationAction(_automationContext, (float)amount, true);
            setRightIndentAction.Execute();
        }

        /// <summary>
        /// Set the left indent based on the amount in points
        /// </summary>
        /// <param name="amount">The specified indent amount.</param>
        public void SetLeftIndent(double amount)
        {
            var setLeftIndentAction = new SetIndentAutomationAction(_automationContext, (float)amount);
            setLeftIndentAction.Execute();
        }

        /// <summary>
        /// Sets the selected text alignment justified
        /// </summary>
        public void Justify()
        {
            // Runs Word's own ribbon command, named by its idMso, rather than setting the
            // alignment property directly.
            var justifyAction = new NativeWordFunctionalityAutomationAction(_automationContext, "NativeAlignJustify", "DOCUMENT", WordIdMso.AlignJustify, true);
            justifyAction.Execute();
        }

        /// <summary>
        /// Sets the selected text alignment centered
        /// </summary>
        public void AlignCenter()
        {
            var justifyAction = new NativeWordFunctionalityAutomationAction(_automationContext, "NativeAlignCenter", "DOCUMENT", WordIdMso.AlignCenter, true);
            justifyAction.Execute();
        }

        /// <summary>
        /// Sets the selected text alignment right
        /// </summary>
        public void AlignRight()
        {
            var alignRightAction = new NativeWordFunctionalityAutomationAction(_automationContext, "NativeAlignRight", "DOCUMENT", WordIdMso.AlignRight, true);
            alignRightAction.Execute();
        }

        /// <summary>
        /// Sets the selected text alignment left
        /// </summary>
        public void AlignLeft()
        {
            var alignLeftAction = new NativeWordFunctionalityAutomationAction(_automationContext, "NativeAlignLeft", "DOCUMENT", WordIdMso.AlignLeft, true);
            alignLeftAction.Execute();
        }

        /// <summary>
        /// Sets the selected text indent decreased
        /// </summary>
        public void DecreaseIndent()
        {
            var decreaseIndentAction = new NativeWordFunctionalityAutomationAction(_automationContext, "NativeDecreaseIndent", "DOCUMENT", WordIdMso.DecreaseIndent, true);
            decreaseIndentAction.Execute();
        }

        /// <summary>
        /// Sets the selected text indent increased
        /// </summary>
        public void IncreaseIndent()
        {
            var increaseIndentAction = new NativeWordFunctionalityAutomationAction(_automationContext, "NativeIncreaseIndent", "DOCUMENT", WordIdMso.IncreaseIndent, true);
            increaseIndentAction.Execute();
        }

        /// <summary>
        /// Gets the left indent
        /// </summary>
        public double GetLeftIndent()
        {
            return TextFormatManager.Instance.GetLeftIndent();
        }

        /// <summary>
        /// Gets the right indent
        /// </summary>
        public double GetRightIndent()
        {
            return TextFormatManager.Instance.GetRightIndent();
        }

        /// <summary>
        /// Gets the line spacing
        /// </summary>
        public double GetLineSpacing()
        {
            return TextFormatManager.Instance.GetLineSpacing();
        }

        /// <summary>
        /// Gets the line spacing rule
        /// </summary>
        public WordLineSpacing GetLineSpacingRule()
        {
            return TextFormatManager.Instance.GetLineSpacingRule();
        }

        /// <summary>
        /// Applies copy text format
        /// </summary>
        public void CopyTextFormat()
        {
            var copyFeature = new CopyFormatAutomationAction(_automationContext);
            copyFeature.Execute();
        }

        /// <summary>
        /// Paste format 
        /// </summary>
        public void PasteFormat(PasteFormatOptions options)
        {
            var pasteFeature = new PasteFormatAutomationAction(_automationContext, options);
            pasteFeature.Execute();
        }

        /// <summary>
        /// Gets the paragraph before value.
        /// </summary>
        public float GetParagraphBeforeValue()
        {
            return (float)TextFormatManager.Instance.GetParagraphBeforeValue();
        }

        /// <summary>
        /// Gets the paragraph after value.
        /// </summary>
        public float GetParagraphAfterValue()
        {
            return (float)TextFormatManager.Instance.GetParagraphAfterValue();
        }

        /// <summary>
        /// Increases the shape size
        /// </summary>
        public void IncreaseShapeSize()
        {
            var scaleFeature = new IncreaseDecreaseShapeSizeAutomationAction(_automationContext, "WordIncreaseShape", true);
            scaleFeature.Execute();
        }

        /// <summary>
        /// Decreases the shape size
        /// </summary>
        public void DecreaseShapeSize()
        {
            // The action name is the same as for increase; only the false flag makes this a
            // decrease.
            var decreaseScaleFeature = new IncreaseDecreaseShapeSizeAutomationAction(_automationContext, "WordIncreaseShape", false);
            decreaseScaleFeature.Execute();
        }

        /// <summary>
        /// Opens the set scale dialog box, saves to settings and updates document tools ui 
        /// </summary>
        public void OpenSetScale()
        {
            // The UI is refreshed only after the dialog action returns, so it shows the size the
            // dialog left.
            var setScaleAction = new LaunchSetScaleAutomationAction(_automationContext);
            setScaleAction.Execute();

            //update ui
            RaiseUpdateDocumentToolsShapeInfo();
        }

        /// <summary>
        /// Provides a way for the ui to get the shape information
        /// </summary>
        /// <returns>Json Payload containing the height, width, lock aspect ratio</returns>
        public string GetSetScaleInfo()
        {
            return JsonUtilities.ToJson(_wordShapeManager.GetSelectedShapeInfo());
        }

        /// <summary>
        /// Sets the scaling by height
        /// </summary>
        /// <returns>The set height</returns>
        public float SetScaleHeight(float height, float width, bool lockAspectRatio)
        {
            return _wordShapeManager.ScaleHeight(height, width, lockAspectRatio);
        }

        /// <summary>
        /// Sets the scaling by width
        /// </summary>
        /// <returns>The width</returns>
        public float SetScaleWidth(float height, float width, bool lockAspectRatio)
        {
            return _wordShapeManager.ScaleWidth(height, width, lockAspectRatio);
        }

        /// <summary>
        /// Sets Lock aspect ration on the shape selected
        /// </summary>
        /// <param name="lockAspectRatio">Lock lockAspectRatio</param>
        public void SetLockAspectRatio(bool lockAspectRatio)
        {
            _wordShapeManager.SetLockAspectRatio(lockAspectRatio);
        }

        /// <summary>
        /// Save set scale to the user's settings
        /// </summary>
        public void SaveSetScaleInfo(float height, float width)
        {
            _wordShapeManager.SaveSetScaleInfo(height, width);
        }

        /// <summary>
        /// Gets the list of native font names
        /// </summary>
        public List<string> GetNativeFontNames()
        {
            return CoreSettings.Instance.GetNativeFontNamesList();
        }

        /// <summary>
        /// Gets the list of all of the fonts, native and cloud font names
        /// </summary>
        public List<string> GetNativeAndCloudFonts()
        {
            List<string> nativeFonts = GetNativeFontNames();
            List<string> cloudFonts = GetCloudFontNames();

            // Native names are returned unsorted when there are no cloud fonts. Sorting happens
            // only after cloud names are merged in.
            if (cloudFonts != null && cloudFonts.Count > 0)
            {
                nativeFonts.AddRange(cloudFonts);
                nativeFonts.Sort();
            }

            return nativeFonts;
        }

        /// <summary>
        /// Gets the list of available font sizes
        /// </summary>
        public List<float> GetFontSizeList()
        {
            return new List<float> { 8f, 9f, 10f, 11f, 12f, 14f, 16f, 18f, 20f, 22f, 24f, 26f, 28f, 36f, 48f, 72f };
        }

        /// <summary>
        /// Retrieves the cloud font names, those fonts found in the cache folder.
        /// </summary>
        /// <returns>List of cloud fonts</returns>
        private List<string> GetCloudFontNames()
        {
            var cloudFontNames = new List<string>();
            // Each subfolder of the local cloud font cache is taken as one font name. A missing
            // folder gives an empty list.
            string cloudFontPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CLOUD_FONT_PATH);
            if (Directory.Exists(cloudFontPath))
            {
                string[] directories = Directory.GetDirectories(cloudFontPath);
                foreach (var fontName in directories)
                {
                    cloudFontNames.Add(Path.GetFileName(fontName));
                }
            }

            return cloudFontNames;
        }

        /// <summary>
        /// Retrieves list int values for the colors marked as the theme colors
        /// </summary>
        /// <returns></returns>
        public List<int> GetThemeColors()
        {
            // Any failure while reading the theme is logged, and the colours gathered so far are
            // returned, possibly an empty list.
            List<int> colors = new List<int>();
            try
            {
                using (DocumentWrapper theDoc = _application.GetActiveDocument())
                {
                    using (ThemeWrapper theme = theDoc.DocumentTheme)
                    {
                        using (ThemeColorScheme colorScheme = theme.ThemeColorScheme)
                        {
                            // The scheme collection is 1-based, so the loop runs from 1 to Count
                            // inclusive.
                            for (int i = 1; i <= colorScheme.Count; i++)
                            {
                                // Each COM wrapper is disposed as soon as it is read, so no
                                // reference to the document's objects is held.
                                using (ThemeColor color = colorScheme[i])
                                {
                                    colors.Add(color.RGB);
                                }
                            }
                        }
                    }
                }

                return colors;
            }
            catch (Exception exception)
            {
                Logger.Default.Error(exception);
                return colors;
            }
        }

        /// <summary>
        /// Captures the current format of the selected text, which will then be available to be pasted
        /// </summary>
        /// <returns>Text Format that can be returned as a json object to provide format information to the front end</returns>
        public TextFormat CaptureFormat()
        {
            try
            {
                return TextFormatManager.Instance.Capture();
            }
            catch (InvalidSelectionException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_DocumentTools_CaptureFormatFailToast, ToastNotificationType.Warning);
                // The warning is shown and the exception is then rethrown, so the caller still
                // sees the failure.
                throw;
            }
        }

        /// <summary>
        /// Checks if a format name is already being used
        /// </summary>
        /// <param name="name">Name of the format to be verified</param>
        /// <returns>true if the name exists otherwise false</returns>
        public bool IsTextFormatNameInUse(string name)
        {
            return TextFormatManager.Instance.IsFormatNameInUse(name);
        }

        /// <summary>
        /// Selection changed event
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add => _application.SelectionChange += value;
            remove => _application.SelectionChange -= value;
        }

        /// <summary>
        /// Gets the apply settings full json information
        /// </summary>
        /// <returns>Json information that represents the text format settings</returns>
        public string GetApplySettings()
        {
            // Parsing and then serialising again normalises the stored JSON to the current
            // settings shape.
            return JsonUtilities.ToJson(JsonUtilities.ParseJson<ApplyTextFormatSettings>(CoreSettings.Instance.ApplyTextFormatSettings));
        }

        /// <summary>
        /// Updates user apply settings
        /// </summary>
        /// <param name="json">Json containing the apply settings</param>
        public void SetApplySettings(string json)
        {
            // The JSON is round-tripped through the settings type before it is stored, so only
            // fields known to that type are kept.
            ApplyTextFormatSettings settings = JsonUtilities.ParseJson<ApplyTextFormatSettings>(json);
            CoreSettings.Instance.ApplyTextFormatSettings = JsonUtilities.ToJson(settings);
        }

        /// <summary>
        /// Deletes a specified format
        /// </summary>
        /// <param name="name">Name of the format to delete</param>
        public void DeleteStoredFormat(string name)
        {
            TextFormatManager.Instance.DeleteSavedFormat(name);
            ToastNotificationManager.Instance.Show(ResourceStrings.Word_DocumentTools_DeleteToast, ToastNotificationType.Information);
        }

        /// <summary>
        /// Attempts to update an existing format with the provided values
        /// </summary>
        /// <param name="originalName">Name of the original format</param>
        /// <param name="model">Model containing the updated information</param>
        public void UpdateFormat(string originalName, TextFormat model)
        {
            try
            {
                TextFormatManager.Instance.UpdateFormat(originalName, model);
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_DocumentTools_UpdateSuccessToast, ToastNotificationType.Success);
            }
            catch (Exception)
            {
                // Every failure is turned into a warning toast and swallowed, so the caller is
                // never told that the update failed.
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_DocumentTools_UpdateFailToast, ToastNotificationType.Warning);
            }
        }

        /// <summary>
        /// Retrieves the initial information for the set scale dialog box as a json payload
        /// </summary>
        /// <returns>Json Payload that contains the height, width, and lock aspect ratio values</returns>
        public string GetInitialHeightWidthAndLockAspectRatioWpf()
        {
            return JsonUtilities.ToJson(_wordShapeManager.GetSelectedShapeInfo());
        }

        /// <summary>
        /// Sets the height
        /// </summary>
        /// <param name="height">the corresponding height to be set in inches</param>
        /// <returns>the new height value</returns>
        public float SetHeight(float height)
        {
            return _wordShapeManager.SetHeight(height);
        }

        /// <summary>
        /// Sets the width
        /// </summary>
        /// <param name="width">the corresponding width to be set in inches</param>
        /// <returns>the new width value</returns>
        public float SetWidth(float width)
        {
            return _wordShapeManager.SetWidth(width);
        }

        /// <summary>
        /// Resets the aspect ratio
        /// </summary>
        public void ResetAspectRatio()
        {
            _wordShapeManager.ResetAspectRatio();

            //update ui
            RaiseUpdateDocumentToolsShapeInfo();
        }

        /// <summary>
        /// Raises the update document tools shape information if they are subscribers to the event
        /// </summary>
        private void RaiseUpdateDocumentToolsShapeInfo()
        {
            // The shape info is serialised only when something is listening to the event.
            if (UpdateDocumentToolsShapeInfo != null)
            {
                var json = JsonUtilities.ToJson(_wordShapeManager.GetSelectedShapeInfo());

                UpdateDocumentToolsShapeInfo?.Invoke(this, new JsonEventArgs(json));
            }
        }

        /// <summary>
        /// Set the shape to square position
        /// </summary>
        public void SetPositionSquare()
        {
            _wordShapeManager.SetPositioning(WordWrapType.wdWrapSquare);
        }

        /// <summary>
        /// Set the shape to tight position
        /// </summary>
        public void SetPositionTight()
        {
            _wordShapeManager.SetPositioning(WordWrapType.wdWrapTight);
        }

        /// <summary>
        /// Set the shape to through position
        /// </summary>
        public void SetPositionThrough()
        {
            _wordShapeManager.SetPositioning(WordWrapType.wdWrapThrough);
        }

        /// <summary>
        /// Set the shape to topBottom position
        /// </summary>
        public void SetPositionTopBottom()
        {
            _wordShapeManager.SetPositioning(WordWrapType.wdWrapTopBottom);
        }

        /// <summary>
        /// Set the shape to behind position
        /// </summary>
        public void SetPositionBehind()
        {
            _wordShapeManager.SetPositioning(WordWrapType.wdWrapBehind);
        }

        /// <summary>
        /// Set the shape to front position
        /// </summary>
        public void SetPositionFront()
        {
            _wordShapeManager.SetPositioning(WordWrapType.wdWrapFront);
        }

        /// <summary>
        /// Set the shape to in line with text position
        /// </summary>
        public void SetPositionInLineWithText()
        {
            _wordShapeManager.SetPositioning(WordWrapType.wdWrapInline);
        }

        public DocumentColorSet GetCustomColors()
        {
            var colorSet = new DocumentColorSet();

            List<Color> nativeThemeColors = GetNativeThemeColors();
            // Corporate colours come first and theme colours are appended after them, so corporate
            // entries keep the front of the palette.
            List<Color> corporateFontColors = HexToArgb(JsonUtilities.ParseJson<List<string>>(CoreSettings.Instance.CorporateFontColors));
            colorSet.FontColors = MergeAndNormalizeColors(corporateFontColors, nativeThemeColors, false);

            List<Color> corporateFillColors = HexToArgb(JsonUtilities.ParseJson<List<string>>(CoreSettings.Instance.CorporateFillColors));
            // Only the fill palette gets a transparent entry, which lets the user remove a fill.
            colorSet.FillColors = MergeAndNormalizeColors(corporateFillColors, nativeThemeColors, true);

            colorSet.HighlightColors = _highlightColors;

            return colorSet;
        }
        public void ApplyFontColor(Color model)
        {
            // The colour is rebuilt from its ARGB channels before the OLE conversion, which turns
            // it into a plain non-named colour.
            var applyFontColorAction = new ApplyFontColorAutomationAction(_automationContext, ColorTranslator.ToOle(Color.FromArgb(model.A, model.R, model.G, model.B)));
            applyFontColorAction.Execute();
        }

        public void ApplyFillColor(Color model)
        {
            // Alpha 0 means the transparent entry. It is sent as the fixed 0xFF000000 value in
            // place of an OLE RGB.
            int oleColor = model.A == 0
                ? unchecked((int)0xFF000000)
                : ColorTranslator.ToOle(Color.FromArgb(model.A, model.R, model.G, model.B));
            var applyFillColorAction = new ApplyFillColorAutomationAction(_automationContext, oleColor);
            applyFillColorAction.Execute();
        }

        public void ApplyHighlightColor(int colorIndex)
        {
            var corporateHighlightColorsAutomationAction = new ApplyHighlightColorAutomationAction(_automationContext, colorIndex);
            corporateHighlightColorsAutomationAction.Execute();
        }


        /// <summary>
        /// Gets the native theme colors of the Document
        /// </summary>
        /// <returns>Native theme colors for the document in Color format</returns>
        public List<Color> GetNativeThemeColors()
        {
            List<int> themeColors = GetThemeColors();
            List<Color> nativeThemeColors = new List<Color>();

            foreach (int ole in themeColors)
            {
                var color = ColorTranslator.FromOle(ole);
                nativeThemeColors.Add(color);
            }

            return nativeThemeColors;
        }

        /// <summary>
        /// Merges the colors and removes duplicates
        /// </summary>
        /// <param name="argbColors"> corporate colors that are passed in format of hex</param>
        /// <param name="colors"> native colors already in argb</param>
        /// <param name="addTransparentColor">colors to reset or remove the color</param>
        /// <returns>Returns the corporate colors with no duplicates in Argb Format </returns>
        private List<Color> MergeAndNormalizeColors(List<Color> argbColors, List<Color> colors, bool addTransparentColor)
        {
            // This changes the corporate list passed in and returns that same list.
            argbColors.AddRange(colors);

            if (addTransparentColor)
            {
                argbColors.Add(Color.Transparent);
            }

            RemoveDuplicateColors(argbColors);
            return argbColors;
        }

        /// <summary>
        /// Removes duplicate colors in the merged list provided
        /// </summary>
        /// <param name="colors"> a list of colors</param>
        private static void RemoveDuplicateColors(List<Color> colors)
        {
            HashSet<Color> uniqueColors = new HashSet<Color>();
            List<Color> duplicates = new List<Color>();

            foreach (Color color in colors)
            {
                if (uniqueColors.Contains(color))
                {
                    duplicates.Add(color);
                }
                else
                {
                    uniqueColors.Add(color);
                }
            }
            // List.Remove deletes the first match, so for each value the earliest occurrence
            // survives. Example: [A, B, A, C, B] gives duplicates [A, B], and the result is [A, C,
            // B].
            foreach (Color dupColor in duplicates)
            {
                colors.Remove(dupColor);
            }
        }

        /// <summary>
        /// Creates a highlight color from a word color and its color index
        /// </summary>
        /// <param name="oleColor">The word color</param>
        /// <param name="index">The word color index</param>
        private static WordHighlightColor FromWdColor(WordColor oleColor, WordColorIndex index)
        {
            Color color = ColorTranslator.FromOle((int)oleColor);
            return new WordHighlightColor((int)index, color);
        }

        /// <summary>
        /// Converts hex values to Argb
        /// </summary>
        /// <param name="colors"> a list of hex values</param>
        /// <returns>a list of converted Argb values listed </returns>
        private static List<Color> HexToArgb(List<string> colors)
        {
            var colorValues = new List<Color>();
            foreach (var hexColor in colors)
            {
                // FromHtml parses strings such as "#RRGGBB". A malformed entry in the settings
                // throws, and GetCustomColors fails with it.
                Color color = ColorTranslator.FromHtml(hexColor);
                colorValues.Add(color);
            }

            return colorValues;
        }

        /// <summary>
        /// A shared object that lists all the highlight colors in WordHighlightColor format
        /// </summary>
        private static readonly List<WordHighlightColor> _highlightColors = new List<WordHighlightColor>()
        {
            FromWdColor(WordColor.wdColorBlack, WordColorIndex.wdBlack),
            FromWdColor(WordColor.wdColorBlue, WordColorIndex.wdBlue),
            FromWdColor(WordColor.wdColorTurquoise, WordColorIndex.wdTurquoise),
            FromWdColor(WordColor.wdColorBrightGreen, WordColorIndex.wdBrightGreen),
            FromWdColor(WordColor.wdColorPink, WordColorIndex.wdPink),
            FromWdColor(WordColor.wdColorRed, WordColorIndex.wdRed),
            FromWdColor(WordColor.wdColorYellow, WordColorIndex.wdYellow),
            FromWdColor(WordColor.wdColorWhite, WordColorIndex.wdWhite),
            FromWdColor(WordColor.wdColorDarkBlue, WordColorIndex.wdDarkBlue),
            FromWdColor(WordColor.wdColorTeal, WordColorIndex.wdTeal),
            FromWdColor(WordColor.wdColorGreen, WordColorIndex.wdGreen),
            FromWdColor(WordColor.wdColorViolet, WordColorIndex.wdViolet),
            FromWdColor(WordColor.wdColorDarkRed, WordColorIndex.wdDarkRed),
            FromWdColor(WordColor.wdColorDarkYellow, WordColorIndex.wdDarkYellow),
            FromWdColor(WordColor.wdColorGray50, WordColorIndex.wdGray50),
            FromWdColor(WordColor.wdColorGray25, WordColorIndex.wdGray25),
            new WordHighlightColor(0, Color.Transparent)
        };

        #endregion
    }
}
