/*
 * Measures the object selected in the running Word document and tells the Excel fit-to-shape logic
 * what size to fit to. The object can be a floating shape, an inline shape, or a table reached
 * through a row or column selection. GetSizeFromDestinationSelection does the measuring, and
 * GetSizeFromWordTable adds up cell sizes for tables. FitSelectionToShape starts from the Excel
 * selection and records usage success or failure. The chart, range and shape-range overrides
 * reject anything that is not a chart before passing it to the base class.
 */
#define TRACE
using MITEZA.Localization;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Logging;
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.UsageTracking;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using WordWrappers = FENDALIO.WordWrappers;

namespace FENDALIO.ExcelLinking.FitToShape
{
	public class FitToWordShapeUtils : FitToShapeUtils
	{
		/// <summary>
		/// Cells whose Height or Width equals this value are left out of the sums, so it never
		/// inflates a table size.
		/// </summary>
		private const float WordUndefined = 9999999f;

		private static FitToWordShapeUtils _instance;
		/// <summary>
		/// Created on first access and then reused; `new` hides the base class's Default.
		/// </summary>
		public static new FitToWordShapeUtils Default
		{
			get
			{
				if (_instance == null)
				{
					_instance = new FitToWordShapeUtils();
				}

				return _instance;
			}
		}

		/// <summary>
		/// The column and row counts come from the end-of-range column and row numbers of the table
		/// range. Height is the sum of first-column cell heights and width the sum of first-row
		/// cell widths. For example, row heights 12, 12 and 9999999 give a height of 24.
		/// </summary>
		private OfficeObjectSize GetSizeFromWordTable(WordWrappers.TableWrapper table)
		{

			int colCount = 0, rowCount = 0;
			float width = 0, height = 0;
			using (WordWrappers.RowsWrapper allRows = table.Rows)
			{
				WordRowHeightRule curRule = allRows.HightRule;
				// Heights are read while the row rule is forced to exact, and the saved rule is
				// put back afterwards so the document's layout setting is left as it was.
				allRows.HightRule = WordRowHeightRule.wdRowHeightExactly;
				using (WordWrappers.RangeWrapper tableRange = table.Range)
				{
					// Get number of columns and rows
					colCount = Convert.ToInt32(tableRange.GetInformation(WordInformation.wdEndOfRangeColumnNumber));
					rowCount = Convert.ToInt32(tableRange.GetInformation(WordInformation.wdEndOfRangeRowNumber));
				}

				for (int i = 0; i < rowCount; i++)
				{
					using (WordWrappers.CellWrapper cl = table.Cell(i, 0))
					{
						if (cl.Height != WordUndefined)
						{
							height += cl.Height;
						}
					}
				}
				allRows.HightRule = curRule;
			}


			for (int i = 0; i < colCount; i++)
			{
				using (WordWrappers.CellWrapper cl = table.Cell(0, i))
				{
					if (cl.Width != WordUndefined)
					{
						width += cl.Width;
					}
				}
			}

			return new OfficeObjectSize(width, height);
		}

