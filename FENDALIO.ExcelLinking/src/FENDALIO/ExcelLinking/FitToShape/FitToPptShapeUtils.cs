/*
 * Fits the selected Excel chart, chart shapes or cell range to the size of the single shape
 * selected in a running PowerPoint instance. The base class decides which kind of Excel selection
 * to resize and calls back into GetSizeFromDestinationSelection for the target width and height.
 * The overrides here add checks that throw dedicated exceptions for a chart sheet, a null range or
 * a shape range without charts. FitSelectionToPPTShape is the entry point and records usage
 * success or failure around the whole operation.
 */
using FENDALIO.ExcelUndo;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeAutomation;
using FENDALIO.PowerPointWrappers;
using FENDALIO.UsageTracking;
using MITEZA.Automators;
using System;
using MITEZA.Localization;
using TriState = FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState;

namespace FENDALIO.ExcelLinking.FitToShape
{
	public class FitToPptShapeUtils : FitToShapeUtils
	{
		private static FitToPptShapeUtils _instance;
		/// <summary>
		/// The instance is created on first access and then reused; the class keeps no per-call
		/// state.
		/// </summary>
		public static FitToPptShapeUtils Default
		{
			get { return _instance ?? (_instance = new FitToPptShapeUtils()); }
		}

		protected override string UndoMessage
		{
			get { return ResourceStrings.Excel_Undo_FitToPPTShape; }
		}

		/// <summary>
		/// Reads the width and height of the one shape selected in PowerPoint's active window. Text
		/// selections are accepted because editing text inside a shape still exposes that shape
		/// through ShapeRange. Zero shapes, several shapes or any other selection type throws. Each
		/// wrapper is disposed by its nested using block.
		/// </summary>
		protected override OfficeObjectSize GetSizeFromDestinationSelection()
		{
			using (ApplicationWrapper pptApplication = new PowerPointAutomator().BindToRunningApplication())
			{
				using (PresentationsWrapper pres = pptApplication.Presentations)
				{
					if (pres.Count == 0)
						throw new ExcelFitToPPTShapePresentationNotOpenException();

					using (DocumentWindowWrapper win = pptApplication.ActiveWindow)
					{
						using (SelectionWrapper sel = win.Selection)
						{
							if (sel.Type == PowerPointWrappers.EnumsWrapper.PPTSelectionType.ppSelectionShapes ||
							    sel.Type == PowerPointWrappers.EnumsWrapper.PPTSelectionType.ppSelectionText)
							{
								using (ShapeRangeWrapper shapeRange = sel.ShapeRange)
								{
									if (shapeRange.Count <= 0)
										throw new ExcelFitToPptShapeNoPptShapeSelectedException();

									if (shapeRange.Count > 1)
										throw new ExcelFitToPptShapeTooManyPptShapesSelectedException();

									using (ShapeWrapper shape = shapeRange[0])
									{
										return new OfficeObjectSize(shape.Width, shape.Height);
									}
								}
							}

							throw new ExcelFitToPptShapeNoPptShapeSelectedException();
						}
					}
				}
			}
		}

		public void FitSelectionToPPTShape(ExcelWrappers.Application xlApplication)
		{
			UsageTrackingToken utToken = FENDALIO.UsageTracking.UsageTracking.EnableUsageTracking("FitToPptShape", "LINKING", true);

			using (Selection Selection = xlApplication.Selection)
			{
				// A null selection throws before the try block, so it is not reported as a usage
				// failure.
				if (Selection == null)
				{
					throw new ExcelFitToPptShapeNoExcelChartSelectedException();
				}

				try
				{
					if (!FitSelectionToShape(xlApplication, Selection))
					{
						throw new ExcelFitToPptShapeNoExcelChartSelectedException();
					}
					FENDALIO.UsageTracking.UsageTracking.TrackSuccess(utToken);
				}
				catch (Exception)
				{
					// Any failure, including the exceptions thrown by the checks above, is tracked
					// and then rethrown unchanged.
					FENDALIO.UsageTracking.UsageTracking.TrackFailure(utToken);
					throw;
				}
			}
		}

		protected override void FitChartToShape(ExcelWrappers.Application xlApp, Chart xlChart)
		{
			using (ChartObject chartObject = xlChart.ChartObject)
			{
				// A chart on its own chart sheet has no embedded ChartObject to resize, so it is
				// reported as a chart sheet error.
				if (chartObject == null)
				{
					throw new ExcelFitToPPTShapeChartSheetErrorException();
				}
				FitChartObjectToShape(xlApp, chartObject);
			}
		}

		protected override void FitRangeToShape(ExcelWrappers.Application xlApp, Range xlRange)
		{
			if (xlRange == null)
			{
				throw new ExcelFitToPPTShapeChartSheetErrorException();
			}
			base.FitRangeToShape(xlApp, xlRange);
		}

		protected override void FitShapeRangeToShape(ExcelWrappers.Application xlApp, ShapeRange xlShapeRange)
		{
			// Anything other than True, including a mixed result, is rejected before any resizing
			// happens.
			if (xlShapeRange.HasChart != TriState.True)
			{
				throw new ExcelFitToPptShapeNoExcelChartSelectedException();
			}
			base.FitShapeRangeToShape(xlApp, xlShapeRange);
		}
	}
}
