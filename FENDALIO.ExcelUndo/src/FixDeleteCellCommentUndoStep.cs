using FENDALIO.ExcelWrappers;
using static FENDALIO.ExcelWrappers.Utils.NativeImports;
using FENDALIO.Logging;
using FENDALIO.ExcelUndo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ExcelUndo
{
	/// <summary>
	/// Used to fix deleted cell comment. The comments are checked limitted to current selection.
	/// </summary>
	public class FixDeleteCellCommentUndoStep : UndoStep
	{
		/// <summary>
		/// One entry per commented cell, taken from every worksheet of the workbook.
		/// </summary>
		private readonly List<CellCommentInfo> _commentInfoList = new List<CellCommentInfo>();

		/// <summary>
		/// Position of the worksheet each entry of _commentInfoList was taken from.
		/// </summary>
		private readonly List<int> _commentSheetIndexList = new List<int>();


		private FixDeleteCellCommentUndoStep(bool persistSelectionOnly, Workbook workbook, Range selection)
		{
			this.LearnCurrentState(persistSelectionOnly, workbook, selection);
		}

		/// <summary>
		/// Every worksheet is scanned. When persistSelectionOnly is set, a sheet only contributes
		/// cells that lie in both the selection and its used range.
		/// </summary>
		private void LearnCurrentState(bool persistSelectionOnly, Workbook workbook, Range selection)
		{
			this.PersistByName(workbook, true, true);
			using (var worksheets = workbook.Worksheets)
			{
				int sheetIndex = 0;
				foreach (var worksheet in worksheets)
				{
					var currentSheetIndex = sheetIndex++;
					Range rangeToInspect = null;
					using (worksheet)
					{
						using (var usedRange = worksheet.UsedRange)
						{
							if (persistSelectionOnly)
							{
								// Intersect may return null when there is no overlap. That sheet
								// is then skipped.
								rangeToInspect = Range.Intersect(selection, usedRange);
							}
							else
							{
								rangeToInspect = usedRange;
							}

							if (rangeToInspect != null)
							{
								using (rangeToInspect)
								{
									rangeToInspect.ProperEnumerate(delegate(Microsoft.Office.Interop.Excel.Range cell, object state, string formula, string value, int row, int col)
									{
										if (cell.Comment != null)
										{
                                            AddToCommentInfoList(Cell.CreateWrapper(cell));
                                            this._commentSheetIndexList.Add(currentSheetIndex);
										}
										// Returning true keeps the enumeration going over the
										// remaining cells.
										return true;
									});
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Shape geometry and visibility are stored so that a recreated comment can be put back in
		/// the same position and size.
		/// </summary>
		private void AddToCommentInfoList(Cell c)
		{
			using (var cmt = c.Comment)
			{
				using (var shape = cmt.Shape)
				{
					CellCommentInfo cmtInfo = new CellCommentInfo()
					{
						Top = shape.Top,
						Left = shape.Left,
						Author = cmt.Author,
						Text = cmt.Text(),
						Height = shape.Height,
						Width = shape.Width,
						CellAddress = c.Address,
						Visible = cmt.Visible
					};

					this._commentInfoList.Add(cmtInfo);
				}
			}
		}

		/// <summary>
		/// Implementation of the FixDeleteCellCommentUndoStep.
		/// </summary>
		/// <param name="application">The target's application.</param>
		/// <param name="persistedWorkbook">The target's persisted workbook.</param>
		/// <param name="persistedWorksheet">The target's persisted worksheet.</param>
		protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
		{
			using (var targetSheets = persistedWorkbook.Worksheets)
			{
				int commentIndex = -1;
				foreach (var persistedCommentInfo in this._commentInfoList)
				{
					commentIndex++;
					// Each saved comment is applied only to the worksheet it came from.
					int sheetIndex = 0;
					foreach (var targetSheet in targetSheets)
					{
						using (targetSheet)
						{
							Range target;
							if (sheetIndex++ == this._commentSheetIndexList[commentIndex] &&
								targetSheet.TryGetRange(persistedCommentInfo.CellAddress.ToString(), out target))
							{
								// Only the first cell of the resolved range receives the comment.
								var targetCell = target.Cells.First();
								using (var cmt = GetOrAddComment(targetCell, persistedCommentInfo.Text))
								{
									using (var shape = cmt.Shape)
									{
										shape.Top = persistedCommentInfo.Top;
										shape.Left = persistedCommentInfo.Left;
										shape.Height = persistedCommentInfo.Height;
										shape.Width = persistedCommentInfo.Width;
										cmt.Visible = persistedCommentInfo.Visible;
									}
								}								
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// An existing comment is reused as it is, and its text is not replaced. Only a newly added
		/// comment gets the bold author formatting.
		/// </summary>
		private Comment GetOrAddComment(Cell cell, string newCommentText)
		{
			var cmt = cell.Comment;
			if (cmt == null)
			{
				cmt = cell.AddComment(newCommentText);

				int index = 0;
				// The author prefix ends at the first ":\n". When there is none, index stays 0 and
				// no characters are bolded.
				int i = newCommentText.IndexOf(":\n", StringComparison.CurrentCultureIgnoreCase);
				if (i >= 0)
				{
					index = i;
				}

				using (var shape = cmt.Shape)
				{
					using (var textFrame = shape.TextFrame)
					{
						using (var characters = textFrame.Characters())
						{
							using (var font = characters.Font)
							{
								using (var authorCharacters = textFrame.Characters(0, index))
								{
									using (var authorFont = authorCharacters.Font)
									{
										// The whole text is set to non-bold first, then the prefix
										// is made bold. Reversing the order would clear the
										// author's bold.
										font.Bold = false;
										authorFont.Bold = true;
									}
								}
							}
						}
					}
				}
			}
			return cmt;
		}

		/// <summary>
		/// Does not apply.
		/// </summary>
		/// <param name="newWorksheet">Does not apply.</param>
		/// <returns>null</returns>
		internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
		{
			// Comments are tracked across the whole workbook, so a copy to another sheet does not
			// apply.
			return null;
		}

		/// <summary>
		/// Creates a FixDeleteCellCommentUndoStep. 
		/// </summary>
		/// <param name="persistSelectionOnly">Indicates if the check should be limited to current selection only.</param>
		/// <param name="workbook">The workbook on which the check for the absence of comment should be constrained.</param>
		/// <param name="selection">The selection/range to be checked for deleted comment.</param>
		/// <returns>The Undo step to add back removed comment.</returns>
		public static UndoStep Create(bool persistSelectionOnly, Workbook workbook, Range selection)
		{
			if (workbook == null)
			{
				throw new ArgumentNullException("workbook", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
			}

			try
			{
				return new FixDeleteCellCommentUndoStep(persistSelectionOnly, workbook, selection);
			}
			catch (Exception e)
			{
				Logger.Default.Error(e, "Error during creation of FixDeleteCellCommentUndoStep.");
				return new FaultedUndoStep(e);
			}
		}
	}
}
