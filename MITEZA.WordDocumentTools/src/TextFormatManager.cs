/*
 * Singleton that captures the formatting at the start of the Word selection into a TextFormat and
 * pastes it, or a named saved format, back onto the selection. Saved formats live in a name-keyed
 * dictionary in CoreSettings. Each change reads that dictionary, edits it, assigns it back and
 * raises NewFormatSaved. Applying a format masks its enabled options with the caller's chosen
 * options and checks the selection type. It expands a bare caret to its paragraph and restores the
 * caret afterward. The base Initialize must have run before Capture or any apply.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.Settings;
using FENDALIO.WordWrappers;
using Microsoft.Office.Interop.Word;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using WordUnderline = FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordUnderline;

namespace MITEZA.WordDocumentTools
{
    public class TextFormatManager : FormattingProvider
    {
        #region Singleton Pattern
        /// <summary>
        /// Lazy defers construction until the first Instance access and, in its default mode,
        /// builds only one instance across threads.
        /// </summary>
        private static Lazy<TextFormatManager> _instance = new Lazy<TextFormatManager>(() => new TextFormatManager());
        public static TextFormatManager Instance => _instance.Value;
        private TextFormatManager()
        {
            // Nothing can be pasted until CopyFormat succeeds.
            CanPaste = false;
        }
        #endregion

        /// <summary>
        /// Raised after a save, an update, and a delete that actually removed an entry.
        /// </summary>
        public VoidEventHandler NewFormatSaved;

        public TextFormat CopiedFormat { get; private set; }

        public bool CanPaste { get; private set; }

        /// <summary>
        /// If Capture throws, CopiedFormat and CanPaste keep their previous values.
        /// </summary>
        public void CopyFormat()
        {
            CopiedFormat = Capture();
            CanPaste = true;
        }

        /// <summary>
        /// Narrows the selection to its first character to read font values, reads paragraph
        /// values, then restores the original selection in finally.
        /// </summary>
        public TextFormat Capture()
        {
            var startIndex = -1;
            try
            {
                // A captured format enables all six option groups. Callers narrow them when
                // applying.
                var result = new TextFormat{ EnabledOptions =
                    PasteFormatOptions.Format | PasteFormatOptions.Size | PasteFormatOptions.Color |
                    PasteFormatOptions.Alignment | PasteFormatOptions.Indentation | PasteFormatOptions.Spacing};

                using (var selectionWrapper = _application.Selection)
                {
                    using (var range = selectionWrapper.Range)
                    {
                        // Remembers the original end. A value of 0 or more also tells finally that
                        // the selection was changed and must be restored.
                        startIndex = range.End;
                        // Limits the selection to one character so the font values describe a
                        // single character instead of a mixed range.
                        selectionWrapper.SetRange(range.Start,  range.Start + 1);
                        using (var fontWrapper = selectionWrapper.Font)
                        {
                            result.Font = fontWrapper.Name;
                            result.FontSize = fontWrapper.Size;
                            // Word reports true as -1, so only -1 counts as bold or italic.
                            result.Bold = fontWrapper.Bold == -1;
                            result.Italic = fontWrapper.Italic == -1;
                            result.Underline = (WordUnderline)fontWrapper.Underline != WordUnderline.None;
                            // When there is no underline, the style defaults to Single so turning
                            // underline on later still has a style.
                            result.UnderlineStyle = (WordUnderline)fontWrapper.Underline != WordUnderline.None ? (WordUnderline)fontWrapper.Underline : WordUnderline.Single;

                            using(var fill = selectionWrapper.Font.Fill)
                            using (var fillForeColor = selectionWrapper.Font.Fill.ForeColor)
                            {
                                result.Color = fillForeColor.RGB;
                            }
                        }
                    }

                    using (var paragraphFormat = selectionWrapper.ParagraphFormat)
                    {
                        // Stored in centimeters or inches so the values can be passed straight to
                        // ApplyIndentation when applying.
                        result.LeftIndent = (float)PointsToUnits(paragraphFormat.LeftIndent);
                        result.RightIndent = (float)PointsToUnits(paragraphFormat.RightIndent);
                        result.Alignment = paragraphFormat.Alignment;
                    }

                    // The value and its rule are kept together, so the value is in lines or points
                    // as SetLineSpacing expects.
                    result.LineSpacing = (float)GetLineSpacing();
                    result.LineSpacingRule = GetLineSpacingRule();

                    return result;
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // That COM code becomes InvalidSelectionException without logging. Other COM
                // errors are logged and rethrown.
                if (ex.ErrorCode == -2146823683)
                {
                    throw new InvalidSelectionException();
                }
                Logger.Default.Error(ex);
                throw;
            }
            finally
            {
                // The narrowed selection keeps the original start, so this restores the original
                // extent. For example, 10–25 is narrowed to 10–11 and then reset to 10–25. It
                // stays at -1 when the failure happened before the range was read.
                if (startIndex >= 0)
                {
                    using (var selectionWrapper = _application.Selection)
                    using (var activeRange = selectionWrapper.Range)
                    {
                        selectionWrapper.SetRange(activeRange.Start, startIndex);
                    }
                }
            }
        }

        /// <summary>
        /// An existing format with the same name is overwritten.
        /// </summary>
        public void SaveFormat(TextFormat format)
        {
            var storedFormats = CoreSettings.Instance.SavedWordTextFormatSettings;
            storedFormats[format.Name] = format;
            CoreSettings.Instance.SavedWordTextFormatSettings = storedFormats;
            NewFormatSaved?.Invoke();
        }

        public Dictionary<string, TextFormat> GetSavedFormat()
        {
            return CoreSettings.Instance.SavedWordTextFormatSettings;
        }

        /// <summary>
        /// Removing first lets a rename drop the old entry. If the new name belongs to another
        /// saved format, that entry is replaced. The event fires even if originalName was absent.
        /// </summary>
        public void UpdateFormat(string originalName, TextFormat format)
        {
            var storedFormats = CoreSettings.Instance.SavedWordTextFormatSettings;
            storedFormats.Remove(originalName);
            storedFormats[format.Name] = format;
            CoreSettings.Instance.SavedWordTextFormatSettings = storedFormats;
            NewFormatSaved?.Invoke();
        }

        /// <summary>
        /// Settings are written back and listeners notified only when an entry was actually
        /// removed.
        /// </summary>
        public void DeleteSavedFormat(string name)
        {
            var storedFormats = CoreSettings.Instance.SavedWordTextFormatSettings;
            if (storedFormats.Remove(name))
            {
                CoreSettings.Instance.SavedWordTextFormatSettings = storedFormats;
                NewFormatSaved?.Invoke();
            }
        }

        /// <summary>
        /// Builds a new list each call, in the dictionary's enumeration order, so changes to it do
        /// not touch the stored formats.
        /// </summary>
        public List<TextFormat> SavedStoredTextFormats
        {
            get
            {
                var storedFormats = new List<TextFormat>();
                foreach (var format in FENDALIO.Settings.CoreSettings.Instance.SavedWordTextFormatSettings.Values)
                {
                    storedFormats.Add(format);
                }
                return storedFormats;
            }
        }

        public bool IsFormatNameInUse(string name)
        {
            return CoreSettings.Instance.SavedWordTextFormatSettings.ContainsKey(name);
        }

        /// <summary>
        /// An unknown name does nothing, with no error.
        /// </summary>
        public void ApplySavedFormat(string name, PasteFormatOptions toPaste)
        {
            if (CoreSettings.Instance.SavedWordTextFormatSettings.TryGetValue(name, out var format))
            {
                CheckAndApply(format, toPaste);
            }
        }

        /// <summary>
        /// CopiedFormat stays null until CopyFormat succeeds. CanPaste tells whether one exists.
        /// </summary>
        public void ApplyCopiedFormat(PasteFormatOptions toPaste)
        {
            CheckAndApply(CopiedFormat, toPaste);
        }

        /// <summary>
        /// Only normal text selections, inline shapes and bare carets are accepted. Any other
        /// selection type throws InvalidSelectionException.
        /// </summary>
        private void CheckAndApply(TextFormat format, PasteFormatOptions selectedToPaste)
        {
            using (var selectionWrapper = _application.Selection)
            {
                if (selectionWrapper.Type == WordSelectionType.wdSelectionNormal || selectionWrapper.Type == WordSelectionType.wdSelectionInlineShape ||
                    selectionWrapper.Type == WordSelectionType.wdSelectionIP)
                {
                    Apply(format, selectedToPaste);
                }
                else
                {
                    throw new InvalidSelectionException();
                }
            }
        }

        private void Apply(TextFormat format, PasteFormatOptions selectedToPaste)
        {
            var doneExpanding = false;
            // Only options enabled in both the format and the request are applied. For example,
            // Format|Size masked with Size|Color applies just Size.
            var toPaste = format.EnabledOptions & selectedToPaste;

            using (var selectionWrapper = _application.Selection)
            using (var range = selectionWrapper.Range)
            {
                // A bare caret is widened to its whole paragraph so font changes reach existing
                // text. The range taken above still holds the caret for finally.
                if (selectionWrapper.Type == WordSelectionType.wdSelectionIP)
                {
                    selectionWrapper.Expand(WdUnits.wdParagraph);
                    doneExpanding = true;
                }

                try
                {
                    using (var activeRangeWrapper = selectionWrapper.Range)
                    using (var fFormat = activeRangeWrapper.Font)
                    {
                        if ((toPaste & PasteFormatOptions.Format) == PasteFormatOptions.Format)
                        {
                            fFormat.Name = format.Font;
                            // Writes Word's -1 for true and 0 for false.
                            fFormat.Bold = format.Bold ? -1 : 0;
                            fFormat.Italic = format.Italic  ? -1 : 0;
                            // UnderlineStyle is used only when Underline is true.
                            fFormat.Underline = (WordEnums.WordUnderline)(format.Underline ? format.UnderlineStyle : WordUnderline.None);
                        }

                        if ((toPaste & PasteFormatOptions.Size) == PasteFormatOptions.Size)
                        {
                            fFormat.Size = format.FontSize;
                        }

                        if ((toPaste & PasteFormatOptions.Color) == PasteFormatOptions.Color)
                        {
                            fFormat.Color = (WdColor)format.Color;
                        }
                    }

                    if ((toPaste & PasteFormatOptions.Indentation) == PasteFormatOptions.Indentation)
                    {
                        // These go through the Selection, which after expansion covers the whole
                        // paragraph, and take values in centimeters or inches.
                        ApplyIndentation(format.LeftIndent, false);
                        ApplyIndentation(format.RightIndent, true);
                    }

                    using(var paraFormat = selectionWrapper.ParagraphFormat)
                    { 
                        if ((toPaste & PasteFormatOptions.Alignment) == PasteFormatOptions.Alignment)
                        {
                            paraFormat.Alignment = format.Alignment;
                        }
                    }

                    if ((toPaste & PasteFormatOptions.Spacing) == PasteFormatOptions.Spacing)
                    {
                        // Writes the stored rule and value back in the units GetLineSpacing
                        // produced during Capture.
                        SetLineSpacing(format.LineSpacingRule, format.LineSpacing);
                    }
                }
                finally
                {
                    // Puts the caret back even when applying a format throws.
                    if (doneExpanding)
                    {
                        range.Select();
                    }
                }
            }
        }
    }
}
