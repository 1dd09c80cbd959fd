/*
 * Resizes an Excel selection to a destination size that a subclass supplies through
 * GetSizeFromDestinationSelection, and records each change as one undo step labelled with the
 * subclass's UndoMessage. FitSelectionToShape works out what the selection is and dispatches to
 * one fit method. Each fit method reads the destination size first and captures an undo step
 * before changing anything. It then unlocks aspect ratio or cell locking for the change, restores
 * it in a finally block and registers the undo step. FitChartToShape is left to subclasses.
 */
using System;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.OfficeWrappers;
using FENDALIO.UsageTracking;
using TriState = FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState;
using ExcelShapeType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelShapeType;

namespace FENDALIO.ExcelLinking.FitToShape
{
	public abstract class FitToShapeUtils
	{
		#region Public Methods

		protected abstract OfficeObjectSize GetSizeFromDestinationSelection();

		protected abstract string UndoMessage { get; }


		/// <summary>
		/// Checks run in a fixed order: a selection of more than one shape, then chart objects,
		/// then a chart area, then the application's active chart, and finally the active range.
		/// The method returns false only when none of these apply, which FitSelectionToPPTShape
		/// turns into a no-chart-selected error.
		/// </summary>
		protected bool FitSelectionToShape(ExcelWrappers.Application xlApplication, Selection Selection)
		{
			ChartObjects cos = null;
			ChartArea ca = null;
			Chart ch = null;
			ShapeRange sr = null;
			Range rg = null;

			if (Selection.TryGetShapeRange(out sr) && sr.Count > 1)
			{
				using (sr)
					FitShapeRangeToShape(xlApplication, sr);
			}
			else if (Selection.TryGetChartObjects(out cos))
			{
				using (cos)
				using (sr = cos.ShapeRange)
					FitChartObjectsToShape(xlApplication, sr, cos);
			}
			else if (Selection.TryGetChartArea(out ca))
			{
				using (ca)
				using (ch = ca.Chart)
					FitChartToShape(xlApplication, ch);
			}
			else if (xlApplication.TryGetActiveChart(out ch))
			{
				using (ch)
					FitChartToShape(xlApplication, ch);
			}
			else
			{
				if (!xlApplication.TryGetActiveRange(out rg))
				{
					return false;
				}

				using (rg)
				{
					FitRangeToShape(xlApplication, rg);
				}
			}
			return true;
		}

		protected void FitChartObjectToShape(ExcelWrappers.Application xlApp, ChartObject xlChartObject)
		{
			// The size is read before the undo step is captured or anything is changed, so a
			// failed destination lookup leaves the chart untouched.
			OfficeObjectSize size = GetSizeFromDestinationSelection();
			using (ShapeRange shapeRange = xlChartObject.ShapeRange)
			using (Shape shape = shapeRange[0])
			{
				UndoStep undoStep = ShapeResizeUndoStep.Create(shape);
				TriState lockAspectRatio = shapeRange.LockAspectRatio;
				try
				{
					// The ratio is unlocked so that width and height can be set independently;
					// with it locked, setting Height would rescale the width that was just set.
					shapeRange.LockAspectRatio = TriState.False;
					xlChartObject.Width = size.Width;
					xlChartObject.Height = size.Height;
				}
				finally
				{
					shapeRange.LockAspectRatio = lockAspectRatio;
				}
				UndoService.RegisterUndoStep(xlApp, undoStep, UndoMessage, true);
			}
		}

		protected virtual void FitRangeToShape(ExcelWrappers.Application xlApp, Range xlRange)
		{
			// Whole rows or columns, and ranges of more than 255 rows or columns, are rejected
			// before any sizing is done.
			if (xlRange.IsEntireRow || xlRange.IsEntireColumn || xlRange.ColumnCount>255 || xlRange.RowCount>255)
			{
				throw new ExcelFitToShapeExcelRangeLimitException();
			}

			OfficeObjectSize size = GetSizeFromDestinationSelection();
			UndoStep undoStep = RangeUndoStep.Create(xlRange);
			// Example: a destination 300 points wide and a range 150 points wide give a multiplier
			// of 2, so every column width is doubled; rows scale by the height ratio in the same
			// way.
			double widthMultiplier = size.Width / xlRange.Width;
			double heightMultiplier = size.Height / xlRange.Height;

			bool locked = xlRange.Locked;
			try
			{
				xlRange.Locked = false;
				// Loop through all the rows, resizing their height
				foreach (Cell cell in xlRange.Rows)
				{
					cell.RowHeight = (double)cell.RowHeight * heightMultiplier;
				}

				// Loop through all the columns, resizing their width
				foreach (Cell cell in xlRange.Columns)
				{
					cell.ColumnWidth = (double)cell.ColumnWidth * widthMultiplier;
				}
			}
			finally
			{
				xlRange.Locked = locked;
			}

			UndoService.RegisterUndoStep(xlApp, undoStep, UndoMessage, true);
		}

		protected virtual void FitShapeRangeToShape(ExcelWrappers.Application xlApp, ShapeRange xlShapeRange)
		{
			OfficeObjectSize size = GetSizeFromDestinationSelection();

			UndoStep undoStep = ShapeRangeResizeUndoStep.Create(xlShapeRange);

			TriState lockAspectRatio = xlShapeRange.LockAspectRatio;

			try
			{
				xlShapeRange.LockAspectRatio = TriState.False;
				// Only chart-type shapes are resized; other shapes in the range keep their size
				// but are still covered by the undo step.
				foreach (ExcelWrappers.Shape shape in xlShapeRange)
				{
					if (shape.Type == ExcelShapeType.Chart)
					{
						shape.Width = size.Width;
						shape.Height = size.Height;
					}
				}
			}
			finally
			{
				xlShapeRange.LockAspectRatio = lockAspectRatio;
			}

			UndoService.RegisterUndoStep(xlApp, undoStep, UndoMessage, true);
		}

		protected virtual void FitChartObjectsToShape(ExcelWrappers.Application xlApp, ShapeRange xlShapeRange, ChartObjects xlChartObjects)
		{
			OfficeObjectSize size = GetSizeFromDestinationSelection();

			UndoStep undoStep = ShapeRangeResizeUndoStep.Create(xlShapeRange);

			TriState lockAspectRatio = xlShapeRange.LockAspectRatio;

			try
			{
				xlShapeRange.LockAspectRatio = TriState.False;
				// Every chart object gets the same size, so several selected charts all end up
				// matching the destination shape.
				foreach (ExcelWrappers.ChartObject chartObject in xlChartObjects)
				{
					chartObject.Width = size.Width;
					chartObject.Height = size.Height;
				}
			}
			finally
			{
				xlShapeRange.LockAspectRatio = lockAspectRatio;
			}

			UndoService.RegisterUndoStep(xlApp, undoStep, UndoMessage, true);
		}

		protected abstract void FitChartToShape(ExcelWrappers.Application xlApp, Chart xlChart);
		#endregion Public Methods
	}
}
