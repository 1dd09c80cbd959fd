/*
 * Closes an open workbook, runs XmlExcelStyleCleaner on its file, then reopens the file in a new
 * Excel process. Clean sets the order. It starts the progress dialog, then CloseWorkbook saves and
 * closes the workbook whose full name matches. AppDomainIsValid then probes isolated storage, and
 * the cleaner runs only if both steps succeed; otherwise a toast reports the closing error. The
 * file is reopened even when cleaning was skipped or failed. Afterwards the undo manager is
 * reinitialised when the registry and core settings both call for the quick keys.
 */
using System;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using numberingScheme = FENDALIO.Utilities.Helper.RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum;
using System.Reflection;
using System.Security;
using System.Security.Policy;
using System.Threading;
using MITEZA.ExcelFormatting;
using MITEZA.ExcelFormattingUi;
using MITEZA.ExcelUndoCustom;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;

namespace MITEZA.ExcelFormattingApi
{
	public class CleanUpHelper
	{
		protected Application _excelApplication;
		protected Window _window;
		protected Workbook _workbook;

		protected bool _cleanNamedRanges;
		protected bool _cleanStyles;
		protected bool _cleanUsedRanges;

		protected string _fileName;

		/// <summary>
		/// fullFilePathOfWorkbook is compared with Workbook.FullName using string.Equals, which is
		/// case-sensitive, so it must match that name exactly.
		/// </summary>
		public CleanUpHelper(Application app, bool cleanNamedranges, bool cleanStyles, bool cleanUsedRanges, string fullFilePathOfWorkbook)
		{
			_cleanNamedRanges = cleanNamedranges;
			_cleanStyles = cleanStyles;
			_cleanUsedRanges = cleanUsedRanges;
			_excelApplication = app;
			_fileName = fullFilePathOfWorkbook;
		}

		public void Clean()
		{
			ProgressDialogueManager.Instance.RefreshAppHandle(_excelApplication.Handle);
			try
			{
				ProgressDialogueManager.Instance.Start();
				ProgressDialogueManager.Instance.SetStatus(ResourceStrings.QuickKeys_CleanUpUnUsedStyles, "", "");

				bool workbookClosed = CloseWorkbook(_fileName);
				// The && short-circuits, so the app-domain probe runs only after the workbook has
				// been closed.
				bool isValidDomain = workbookClosed && AppDomainIsValid();

				//do cleanUps
				if (workbookClosed && isValidDomain)
				{
					RunXmlStyleCleaner(_fileName);
				}
				else
				{
					ToastNotificationManager.Instance.Show(ResourceStrings.Excel_CleanUpTool_ErrorClosingWorkbook, ToastNotificationType.ShowShort1Second);
				}
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
				ToastNotificationManager.Instance.Show(ResourceStrings.OfficeTools_GeneralErrorMessage, ToastNotificationType.ShowShort1Second);
			}
			finally
			{
				ProgressDialogueManager.Instance.Stop();
			}

			// This call sits outside the try, so it runs whether or not the clean succeeded, and
			// an exception from Process.Start propagates out of Clean.
			OpenWorkbook(_fileName);
			//enable undo manager if needed
			bool quickKeyUndoNeedsReinit = RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel == numberingScheme.UseFENDALIOQuickKeys;
			bool fendalioQuickKeysAreEnabled = CoreSettings.Instance.EnableFENDALIOQuickKeys == true;
			if (quickKeyUndoNeedsReinit && fendalioQuickKeysAreEnabled)
			{
				// Dispose followed by Initialize rebinds the singleton undo tracking to this
				// application instance.
				UndoEventManager.Instance.Dispose();
				UndoEventManager.Instance.Initialize(_excelApplication);
			}
		}

		private void RunXmlStyleCleaner(string fileName)
		{
			XmlExcelStyleCleaner xmlCleaner = new XmlExcelStyleCleaner();
			// The flags go in a different order from the constructor's: styles, used ranges, named
			// ranges, two fixed false values, then used ranges again.
			xmlCleaner.CleanUpsToRun(_cleanStyles, _cleanUsedRanges, _cleanNamedRanges, false, false, _cleanUsedRanges);
			xmlCleaner.CleanFile(fileName);
		}

		private bool CloseWorkbook(string fileName)
		{
			using (Workbooks wbs = _excelApplication.Workbooks)
			{
				foreach (Workbook wb in wbs)
				{
					// The using disposes every workbook wrapper it visits, and returning from
					// inside still disposes both wb and wbs.
					using (wb)
					{
						if (wb.FullName.Equals(fileName))
						{
							// Close(true) saves pending changes, so the cleaner reads the latest
							// contents from disk.
							wb.Close(true);
							return true;
						}
					}
				}
			}
			// Reached when no open workbook has that exact full name, which makes Clean skip the
			// cleaner.
			return false;
		}

		private void OpenWorkbook(string fileName)
		{
			//this needs the app we just closed so it must be done through the os
			ProcessStartInfo processStartInfo = new ProcessStartInfo { FileName = "Excel.exe", Arguments = "\"" + fileName + "\"" };
			Process.Start(processStartInfo);
		}

		private bool AppDomainIsValid()
		{
			//test app domain
			try
			{
				// The store is requested only as a probe, and the returned object is discarded.
				IsolatedStorageFile.GetUserStoreForDomain();
			}
			catch (Exception ex)
			{
				Logger.Default.Error("Unable to get app domain: " + ex);
				//replace app domain
				try
				{
					// On failure, evidence for the MyComputer zone is written into the current
					// AppDomain's non-public _SecurityIdentity field via reflection. If that field
					// is absent, GetField returns null and SetValue throws, which the inner catch
					// turns into false.
					Evidence e = new Evidence();
					e.AddHostEvidence(new Zone(System.Security.SecurityZone.MyComputer));
					AppDomain appDomain = Thread.GetDomain();
					appDomain.GetType().GetField("_SecurityIdentity", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(appDomain, e);
				}
				catch (Exception ex2)
				{
					Logger.Default.Error("Unable to replace app domain: " + ex2);
					//end this operation since we cannot write the file
					return false;
				}
			}

			try
			{
				// This second probe runs on both paths, so true means isolated storage worked with
				// or without the replacement.
				IsolatedStorageFile.GetUserStoreForDomain();
			}
			catch (Exception ex)
			{
				Logger.Default.Error("Unable to get valid app domain after replace: " + ex);
				//end this operation since we cannot write the file
				return false;
			}
			return true;
		}

	}
}
