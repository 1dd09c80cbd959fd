/*
 * Stands in for IDocumentToolsAdapter when a view model is built without a live document, as
 * PositioningViewModel's parameterless constructor does. The class has no fields, so nothing is
 * shared between calls and call order never matters. Each getter returns a constant or builds a
 * fresh object on every read. Each action that would change a document throws
 * NotImplementedException, so any command bound to one fails the moment it runs.
 */
using FENDALIO.Interfaces;
using FENDALIO.Interfaces.Word;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MITEZA.WordDocumentToolsUi.Designer
{
	/// <summary>
	/// Designer adapter: getters give fixed sample values or empty collections, and most actions
	/// throw NotImplementedException, so only read calls are usable at design time.
	/// </summary>
	class MockDocumentToolsAdapter : IDocumentToolsAdapter		
	{
		/// <summary>
		/// Always true, so paste format shows as enabled in the designer.
		/// </summary>
		public bool CanPasteFormat
		{
			get
			{
				// The value is fixed, whatever format has or has not been copied, because
				// CopyTextFormat throws and stores nothing.
				return true;
			}
		}

		/// <summary>
		/// These events are declared but never raised here.
		/// </summary>
		public event EventHandler SelectionChanged;
        public event EventHandler UpdateDocumentToolsShapeInfo;
        public event VoidEventHandler SettingsImportedEventHandler;

        /// <summary>
        /// The five preset spacing setters all throw, so the spacing a designer view shows comes
        /// only from GetLineSpacing and GetLineSpacingRule.
        /// </summary>
        public void SetOneLineSpacing()
		{
			throw new NotImplementedException();
		}

		public void SetOnePointFiveLineSpacing()
		{
			throw new NotImplementedException();
		}

		public void SetTwoLineSpacing()
		{
			throw new NotImplementedException();
		}

		public void SetTwoPointFiveLineSpacing()
		{
			throw new NotImplementedException();
		}

		public void SetThreeLineSpacing()
		{
			throw new NotImplementedException();
		}

		public void AlignLeft()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The amount is never read; the call throws before using it.
		/// </summary>
		public void SetRightIndent(double amount)
		{
			throw new NotImplementedException();
		}

		public void SetLeftIndent(double amount)
		{
			throw new NotImplementedException();
		}

		public void Justify()
		{
			throw new NotImplementedException();
		}

		public void AlignCenter()
		{
			throw new NotImplementedException();
		}

		public void AlignRight()
		{
			throw new NotImplementedException();
		}

		public void DecreaseIndent()
		{
			throw new NotImplementedException();
		}

		public void IncreaseIndent()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Indents and line spacing all read as 1.0 so the spinboxes have a value.
		/// </summary>
		public double GetLeftIndent()
		{
			return 1.0;
		}

		public double GetRightIndent()
		{
			return 1.0;
		}

		/// <summary>
		/// The value 1.0 is paired with the Single rule below, so the two getters give a consistent
		/// reading.
		/// </summary>
		public double GetLineSpacing()
		{
			return 1.0;
		}

		public OfficeWrapperEnums.WordLineSpacing GetLineSpacingRule()
		{
			return OfficeWrapperEnums.WordLineSpacing.Single;
		}

		public void SetLineSpacingValue(OfficeWrapperEnums.WordLineSpacing rule, double lineSpacing)
		{
			// The rule and value are set together in one call, and the call throws.
			throw new NotImplementedException();
		}

		public void CopyTextFormat()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// CanPasteFormat reports true, yet this throws, so a paste control enabled by that flag
		/// fails when clicked.
		/// </summary>
		public void PasteFormat(PasteFormatOptions font)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The before and after setters throw, so the 0 values from the matching getters never
		/// change.
		/// </summary>
		public void SetParagraphBeforeValue(double beforeValue)
		{
			throw new NotImplementedException();
		}

		public void SetParagraphAfterValue(double afterValue)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Paragraph spacing before and after both read as 0.
		/// </summary>
		public float GetParagraphBeforeValue()
		{
			return 0;
		}

		public float GetParagraphAfterValue()
		{
			return 0;
		}

		/// <summary>
		/// Unlike the other paragraph getters, this one throws, so any view reading the no-space
		/// flag fails at design time.
		/// </summary>
		public bool GetParagraphNoSpaceBetweenParagraphsOfSameStyleValue()
		{
			throw new NotImplementedException();
		}

		public void SetParagraphNoSpaceBetweenParagraphOfSameStyles(bool noSpace)
		{
			throw new NotImplementedException();
		}

        public void IncreaseShapeSize()
        {
            throw new NotImplementedException();
        }

        public void DecreaseShapeSize()
        {
            throw new NotImplementedException();
        }

        public void OpenSetScale()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws, so SetScaleViewModel cannot be built with this adapter.
        /// </summary>
        public string GetSetScaleInfo()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// SetScaleHeight and SetScaleWidth both throw, so no scaled value is ever returned to the
        /// caller.
        /// </summary>
        public float SetScaleHeight(float height, float width, bool lockAspectRatio)
        {
            throw new NotImplementedException();
        }

        public float SetScaleWidth(float height, float width, bool lockAspectRatio)
        {
            throw new NotImplementedException();
        }

        public void SetLockAspectRatio(bool lockAspectRatio)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// SavedStoredTextFormats is always empty, so no stored name exists here to apply.
        /// </summary>
        public void ApplyTextFormatByName(string name)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A new empty list is returned on each read; items added to it are lost.
        /// </summary>
        public List<TextFormat> SavedStoredTextFormats 
        { 
            get
            {
                return new List<TextFormat>();
            }
        }

        public void SaveFormat(TextFormat textFormat)
        {
            throw new NotImplementedException();
        }

        public void SaveSetScaleInfo(float height, float width)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The font lists are empty, so a font picker built from them has no entries.
        /// </summary>
        public List<string> GetNativeFontNames()
        {
            return new List<string>();
        }

        public List<string> GetNativeAndCloudFonts()
        {
            return new List<string>();
        }

        /// <summary>
        /// An empty string, meaning no stored settings.
        /// </summary>
        public string GetApplySettings()
        {
            return string.Empty;
        }

        public void SetApplySettings(string json)
        {
            // The call throws, so GetApplySettings keeps returning an empty string.
            throw new NotImplementedException();
        }

        /// <summary>
        /// A single font size, 11.
        /// </summary>
        public List<float> GetFontSizeList()
        {
            return new List<float> { 11.0f };
        }

        /// <summary>
        /// A single theme color, 0.
        /// </summary>
        public List<int> GetThemeColors()
        {
            return new List<int> { 0 };
        }

        public TextFormat CaptureFormat()
        {
            // The result is a new TextFormat holding whatever defaults its own constructor sets,
            // and nothing is taken from a selection.
            return new TextFormat();
        }

        public bool IsTextFormatNameInUse(string name)
        {
            // Every name reads as free, so a duplicate-name check never trips here. SaveFormat
            // throws anyway.
            return false;
        }

        public void DeleteStoredFormat(string name)
        {
            // Stored formats can be neither deleted nor updated. Both calls throw.
            throw new NotImplementedException();
        }

        public void UpdateFormat(string originalName, TextFormat model)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sample size for the designer. The lock flag is the string "True", not a JSON boolean, so
        /// the parser must accept that form.
        /// </summary>
        public string GetInitialHeightWidthAndLockAspectRatioWpf()
        {
            return @"{""height"":30.1234,""width"":40.1234321,""lockAspectRatio"":""True""}";
        }

        /// <summary>
        /// SetHeight and SetWidth declare a float result but throw before returning one.
        /// </summary>
        public float SetHeight(float height)
        {
            throw new NotImplementedException();
        }

        public float SetWidth(float width)
        {
            throw new NotImplementedException();
        }

        public void ResetAspectRatio()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The seven wrapping setters all throw. PositioningViewModel's tool commands call them
        /// directly, so running any wrapping tool in the designer throws.
        /// </summary>
        public void SetPositionSquare()
        {
            throw new NotImplementedException();
        }

        public void SetPositionTight()
        {
            throw new NotImplementedException();
        }

        public void SetPositionThrough()
        {
            throw new NotImplementedException();
        }

        public void SetPositionTopBottom()
        {
            throw new NotImplementedException();
        }

        public void SetPositionBehind()
        {
            throw new NotImplementedException();
        }

        public void SetPositionFront()
        {
            throw new NotImplementedException();
        }

        public void SetPositionInLineWithText()
        {
            throw new NotImplementedException();
        }

        public DocumentColorSet GetCustomColors()
        {
            // A new default DocumentColorSet is built on each call, so changes made to one result
            // are not seen by the next.
            return new DocumentColorSet();
        }

        public void ApplyFontColor(Color model)
        {
            // The font, fill and highlight colour actions all throw, so colours can be shown but
            // not applied.
            throw new NotImplementedException();
        }

        public void ApplyFillColor(Color model)
        {
            throw new NotImplementedException();
        }

        public void ApplyHighlightColor(int colorIndex)
        {
            throw new NotImplementedException();
        }
    }
}
