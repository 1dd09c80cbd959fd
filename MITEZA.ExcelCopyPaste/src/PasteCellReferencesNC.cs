using System;
using System.Diagnostics;
using System.Text;

using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;


namespace MITEZA.ExcelCopyPaste
{
	/// <summary>
	/// Options used when pasting cell references to blank cells (with a 0 as value) into the Excel clipboard with values enabled (ctrl + shift + v).
	/// </summary>
	public class PasteCellReferencesBlankCellOptions
	{
		private bool _WrapCells;
		private bool _SkipBlanks;
		private string _BlankReplaceText;

		/// <summary>
		/// Constructor of the PasteCellReferencesBlankCellOptions class.
		/// </summary>
		/// <param name="WrapCells">Wrap the cells in a IF statement to display to the Excel clipboard with values enabled (ctrl + shift + v).</param>
		/// <param name="SkipBlanks">SkipBlanks the cells in a IF statement to display to the Excel clipboard with values enabled (ctrl + shift + v).</param>
		/// <param name="BlankReplaceText">The text to replace with 0 values when adding IF clauses.</param>
		public PasteCellReferencesBlankCellOptions(bool WrapCells, bool SkipBlanks, string BlankReplaceText)
		{
			_WrapCells = WrapCells;
			_SkipBlanks = SkipBlanks;
			// A null replacement text becomes empty, so the IF wrapper shows an empty string for
			// zero values.
			_BlankReplaceText = BlankReplaceText ?? string.Empty;
		}

		/// <summary>
		/// Check possible blank cells to either wrap in an IF statement if requested (regardless of source formula) or properly paste (remove formula from the target).
		/// </summary>
		/// <param name="targetCell">The current target cell.</param>
		/// <param name="sourceFormula">The formula in the current source cell.</param>
		public Range HandlePossibleBlankCell(Range targetCell, string sourceFormula)
		{
			// Wrapping is checked first, so when both options are set, SkipBlanks has no effect.
			if (_WrapCells)
			{
				StringBuilder copyFormula = new StringBuilder(targetCell.Formula.ToString());
				if (copyFormula.Length > 0)
				{
					// Removes the leading "=" so the reference can appear twice inside the IF.
					// Example: "=Sheet1!A1" becomes =IF(Sheet1!A1=0,"-",Sheet1!A1) when the
					// replacement text is "-".
					copyFormula.Remove(0, 1);
					string refCell = copyFormula.ToString();
					targetCell.Formula = string.Format(@"=IF({0}=0,""{1}"",{2})", refCell, _BlankReplaceText, refCell);
				}
			}
			else if (_SkipBlanks && targetCell.Value is double && (double)targetCell.Value == 0 && string.IsNullOrEmpty(sourceFormula))
			{
				// Clearing both the formula and the number format leaves the target cell truly
				// empty.
				targetCell.Formula = string.Empty;
				targetCell.NumberFormat = string.Empty;
			}

			// The same Range is returned, so the caller can keep disposing the one it passed in.
			return targetCell;
		}
	}

	/// <summary>
	/// Implements the "Paste .Cell References non contiguous" functionality.
	/// </summary>
	public class PasteCellReferencesNC
	{
		readonly Application _application;

		Workbook _sourceWorkbook;
		Range _pasteTarget;
		Range _sourceCells;

		/// <summary>
		/// Name of the temporary sheet feeded from the user's clipboard.
		/// </summary>
		private const string ScratchSheetHiddenWorksheetName = "PasteCellReferences_Scratch";

		/// <summary>
		/// This workseet is needed to duplicate source cells addresses, and take advantage of the Excel's functionality.
		/// </summary>
		Worksheet _scratchSheet;

		/// <summary>
		/// Indicates whether is it necessary to apply additional treatment, due to the user's selection is not contiguous.
		/// </summary>
		bool _nonContiguous;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PasteCellReferencesNC(
			Application application,
			Range pasteTarget,
			Workbook sourceWorkbook,
			Range sourceCells
			)
		{
			_application = application;

			_pasteTarget = pasteTarget;

			_sourceWorkbook = sourceWorkbook;
			_sourceCells = sourceCells;

			// Detection runs on construction, so building this object already pastes the clipboard
			// into a scratch sheet and deletes that sheet again unless a non-contiguous selection
			// is found.
			_nonContiguous = IsNCUseCase();
		}

