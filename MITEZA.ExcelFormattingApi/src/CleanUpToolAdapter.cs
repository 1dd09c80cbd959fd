/*
 * Connects the cleanup prompt view to CleanUpHelper. OpenCleaningPrompt stores three cleanup flags
 * and shows the prompt with this adapter, whose getters return those flags. SaveActiveWorkbook and
 * SaveAs produce the file path that CleanUp receives, returning "" on error or when no name is
 * chosen. CleanUp then runs CleanUpHelper with the stored flags and logs any exception.
 */
using System;
using CleanUpPromptView = MITEZA.ExcelFormattingUi.CleanUpPromptView;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;

namespace MITEZA.ExcelFormattingApi
{
	public class CleanUpToolAdapter : ICleanUpToolAdapter
	{
		protected bool _cleanNamedRanges;
		protected bool _cleanStyles;
		protected bool _cleanUsedRanges;

		private Application _app;
		public CleanUpToolAdapter(Application application)
		{
			_app = application;
		}

		public bool CleanNamedRanges()
		{
			return _cleanNamedRanges;
		}

		public bool CleanStyles()
		{
			return _cleanStyles;
		}

		public bool CleanUsedRanges()
		{
			return _cleanUsedRanges;
		}

		/// <summary>
		/// CleanUp uses the flags from the most recent call here; before any call they default to
		/// false.
		/// </summary>
		public void OpenCleaningPrompt(bool cleanNamedRanges, bool cleanStyles, bool cleanUsedRanges)
		{
			_cleanNamedRanges = cleanNamedRanges;
			_cleanStyles = cleanStyles;
			_cleanUsedRanges = cleanUsedRanges;
			CleanUpPromptView.ShowOfficeDialog(this);
		}

		public string SaveActiveWorkbook()
		{
			string fileName = "";
			try
			{
				// Any exception, such as a missing active workbook or a failed save, is logged and
				// leaves fileName as "".
				using (Workbook wb = _app.GetActiveWorkbook(false))
				{
					wb.Save();
					fileName = wb.FullName;
				}
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
			}
			return fileName;
		}

		public void CleanUp(string filePath)
		{
			CleanUpHelper cleanUpController = new CleanUpHelper(_app, _cleanNamedRanges, _cleanStyles, _cleanUsedRanges, filePath);
			try
			{
				cleanUpController.Clean();
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
			}
		}

		public string SaveAs()
		{
			string fileName = "";
			try
			{
				using (Workbook wb = _app.GetActiveWorkbook(false))
				{
					fileName = wb.FullName;
					// The filter alternates descriptions and patterns separated by commas, and
					// index 1 preselects the .xlsx entry.
					const int defaultFilterIndex = 1;
					const string filter = "Excel Workbook (*.xlsx), *.xlsx,Excel 97-2003 Workbook (*.xls), *.xls";
					string savedAsTitle;
					// When TrySaveAsFilename returns false, nothing is saved and "" is returned so
					// the caller can detect it.
					if (_app.TrySaveAsFilename(fileName, filter, defaultFilterIndex, out savedAsTitle))
					{
						fileName = savedAsTitle;
						wb.SaveAs(fileName);
					}
					else
					{
						fileName = "";
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
			}
			return fileName;
		}

	}
}
