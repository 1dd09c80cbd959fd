/*
 * Reports the row header, column header or both for one cell. PreAutomationTasks chooses the cell.
 * With no ContextParameters it takes the application's current selection and arranges for a toast.
 * Otherwise it wraps the interop Range passed in ContextParameters, and the result goes back
 * through the context. AutomationTask builds the message from _headerToGet and delivers it one of
 * those two ways. CleanUp clears the parameters and disposes the wrappers.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.Utilities.Helper;
using MITEZA.ExcelAutomation;

namespace MITEZA.ExcelFormattingApi
{
	public class AutomaticHeaderDetectionAutomationAction : OfficeAutomationAction
	{
		private ExcelAutomationContext thisContext;

		private readonly Application _app;
		private Selection selection;
		private Range range;
		private Cell singleCell;
		private string _headerToGet;
		private bool showToast;

		/// <summary>
		/// A null headerToGet asks for both headers, while "column" or "row" asks for one;
		/// showToast stays false until PreAutomationTasks picks a path.
		/// </summary>
		public AutomaticHeaderDetectionAutomationAction(ExcelAutomationContext context, string headerToGet = null) : base("AutomaticHeaderDetect", "AUDITING", true, true, true, true, true, OfficeAutomationActionType.Excel)
		{
			this._app = context.ExcelApplication;
			this._headerToGet = headerToGet;
			this.thisContext = context;
			this.showToast = false;
		}

		protected override void PreAutomationTasks()
		{
			base.PreAutomationTasks();
			// On this branch ContextParameters must be a Microsoft.Office.Interop.Excel.Range,
			// since the cast below throws InvalidCastException for any other object.
			if (thisContext.ContextParameters == null)
			{
				showToast = true;
				if (!this._app.TryGetSelection(out selection))
					throw new NoSelectionException(MITEZA.Localization.ResourceStrings.QuickKeys_NoSelection);

				if (!selection.TryGetRange(out range))
					throw new NotCellTypeException(MITEZA.Localization.ResourceStrings.QuickKeys_CurrentSelectionOutOfRange);
			}
			else
			{
				showToast = false;
				this.range = Range.CreateWrapper((Microsoft.Office.Interop.Excel.Range)thisContext.ContextParameters);
			}
			// Both paths reject multi-cell ranges, so AutomationTask can rely on singleCell being
			// set.
			if (!range.IsRangeASingleCell)
				throw new NotASingleCellException(MITEZA.Localization.ResourceStrings.QuickKeys_RangeNotASingleCell);
			singleCell = range.SingleCell;
		}

		protected override void AutomationTask()
		{
			string message = "";
			// The comparisons are case-sensitive, so any value other than null, "column" or "row"
			// leaves message as "", and that empty message is still shown or returned.
			if (_headerToGet == null)
			{
				message = GetRowAndColumnHeader(singleCell);
			}
			else if (_headerToGet.Equals("column"))
			{
				message = GetColumnHeader(singleCell);
			}
			else if (_headerToGet.Equals("row"))
			{
				message = GetRowHeader(singleCell);
			}
			
			if (showToast)
			{
				ToastNotificationManager.Instance.Show(message, ToastNotificationType.ShowShort1Second);
			}
			else
			{
				thisContext.ReturnData = message;
			}
		}

		public override void CleanUp()
		{
			// Clearing ContextParameters makes the next run on this context fall back to the
			// selection path unless a caller sets parameters again.
			thisContext.ContextParameters = null;
			// The null checks cover runs where PreAutomationTasks threw before assignment, and the
			// parameter path, which never sets selection.
			singleCell?.Dispose();
			range?.Dispose();
			selection?.Dispose();
		}

		private string GetRowAndColumnHeader(Cell cell)
		{
			// For example, the message reads "RowHeader:<row header> ColumnHeader:<column
			// header>", with each part taken from the Cell wrapper.
			return $"RowHeader:{cell.GetRowHeader()} ColumnHeader:{cell.GetColumnHeader()}";
		}

		private string GetRowHeader(Cell cell)
		{
			return $"RowHeader:{cell.GetRowHeader()}";
		}

		private string GetColumnHeader(Cell cell)
		{
			return $"ColumnHeader:{cell.GetColumnHeader()}";
		}
	}
}
