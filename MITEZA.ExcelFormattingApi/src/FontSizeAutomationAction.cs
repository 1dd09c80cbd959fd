/*
 * Changes the font size of the selected Excel cell range up or down by a step read from core
 * settings, keeping each result between 1 and 409 points. PreAutomationTasks runs its checks in a
 * fixed order: active workbook, selection, cell range, sheet protection, the no-undo prompt, the
 * large-selection prompt and edit mode. It then captures an undo step before AutomationTask
 * changes anything. A range with one uniform size is changed in a single assignment. With mixed
 * sizes, the used part is walked cell by cell through RangeCallback and the unused part is handled
 * as one block. Any size that would fall out of bounds is skipped, and a single toast reports it
 * once screen updating is restored.
 */
using System;

using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;

namespace MITEZA.ExcelFormattingApi
{
	/// <summary>
	/// Class for increasing/decreasing font size.
	/// </summary>
	[Obsolete("Please use NativeExcelFunctionalityAutomationAction with ExcelidMso.NativeExcelFontSizeIncrease instead", true)]
	public class FontSizeAutomationAction : ExcelAutomationAction
	{
		/// <summary>
		/// These bounds apply to the new size, not the step: for example 408 + 2 = 410 is rejected,
		/// while 407 + 2 = 409 is applied.
		/// </summary>
		private const int MAX_FONT_SIZE = 409;
		private const int MIN_FONT_SIZE = 1;
		/// <summary>
		/// The entire sheet, or more than this many cells, triggers the large-selection prompt;
		/// exactly 625 cells does not, while 26 columns by 25 rows (650 cells) does.
		/// </summary>
		private const int CellCountWarningThreshold = 625;
		private string _editModeWarning = ResourceStrings.Excel_ShortcutKeys_EditModeWarning;

		private readonly Application _app;
		protected bool _shouldIncreaseFont;
		protected Window _window;
		private Range _range;
		protected UndoStep _undoStep;
		private Selection _selection;
		private string _undoText;
		private bool _isUndoEnabled;
		private NativeImports.ProperEnumerateRangeCallback RangeCallback;
		/// <summary>
		/// This flag is reset at the start of AutomationTask and set by either sizing branch when a
		/// result falls outside the bounds. The finally block reads it, so at most one toast is
		/// shown per run however many cells were skipped.
		/// </summary>
		bool _shouldShowMaxFontRangeWarning;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="excelContext"></param>
		/// <param name="activityType"></param>
		/// <param name="category"></param>
		/// <param name="shouldIncreaseFont"></param>
		/// <param name="undoText"></param>
		public FontSizeAutomationAction(ExcelAutomationContext excelContext, string activityType, string category, bool shouldIncreaseFont, string undoText)
			: base(excelContext, activityType, category)
		{
			_app = excelContext.ExcelApplication;
			_shouldIncreaseFont = shouldIncreaseFont;
			_undoText = undoText;

			// The delegate is built once and reused for every cell that ProperEnumerate visits.
			// Each interop cell is wrapped, passed to DoCellCallback and the wrapper is disposed,
			// and the callback returns true for every cell.
			RangeCallback = new NativeImports.ProperEnumerateRangeCallback(
				(Microsoft.Office.Interop.Excel.Range cell, object state,
				string formula, string value, int row, int col) =>
				{
					using (Range range = Range.CreateWrapper(cell))
					{
						DoCellCallback(range, formula, value);
					}
					return true;
				});
		}


		/// <summary>
		/// Method that is called immediately before the DoWork.
		/// Should always call the base.
		/// </summary>
		protected override void PreAutomationTasks()
		{
			base.PreAutomationTasks();

			if (!_app.HasActiveWorkbook())
			{
				throw new NoActiveWorkbookException();
			}

			//GetRange
			if (!_app.TryGetSelection(out _selection))
			{
				throw new NoSelectionException(ResourceStrings.QuickKeys_NoSelection);
			}

			// The selection wrapper is needed only to obtain _range, so it is disposed as soon as
			// the range has been extracted or found invalid.
			using (_selection)
			{
				//IsCellRange
				if (!_selection.TryGetRange(out _range))
				{
					throw new NotCellTypeException(ResourceStrings.QuickKeys_CurrentSelectionInvalid);
				}
			}

			//IsProtected
			CheckIfWorksheetProtectedAndLockedForFormatting();


			//CheckForUndo
			if (!_automationContext.PromptManager.WarnAboutNoUndo())
			{
				throw new AutomationActionCanceledException();
			}

			// check for big selection
			if (_range.IsEntireWorksheet || _range.CellCount > CellCountWarningThreshold)
			{
				if (!_automationContext.PromptManager.WarnAboutLargeSelectionSize())
				{
					throw new AutomationActionCanceledException();
				}
			}


			//CheckForEditMode

			if (_app.IsExcelEditModeEx)
			{
				// In edit mode, reading the window caption decides the outcome: if the read
				// throws, the action is refused as edit mode; if it succeeds, the run carries on.
				try
				{
					// we may be in dialog mode
					_ = _window.Caption;
				}
				catch
				{
					//assume edit mode
					throw new ExcelInEditModeException();
				}
			}

			// This runs last so that only a run that passed every check builds an undo step, and
			// the step is taken before AutomationTask changes any sizes.
			_isUndoEnabled = SingleStepUndoEnabled();
			TryCreateUndoStep();
		}

		private  void DetermineUsedAndNonUsedRanges(Range inRange, out Range outUsed, out Range outNonUsed)
		{
			// Either output may be null; AutomationTask checks both before using them.
			outUsed = inRange.IntersectWithUsedRange();
			outNonUsed = inRange.SubtractUsedRange(outUsed);
		}

