/*
 * Snapshots Excel application settings and the function model's data-request flags, switches them
 * off for a bulk update, and later writes the snapshot back. Callers go through
 * CreateUpdateContext, so InitState captures the original values before BeginUpdate changes them.
 * IsAlive links the two halves: BeginUpdate sets it and restoring clears it, so a second
 * EndUpdate, or a Dispose after EndUpdate, does nothing. Both halves run through
 * InvokeOnMainThread.
 */
using System;
using WELRINIX.Clients.Office.Common.Remote;
using Microsoft.Office.Interop.Excel;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
	public partial class ExcelDocumentUpdateContext : RemoteObject, IOfficeDocumentUpdateContext, IDisposable
	{
		private ExcelDocumentUpdateContext(ExcelDocumentService documentService)
			: base(true)
		{
			this.documentService = documentService;
		}

		public static IOfficeDocumentUpdateContext CreateUpdateContext(ExcelDocumentService owner)
		{
			var ret = new ExcelDocumentUpdateContext(owner);
			// The snapshot has to be taken before any BeginUpdate; otherwise restoring would write
			// back the suppressed values.
			ret.InitState();
			return ret;
		}

		/// <summary>
		/// ExcelModel is read from the document service only once, on first use, and then reused.
		/// </summary>
		private ExcelModel ExcelModel => excelModel ?? (excelModel = documentService.ExcelModel);
		
		public void EndUpdate()
		{
			InnerEndUpdate();
		}

		public void BeginUpdate()
		{
			ExcelModel.InvokeOnMainThread(() =>
			{
				ExcelModel.FunctionModel.AllowDataRequests = false;
				ExcelModel.FunctionModel.AllowDataRequestsExceptLarge = AllowDataRequestsExceptLarge.Disabled;

				ExcelModel.Excel.Interactive = false;
				ExcelModel.Excel.Calculation = XlCalculation.xlCalculationManual;
				ExcelModel.Excel.Iteration = false;
				ExcelModel.Excel.ScreenUpdating = false;
				ExcelModel.Excel.DisplayAlerts = false;
				ExcelModel.Excel.EnableEvents = false;

				IsAlive = true;
			});
		}

		void InitState()
		{
			Interactive = ExcelModel.Excel.Interactive;
			AllowDataRequests = ExcelModel.FunctionModel.AllowDataRequests;
			AllowDataRequestsExceptLarge = ExcelModel.FunctionModel.AllowDataRequestsExceptLarge;
			Calculation = (int)ExcelModel.Excel.Calculation;
			Iteration = ExcelModel.Excel.Iteration;
			ScreenUpdating = ExcelModel.Excel.ScreenUpdating;
			DisplayAlerts = ExcelModel.Excel.DisplayAlerts;
			EnableEvents = ExcelModel.Excel.EnableEvents;
		}

		public bool InnerEndUpdate(bool suppressAssert = false)
		{
			// Checking here, before the main-thread call, lets an inactive context return false
			// without marshaling.
			var isAlive = IsAlive;

			if (!isAlive) return false;

			ExcelModel.InvokeOnMainThread(() =>
			{
				// IsAlive is read again on the main thread, so the method returns true only if
				// this call found the context active.
				isAlive = IsAlive;

				try
				{
					ExcelModel.Excel.EnableEvents = EnableEvents;
					ExcelModel.Excel.DisplayAlerts = DisplayAlerts;
					ExcelModel.Excel.ScreenUpdating = ScreenUpdating;
					ExcelModel.Excel.Iteration = Iteration;
					ExcelModel.Excel.Calculation = (XlCalculation)Calculation;

					ExcelModel.FunctionModel.AllowDataRequests = AllowDataRequests;
					ExcelModel.FunctionModel.AllowDataRequestsExceptLarge = AllowDataRequestsExceptLarge;

					ExcelModel.Excel.Interactive = Interactive;
					IsAlive = false;
				}
				catch (Exception)
				{
					throw;
				}
			});

			return isAlive;
		}

		public override void DisposeManaged()
		{
			// Restores the settings if the caller never called EndUpdate.
			InnerEndUpdate(true);
			base.DisposeManaged();
		}
	}
}
