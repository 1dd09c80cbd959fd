using System;
using System.Diagnostics;

using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;


namespace MITEZA.ExcelCopyPaste
{
	/// <summary>
	/// Implements the "Paste .Formulas non contiguous" functionality.
	/// </summary>
	public class PasteExactFormulasNC
	{
		readonly Application _application;

		Workbook _sourceWorkbook;
		Range _pasteTarget;
		Range _sourceCells;

		/// <summary>
		/// Name of the temporary sheet feeded from the user's clipboard.
		/// </summary>
		private const string ScratchSheetHiddenWorksheetName = "PasteExactFormulas_Scratch";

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
		public PasteExactFormulasNC(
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
						// A contiguous copy pastes links into a block with the same dimensions as
						// the source cells; a selection of separate blocks pastes them packed
						// together, so the sizes differ. Example: copying a 2x2 block and a 1x2
						// block below it with a gap yields a 3x2 region here, while the source
						// cells may report another size.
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

			// Any COMException also leaves retVal false, so a failed paste falls back to the
			// ordinary path and the scratch sheet is still removed.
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
			// The address array is two-dimensional, so dimension 0 gives rows and dimension 1
			// gives columns.
			Array sourceArray = sourceCells.AddressArray;
			rows = sourceArray.GetLength(0);
			columns = sourceArray.GetLength(1);
		}

		/// <summary>
		/// Clean temporary objects of this use case.
		/// </summary>
		public void CleanNCUseCase()
		{
			// Alerts are turned off so deleting the sheet does not ask the user for confirmation;
			// they are switched back on afterwards.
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
		public void PasteFormulasNormalNC()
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
							// Obtain the target cell.
							using (Range rngTarget = GetTargetCellNormalNC(_pasteTarget, wb, rngWithReferencesOffsetCell))
							{
								// Copy both formula and number format.
								rngTarget.Formula = rngWithReferencesOffsetCell.Formula;
								// Each target is placed by the source cell's distance from the
								// origin, not by its position in the scratch sheet, so gaps
								// between the copied blocks are kept in the pasted area.
								rngTarget.NumberFormat = rngWithReferencesOffsetCell.NumberFormat;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Method intended to the non contiguous use case of the "Paste formulas" funcionality, transpose direction.
		/// </summary>
		public void PasteFormulasTransposeNC()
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
					// Same walk as the normal paste; only the target placement swaps rows and
					// columns.
					for (int j = 0; j < rows; j++)
					{
						for (int i = 0; i < columns; i++)
						{
							using (Range curRange = srcBase.GetCellAtOffset(j, i))
							using (Range rngWithReferencesOffsetCell = _application.GetRange(curRange.Formula.ToString().Substring(1)))
							using (Range rngTarget = GetTargetCellTransposeNC(_pasteTarget, wb, rngWithReferencesOffsetCell))
							{
								// Copy both formula and number format.
								rngTarget.Formula = rngWithReferencesOffsetCell.Formula;
								rngTarget.NumberFormat = rngWithReferencesOffsetCell.NumberFormat;
							}
						}
					}
				}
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
				// The span from the copied origin to the current source cell counts both cells, so
				// subtracting one gives a zero-based offset. Example: origin B2 and cell D5 give a
				// 4x3 span, so the offset is (3, 2) from the target origin.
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
				// Rows and columns are swapped to transpose. Example: origin B2 and cell D5 give
				// an offset of (2, 3).
				cell = targetOrigin.GetCellAtOffset(extRef.ColumnCount - 1, extRef.RowCount - 1);
			}

			return cell;
		}

	}
}
