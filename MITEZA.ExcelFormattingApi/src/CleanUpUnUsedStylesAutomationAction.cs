/*
 * Removes unused styles from the active workbook by cleaning a copy of its file and opening that
 * copy in Excel. PreAutomationTasks collects the workbook and window. It stops the run when there
 * is no workbook, the no-undo warning is declined, there is no active window, Excel is in edit
 * mode, the workbook has no path, or its structure or any worksheet is protected. AutomationTask
 * copies the file and counts styles before and after XmlExcelStyleCleaner runs. It then opens the
 * copy with screen updating, alerts and automatic calculation turned off, restores them, and shows
 * the counts in a toast.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using MITEZA.ExcelAutomation;
using FENDALIO.Exceptions;
using MITEZA.ExcelFormatting;
using Logger = FENDALIO.Logging.Logger;
using FENDALIO.OfficeWrappers;
using MITEZA.Localization;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.ExcelFormattingApi
{
	public class CleanUpUnUsedStylesAutomationAction : OfficeAutomationAction
    {
		private ExcelAutomationContext _automationContext;
		protected Window _window;
		protected Workbook _workbook;

		
		private List<Style> usedStyles = new List<Style>();
		private List<Style> unusedCustomStyles = new List<Style>();

		public CleanUpUnUsedStylesAutomationAction(ExcelAutomationContext excelContext) : base("CleanUpUnUsedStyles", "PRODUCTIVITY", true, true, true, true, true, OfficeAutomationActionType.Excel)
		{
			this._automationContext = excelContext;
		}

		protected override void PreAutomationTasks()
		{
			base.PreAutomationTasks();

			// The workbook check comes before the warning prompt, so no prompt appears when there
			// is no workbook.
			if (!_automationContext.ExcelApplication.TryGetActiveWorkbook(out _workbook, false))
			{
				throw new NoActiveWorkbookException();
			}

			if (!_automationContext.PromptManager.WarnAboutNoUndo())
				throw new AutomationActionCanceledException();

			if (!_automationContext.ExcelApplication.TryGetActiveWindow(out _window))
				throw new NoActiveWindowException();

			// The caption is read here so that the protected-view exception below can name the
			// window.
			String windowCaption = _window.Caption;

			if (_automationContext.ExcelApplication.IsExcelEditMode)
				throw new ExcelInEditModeException();

			if (string.IsNullOrEmpty(_workbook.Path))
				throw new WorkbookNotSavedException(MITEZA.Localization.ResourceStrings.ExcelCleanUpUnsavedWorkbookError);

			bool protectedMode = false;
			// A protected structure skips the sheet scan; otherwise the loop stops at the first
			// protected sheet, and each sheet wrapper is disposed by its using.
			if (_workbook.ProtectStructure)
				protectedMode = true;
			else
			{
				using (Worksheets wss = _workbook.Worksheets)
				{
					foreach (Worksheet ws in wss)
					{
						using (ws)
						{
							if (ws.IsProtected)
							{
								protectedMode = true;
								break;
							}
						}
					}
				}
			}
			if (protectedMode == true)
			{
				throw new ExcelInProtectedViewModeException(windowCaption);
			}
		}

		protected override void AutomationTask()
		{
			//XML version
			CleanUpStylesViaXml(_workbook);
		}

		protected override void PostAutomationTasks()
		{
			base.PostAutomationTasks();
		}

		protected override void HandleExceptions(Exception e)
		{
			base.HandleExceptions(e);
		}

		/// <summary>
		/// The null checks cover the case where PreAutomationTasks threw before _workbook or
		/// _window was assigned.
		/// </summary>
		public override void CleanUp()
		{
			base.CleanUp();
			foreach (Style x in usedStyles)
				x?.Dispose();
            foreach (Style x in unusedCustomStyles)
                x?.Dispose();
            _workbook?.Dispose();
			_window?.Dispose();
	
		}

		private void CleanUpStylesViaXml(Workbook workbook)
		{
			// The original file is not cleaned. The work happens on the copy from MakeCopyOfFile,
			// and nothing here closes the original workbook.
			String originalFile = workbook.FullName;
			using(Application app = workbook.Application)
			{
				ProgressDialogueManager.Instance.RefreshAppHandle(app.Handle);
				ProgressDialogueManager.Instance.Start();
				ProgressDialogueManager.Instance.SetStatus(ResourceStrings.QuickKeys_CleanUpUnUsedStyles, ResourceStrings.QuickKeys_DuplicatingFile, "");

				app.ScreenUpdating = false;

				//create the xml style cleaner & make a copy of the file being cleaned
				XmlExcelStyleCleaner styleCleaner = new XmlExcelStyleCleaner();
				// Only the first and last cleanup flags are enabled for this run.
				styleCleaner.CleanUpsToRun(true, false, false, false, false, true);
				String newFile = styleCleaner.MakeCopyOfFile(originalFile);

				ProgressDialogueManager.Instance.SetStatus(ResourceStrings.QuickKeys_CleanUpUnUsedStyles, ResourceStrings.QuickKeys_FileDuplicatedCleanedFile, "");

				//save the styles count, then clean the style
				double stylesCountOriginal = styleCleaner.getStylesCount(newFile);
				styleCleaner.CleanFile(newFile);

				ProgressDialogueManager.Instance.SetStatus(ResourceStrings.QuickKeys_CleanUpUnUsedStyles, ResourceStrings.QuickKeys_OpeningCleanedFile, "");

				//save the styles count, then open the cleaned file
				double stylesCountCleaned = styleCleaner.getStylesCount(newFile);
				int stylesRemoved = (int)stylesCountOriginal - (int)stylesCountCleaned;
				// The current calculation mode is saved so the finally block can restore it;
				// Manual stops automatic recalculation while the copy opens.
				OfficeWrapperEnums.ExcelCalculation originalCalcValue = app.Calculation;
				app.DisplayAlerts = false;//This is here to prevent auto reload popups when opening the cleaned file.
				app.Calculation = OfficeWrapperEnums.ExcelCalculation.Manual;
				try
				{
					
					using (Workbooks wbs = app.Workbooks)
					{
						using(Workbook wb = wbs.Open(newFile))
						{
							using (Worksheets wss = wb.Worksheets)
							{
								// The wrapper's worksheet indexer is called with 0, and that sheet
								// is activated and selected together with the opened workbook.
								using (Worksheet ws = wss[0])
								{
									//set the active workbook and worksheet so the user's screen isn't disorientated.
									ProgressDialogueManager.Instance.SetStatus(ResourceStrings.QuickKeys_CleanUpUnUsedStyles, ResourceStrings.QuickKeys_ResettingExcelState, "");
									wb.Activate();
									ws.Activate();
									ws.Select(true);
								}
							}
						}
					}
				}
				catch
				{
					
				}
				finally
				{
					// ScreenUpdating and DisplayAlerts are set to true rather than their earlier
					// values, while calculation gets its saved value back.
					app.Calculation = originalCalcValue;
					app.ScreenUpdating = true;
					app.DisplayAlerts = true;//This resets this value to prevent potential error when the macro ends and a one time reset back to the default value is attempted.
					ProgressDialogueManager.Instance.Stop();
				}
				// For example, 85 removed and 35 remaining gives "85", the localized removed text,
				// "35", then the localized remaining text.
				ToastNotificationManager.Instance.Show(stylesRemoved.ToString() + ResourceStrings.QuickKeys_StylesRemoved + stylesCountCleaned.ToString() + ResourceStrings.QuickKeys_StylesRemaining, ToastNotificationType.ShowShort1Second);
		
			}

		}

	}
}