		protected override OfficeObjectSize GetSizeFromDestinationSelection()
		{
			// Start out by getting the size of the current selection, handling what they've selected via UI COM objects first
			WordWrappers.ApplicationWrapper wordApp;
			try
			{
				wordApp = WordWrappers.ApplicationWrapper.GetActiveObject();
			}
			catch(COMException ex)
			{
				// This COM error code becomes the Word-not-open exception; any other COM failure
				// is logged and rethrown unchanged.
				if (ex.ErrorCode == unchecked((int)0x800401E3))
				{
					//Operation unavailable exception
					throw new ExcelFitToWordShapeWordNotOpenException();
				}
				else
				{
					Logger.Default.Error(ex);
					throw;
				}
			}
			// The application wrapper is disposed when measuring finishes, whichever path returns
			// or throws.
			using (wordApp)
			{
				using (WordWrappers.DocumentsWrapper docs = wordApp.Documents)
				{
					if (docs.Count == 0)
					{
						// Display an error here as well in the absence of a document.
						throw new ExcelFitToWordShapeDocumentNotOpenException();
					}
				}
				using (WordWrappers.WindowWrapper activeWin = wordApp.ActiveWindow)
				{

					using (WordWrappers.SelectionWrapper wordSel = activeWin.Selection)
					{
						// Each accepted selection type needs exactly one matching item: more than
						// one raises the too-many exception, and none raises the no-shape
						// exception.
						switch (wordSel.Type)
						{
							case WordSelectionType.wdSelectionNormal:
							case WordSelectionType.wdSelectionShape:
								using (var shapeRange = wordSel.ShapeRange)
								{
									if (shapeRange.Count > 1)
									{

										throw new ExcelFitToWordShapeTooManyWordShapesSelectedException();
									}
									else if (shapeRange.Count < 1)
									{
										throw new ExcelFitToWordShapeNoWordShapeSelectedException();
									}
									using (var shape = shapeRange[0])
									{
										return new OfficeObjectSize(shape.Width, shape.Height);
									}

								}
							case WordSelectionType.wdSelectionInlineShape:
								using (var inlineShapes = wordSel.InlineShapes)
								{
									if (inlineShapes.Count > 1)
									{
										throw new ExcelFitToWordShapeTooManyWordShapesSelectedException();
									}
									else if (inlineShapes.Count < 1)
									{
										throw new ExcelFitToWordShapeNoWordShapeSelectedException();
									}
									using (var inlineShape = inlineShapes[0])
									{
										return new OfficeObjectSize(inlineShape.Width, inlineShape.Height);
									}

								}
							// A row or column selection is measured as the whole containing table,
							// not just the selected part.
							case WordSelectionType.wdSelectionColumn:
							case WordSelectionType.wdSelectionRow:
								using (var tables = wordSel.Tables)
								{
									if (tables.Count > 1)
									{
										throw new ExcelFitToWordShapeTooManyWordShapesSelectedException();
									}
									else if (tables.Count < 1)
									{
										throw new ExcelFitToWordShapeNoWordShapeSelectedException();
									}
									using (var table = tables[0])
									{
										return GetSizeFromWordTable(table);
									}
								}
							// Any other selection type, such as plain text insertion, counts as
							// having no shape selected.
							default:
								throw new ExcelFitToWordShapeNoWordShapeSelectedException();
						}

					}
				}
			}

		}

		protected override string UndoMessage => ResourceStrings.Excel_Undo_FitToWordShape;

		public void FitSelectionToShape(Application xlApplication)
		{
			// A null selection throws before the try block, so no success or failure is recorded
			// for it.
			var usageTrackingToken = UsageTracking.UsageTracking.EnableUsageTracking("FitToWordShape", "LINKING", true);
			using (var sel = xlApplication.Selection)
				if (sel == null)
					throw new ExcelFitToWordShapeNoExcelChartSelectedException();
				else
				{

					try
					{
						// A false result from the fitting overload is reported as no chart being
						// selected.
						if (!FitSelectionToShape(xlApplication, sel))
						{
							throw new ExcelFitToWordShapeNoExcelChartSelectedException();
						}
						UsageTracking.UsageTracking.TrackSuccess(usageTrackingToken);
					}
					catch (Exception)
					{
						UsageTracking.UsageTracking.TrackFailure(usageTrackingToken);
						throw;
					}

				}
		}

		protected override void FitChartToShape(Application xlApp, Chart xlChart)
		{
			// A chart with no ChartObject is rejected with the chart-sheet exception; otherwise
			// its ChartObject is fitted.
			using (var co = xlChart.ChartObject)
				if (co == null)
					throw new ExcelFitToWordShapeChartSheetErrorException();
				else
					FitChartObjectToShape(xlApp, co);
		}

		protected override void FitRangeToShape(Application xlApp, Range xlRange)
		{
			if (xlRange == null)
			{
				throw new ExcelFitToWordShapeChartSheetErrorException();
			}
			base.FitRangeToShape(xlApp, xlRange);
		}

		protected override void FitShapeRangeToShape(Application xlApp, ShapeRange xlShapeRange)
		{
			// Only a True HasChart passes; every other TriState value is rejected as no chart
			// selected.
			if (xlShapeRange.HasChart != OfficeWrapperEnums.TriState.True)
			{
				throw new ExcelFitToWordShapeNoExcelChartSelectedException();
			}
			base.FitShapeRangeToShape(xlApp, xlShapeRange);
		}
	}

	/// <summary>
	/// The setters are protected, so from outside the pair is set only through the constructor.
	/// </summary>
	public class OfficeObjectSize
	{
		public float Width { get; protected set; }
		public float Height { get; protected set; }

		public OfficeObjectSize(float w, float h)
		{
			Width = w;
			Height = h;
		}
	}
}