		private void DoCellCallback(Range cell, string formula, string value)
		{
			using (Font font = cell.Font)
			{
				// Ignore mixed fonts... by leaving the range empty
				if (font.Size < 0)
				{
					// A negative Size marks a block whose cells have different sizes, and such a
					// block is left unchanged without setting the warning flag.
					return;
				}

				// With a current size of 11 and an increase setting of 2, fSize is 13 and is
				// applied. With a current size of 1 and a decrease step of 2, fSize is -1, which
				// leaves the size alone and sets the warning flag.
				double fontChangeBySize = GetFontChangeBySize();
				var fSize = font.Size + fontChangeBySize;
				if (fSize >= MIN_FONT_SIZE && fSize <= MAX_FONT_SIZE)
				{
					font.Size = fSize;
				}
				else
				{
					_shouldShowMaxFontRangeWarning = true;
				}
			}
		}

		/// <summary>
		/// The setting chosen depends on the direction. A positive decrease value is negated, so a
		/// setting of 2 becomes -2, while a value that is already zero or negative is returned
		/// unchanged.
		/// </summary>
		private double GetFontChangeBySize()
		{
			var fontChangeBySize = _shouldIncreaseFont
				? CoreSettings.Instance.IncreaseFontSize
				: CoreSettings.Instance.DecreaseFontSize;

			// decrease expects a negative number, but the settings stores a positive value (and the UI displays a positive value)
			if (!_shouldIncreaseFont && fontChangeBySize > 0)
			{
				fontChangeBySize = -1 * fontChangeBySize;
			}

			return fontChangeBySize;
		}

		/// <summary>
		/// Method to perform the automation operation.
		/// </summary>
		protected override void AutomationTask()
		{
			Range unusedRange = null;
			Range usedRange = null;

			_shouldShowMaxFontRangeWarning = false;

			try
			{
				using (_range)
				{
					using (Font font = _range.Font)
					{
						// A negative size on the whole range means the cells differ, so no single
						// new size can be assigned and each cell must be handled separately.
						if (font.Size < 0)
						{
							// mixed

							_automationContext.ExcelApplication.ScreenUpdating = false;
							// The range is split so that only cells in the used range are
							// enumerated one by one. The unused remainder gets a single
							// DoCellCallback; if it is mixed, its negative size leaves it
							// unchanged.
							DetermineUsedAndNonUsedRanges(_range, out usedRange, out unusedRange);
							if (usedRange != null)
							{
								usedRange.ProperEnumerate(RangeCallback, false, true, true);
								usedRange.Dispose();
							}

							if (unusedRange != null)
							{
								// these cells have no value (unused), so we need to pass empty as the 3rd and 4th args (formula, value)
								DoCellCallback(unusedRange, string.Empty, string.Empty);
								unusedRange.Dispose();
							}
						}
						else
						{
							// No Mixed


							double fontChangeBySize = GetFontChangeBySize();
							var fSize = font.Size + fontChangeBySize;
							if (fSize >= MIN_FONT_SIZE && fSize <= MAX_FONT_SIZE)
							{
								font.Size = fSize;
							}
							else
							{
								_shouldShowMaxFontRangeWarning = true;
							}

						}
					}// end using font
				}// end using range
			}


			finally
			{
				// Screen updating is switched back on in every path, including exceptions, because
				// the mixed branch turned it off.
				_automationContext.ExcelApplication.ScreenUpdating = true;
				if (_shouldShowMaxFontRangeWarning)
				{
					var warning = _shouldIncreaseFont
						? ResourceStrings.Excel_ShortCutKeys_MaxFontRangeWarning
						: ResourceStrings.Excel_ShortCutKeys_MinFontRangeWarning;

					ToastNotificationManager.Instance.Show(warning, ToastNotificationType.Info);
				}
			}
		}

		private void CheckIfWorksheetProtectedAndLockedForFormatting()
		{
			using (Worksheet worksheet = _range.Worksheet)
			using (Protection workSheetProtection = worksheet.Protection)
			{
				// The run is refused only when the sheet is protected and cell formatting is not
				// allowed. A protected sheet that allows cell formatting passes.
				if (worksheet.IsProtected && !workSheetProtection.AllowFormattingCells)
				{
					throw new SelectedRangeIsLockedException();
				}
			}
		}

		protected override void TryCreateUndoStep()
		{
			if (_isUndoEnabled)
			{
				// The step value goes to the undo step as stored in settings, with the direction
				// carried separately by _shouldIncreaseFont.
				double fontChangeBySize = _shouldIncreaseFont
					? CoreSettings.Instance.IncreaseFontSize
					: CoreSettings.Instance.DecreaseFontSize;

				_undoStep = FontSizeUndoStep.Create(_range, _shouldIncreaseFont, fontChangeBySize, false);
			}
		}

		protected override void TryRegisterUndoStep()
		{
			if (_isUndoEnabled)
			{
				// Registration happens only when undo was enabled during PreAutomationTasks, the
				// same condition under which _undoStep was created.
				UndoService.RegisterUndoStep(_app, _undoStep, _undoText, true);
			}
		}

		public override void CleanUp()
		{
			base.CleanUp();

			// The null checks cover runs where a check failed before the field was assigned.
			if (_window != null)
			{
				_window.Dispose();
			}

			if (_range != null)
			{
				_range.Dispose();
			}

			if (_selection != null)
			{
				_selection.Dispose();
			}
		}
	}
}
