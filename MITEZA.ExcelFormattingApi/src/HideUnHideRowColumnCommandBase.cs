/*
 * Shared logic for hiding or unhiding entire rows or columns covered by a selection, with Flag
 * holding the target hidden state. CommandValidate first rejects protected sheets that do not
 * allow formatting of the chosen rows or columns. It then accepts the selection only if it is the
 * whole sheet or matches the destination type. Execute may capture a grouping and visibility undo
 * step, then walks each area and changes only those whose hidden state differs from Flag. The undo
 * step is registered only when at least one area changed.
 */
using System;
using System.Linq;

using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using MITEZA.Localization;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Interfaces;
using FENDALIO.ExcelUndo;

namespace MITEZA.ExcelFormattingApi
{
	public abstract class HideUnHideRowColumnCommandBase : RangeCommandBase
	{
		public HideUnHideRowColumnCommandBase(ExcelAutomationContext context, RangeType destinationRangeType, bool hide)
			: base(context, destinationRangeType, true, hide)
		{
		}

		protected override bool CommandValidate(Range selection)
		{
			base.CommandValidate(selection);
			using (Worksheet worksheet = selection.Worksheet)
			using (Protection protection = worksheet.Protection)
			{
				// Rows/Columns can be hidden from a protected worksheet, if user has been granted permission
				if (worksheet.IsProtected)
				{
					// For a whole-sheet selection, only the sheet-wide permission for the
					// destination type is checked. Otherwise each area is mapped to its rows or
					// columns and checked, and Any stops at the first area that fails.
					if (selection.IsEntireWorksheet)
					{
						if (DestinationRangeType == RangeType.Rows && !protection.AllowFormattingRows
							|| DestinationRangeType == RangeType.Columns && !protection.AllowFormattingColumns)
						{
							throw new Exception(ProtectedSheetWarning);
						}
					}
					else
					{
						using (Areas areas = selection.Areas)
						{
							if (areas.Select(GetRangeByDestinationRangeType).Any(CheckSelectionForProtectedOptions))
							{
								throw new Exception(ProtectedSheetWarning);
							}
						}
					}
				}
			} // end dispose loop

			return selection.IsEntireWorksheet || IsSelectionMatchDestinationRangeType;
		}

		protected override void Execute(Range selection)
		{
			// IsDirty is reset here, and ToggleHiddenState sets it to true only when it actually
			// writes a hidden state.
			IsDirty = false;

			// Need to wrap things up into a group and hidden setting entry
			UndoStep undoStep = null;
			if (SingleStepUndoEnabled())
			{
				// The undo step is captured before any area is changed, so it holds the prior
				// grouping and visibility.
				undoStep = GroupsAndVisibilityUndoStep.Create(selection,
					(DestinationRangeType == RangeType.Rows) ? RowsColumnsMode.Rows
																: RowsColumnsMode.Cols);
			}

			// In the form ToggleHiddenState(...) || succeeded, the toggle is evaluated first, so
			// every area is processed even after an earlier area succeeded.
			bool succeeded = false;
			selection.ForEachArea(range =>
			{

				using (Range rowsRange = range.EntireRow)
				using (Range columnsRange = range.EntireColumn)
				{
					if (range.IsEntireWorksheet)
					{
						switch (DestinationRangeType)
						{
							case RangeType.Rows:
								succeeded = ToggleHiddenState(rowsRange) || succeeded;
								break;
							case RangeType.Columns:
								succeeded = ToggleHiddenState(columnsRange) || succeeded;
								break;
							default:
								return;
						}
					}
					else
					{
						// A partial area that is made of entire columns, such as column B alone,
						// is skipped for row hiding because its EntireRow would be every row.
						// Entire-row areas are skipped for column hiding in the same way.
						if (DestinationRangeType == RangeType.Rows && !range.IsEntireColumn)
						{
							succeeded = ToggleHiddenState(rowsRange) || succeeded;
						}
						else if (DestinationRangeType == RangeType.Columns && !range.IsEntireRow)
						{
							succeeded = ToggleHiddenState(columnsRange) || succeeded;
						}
					}
				}
			});

			if (succeeded && SingleStepUndoEnabled())
			{
				RegisterCommandUndoOnSuccess(undoStep, ResourceStrings.Excel_Undo_ChangeVisibility, true);
			}
		}

		/// <summary>
		/// The cells are scanned first. If every cell already equals Flag, the method returns false
		/// without writing, so hiding rows 3 to 5 when they are all hidden gives no change and no
		/// undo registration.
		/// </summary>
		protected bool ToggleHiddenState(Range selection)
		{
			try
			{
				bool hasChange = false;

				//check to see if all cells have same hidden state
				foreach (Cell cell in selection)
				{
					using (cell)
					{
						if (cell.Hidden != Flag)
						{
							hasChange = true;
							break;
						}
					}
				}

				if (!hasChange)
				{
					return false;
				}

				selection.Hidden = Flag;
				IsDirty = true;
				return true;
			}
			catch (InvalidOperationException)
			{
				//shifting objects off the sheet. Screen up a toaster
				if (selection.IsEntireWorksheet)
					ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortcutKeys_CanNotShiftObjectsOffSheetWarning, ToastNotificationType.Info);
			}

			// This is reached after an InvalidOperationException. The toast is shown only when the
			// range spans the whole sheet, and either way false is returned.
			return false;
		}
	}
}