		/// <summary>
		/// Indicates whether the user's selection is not contiguous and applies.
		/// </summary>
		public bool IsNonContiguous
		{
			get { return _nonContiguous; }
		}

		/// <summary>
		/// Returns true if processing methods pertaining to this use case.
		/// </summary>
		private bool IsNCUseCase()
		{
			bool retVal = false;

			try
			{
				// It is needed a source workbook (with whatever name).
				_scratchSheet = _sourceWorkbook.GetScratchSheet(ScratchSheetHiddenWorksheetName);

				// Use this scratch sheet to paste the user's clipboard.
				_scratchSheet.PasteLink();

				// Now compare the source cells with the corresponding ones from the scratch sheet.
				int rows, columns;
				GetSourceArrayDims(_sourceCells, out rows, out columns);
				using (Range srcBase = _scratchSheet.GetFirstCell())
				{
					// Only if the number of rows and columns of both ranges are not identical
					// is necessary to use this algorithm for processing the non-contiguous selection.
					using (Range curreg = srcBase.CurrentRegion)
					{
						// A contiguous copy pastes links into a block the size of the source
						// cells; separate blocks are packed together here, so a mismatch in size
						// marks the non-contiguous case.
						if ((curreg.RowCount != rows) || (curreg.ColumnCount != columns))
						{
							retVal = true;
						}
					}
				}
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				// "Exception from HRESULT: 0x800A03EC"
				// Is thrown when is selected cells from different ranges and using PasteLink().
				if (ex.Message == "Exception from HRESULT: 0x800A03EC")
				{
					Debug.WriteLine("Exception from HRESULT: 0x800A03EC");
				}
			}

			// A COMException also leaves retVal false, so the scratch sheet is removed and the
			// ordinary paste path applies.
			if (!retVal)
			{
				// The equal case is out of this algorithm.
				CleanNCUseCase();
			}

			return retVal;
		}

		/// <summary>
		/// Returns an cell range column and rows, of the clipboard cells.
		/// </summary>
		private void GetSourceArrayDims(Range sourceCells, out int rows, out int columns)
		{
			Array sourceArray = sourceCells.AddressArray;
			rows = sourceArray.GetLength(0);
			columns = sourceArray.GetLength(1);
		}

		/// <summary>
		/// Clean temporary objects of this use case.
		/// </summary>
		public void CleanNCUseCase()
		{
			// Alerts are suppressed so the sheet deletion does not ask for confirmation.
			_application.DisplayAlerts = false;
			if (_scratchSheet != null)
			{
				_scratchSheet.Delete();
				_scratchSheet.Dispose();
			}
			_application.DisplayAlerts = true;
		}

		/// <summary>
		/// Method intended to the non contiguous use case of the "Paste formulas" funcionality, normal direction.
		/// </summary>
		public void PasteCellReferencesNormalNC(PasteCellReferencesBlankCellOptions blankCellOptions)
		{

			// Requires IsNonContiguous to be true, because otherwise the scratch sheet has already
			// been deleted.
			using (Range srcBase = _scratchSheet.GetFirstCell())
			{
				// Get the region where the user's copy was made.
				using (Range cr = srcBase.CurrentRegion)
				// Get the origin of the copied cells.
				using (Range wb = _application.GetRange(srcBase.Formula.ToString().Substring(1)))
				{
					int rows = cr.RowCount;
					int columns = cr.ColumnCount;

					for (int j = 0; j < rows; j++)
					{
						for (int i = 0; i < columns; i++)
						{
							using (Range curRange = srcBase.GetCellAtOffset(j, i))
							// For each cell of the source range, build the range, without the "=" char.
							using (Range rngWithReferencesOffsetCell = _application.GetRange(curRange.Formula.ToString().Substring(1)))
							{
								// Obtain the target cell.
								Range rngTarget = GetTargetCellNormalNC(_pasteTarget, wb, rngWithReferencesOffsetCell);

								// Copy both formula and number format.
								rngTarget.Formula = curRange.Formula;
								// Unlike exact formula paste, the target gets the link formula
								// itself, so it refers back to the source cell, while the number
								// format still comes from the source.
								rngTarget.NumberFormat = rngWithReferencesOffsetCell.NumberFormat;

								// Handle blanks option
								string sourceFormula = rngWithReferencesOffsetCell.Formula.ToString();
								// Blank handling must come after the link is written, because it
								// reads the target's formula and value.
								rngTarget = blankCellOptions.HandlePossibleBlankCell(rngTarget, sourceFormula);
								// The target range is created outside a using block, so it is
								// disposed here explicitly.
								rngTarget.Dispose();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Method intended to the non contiguous use case of the "Paste formulas" funcionality, transpose direction.
		/// </summary>
		public void PasteCellReferencesTransposeNC(PasteCellReferencesBlankCellOptions blankCellOptions)
		{
			using (Range srcBase = _scratchSheet.GetFirstCell())
			{
				// Get the region where the user's copy was made.
				using (Range cr = srcBase.CurrentRegion)
				// Get the origin of the copied cells.
				using (Range wb = _application.GetRange(srcBase.Formula.ToString().Substring(1)))
				{
					int rows = cr.RowCount;
					int columns = cr.ColumnCount;
					for (int j = 0; j < rows; j++)
					{
						for (int i = 0; i < columns; i++)
						{
							using (Range curRange = srcBase.GetCellAtOffset(j, i))
							using (Range rngWithReferencesOffsetCell = _application.GetRange(curRange.Formula.ToString().Substring(1)))
							{
								Range rngTarget = GetTargetCellTransposeNC(_pasteTarget, wb, rngWithReferencesOffsetCell);

								// Copy both formula and number format.
								rngTarget.Formula = curRange.Formula;
								rngTarget.NumberFormat = rngWithReferencesOffsetCell.NumberFormat;

								// Handle blanks option
								string sourceFormula = rngWithReferencesOffsetCell.Formula.ToString();
								rngTarget = blankCellOptions.HandlePossibleBlankCell(rngTarget, sourceFormula);
								rngTarget.Dispose();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the cell base area.
		/// </summary>
		private void GetCopiedArrayDims(Range baseCell, out int rows, out int columns)
		{
			using (Range baseCellRegion = baseCell.CurrentRegion)
			{
				rows = baseCellRegion.RowCount;
				columns = baseCellRegion.ColumnCount;
			}
		}

		///. <summary>
		///. Returns the target cell (it wiil be the last target cell).
		///. </summary>
		private Range GetTargetCellNormalNC(Range targetOrigin,
									   Range originOfCopiedCells,
									   Range rngWithReferencesOffsetCell)
		{
			Range cell = null;

			using (Worksheet sourceWB = _sourceCells.Worksheet)
			using (Range extRef = sourceWB.GetRange(originOfCopiedCells, rngWithReferencesOffsetCell))
			{
				// The span from the origin to the source cell includes both ends, so subtracting
				// one gives a zero-based offset. Example: B2 to D5 is 4x3, so the offset is (3,
				// 2).
				cell = targetOrigin.GetCellAtOffset(extRef.RowCount - 1, extRef.ColumnCount - 1);
			}

			return cell;
		}

		///. <summary>
		///. Returns the target cell (it wiil be the last target cell).
		///. </summary>
		private Range GetTargetCellTransposeNC(Range targetOrigin,
									   Range originOfCopiedCells,
									   Range rngWithReferencesOffsetCell)
		{
			Range cell = null;

			using (Worksheet sourceWB = _sourceCells.Worksheet)
			using (Range extRef = sourceWB.GetRange(originOfCopiedCells, rngWithReferencesOffsetCell))
			{
				// Rows and columns are swapped to transpose. Example: B2 to D5 gives an offset of
				// (2, 3).
				cell = targetOrigin.GetCellAtOffset(extRef.ColumnCount - 1, extRef.RowCount - 1);
			}

			return cell;
		}
	}
}
