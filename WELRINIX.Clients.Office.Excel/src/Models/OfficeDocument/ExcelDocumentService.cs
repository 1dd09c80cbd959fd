using Microsoft.Office.Core;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Threading;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.OnlineStorage;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.ServiceProxies;
using WELRINIX.Clients.Office.Common.Storage;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Services.Common.Client.Json;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
	using Excel = Microsoft.Office.Interop.Excel;

	/// <summary>The service property returned from model.Office.Application.DocumentService.</summary>
	public partial class ExcelDocumentService : RemoteObject, IOfficeDocumentService, IOfficeDocumentExportService {

		#region Constructors...

		public ExcelDocumentService(ReferenceCountingProvider<OfficeModel> officeModelProvider, OnlineStorageClientService onlineStorageClientService)
			: base(true) {

			this.officeModelProvider = officeModelProvider;
			this.onlineStorageClientService = onlineStorageClientService;
		}
		#endregion

		#region Properties...

		public IOfficeDocumentCell ActiveCell {
			get {
				try {
					return new ExcelDocumentCell(this.ExcelModel.Excel.ActiveCell);
				} catch (Exception exception) {
					exception.HandleException();
					throw;
				}
			}
		}

		public IOfficeApplication Application {
			get {
				try {
					return new ExcelApplication(this.ExcelModel.Excel);
				} catch (Exception exception) {
					exception.HandleException();
					throw;
				}
			}
		}

		public IOfficeDocumentSheet GetNewWorksheet {
			get {
				try {
					dynamic sheets = this.ExcelModel.Excel.Worksheets;
					return new ExcelDocumentSheet(sheets.Add());
				} catch (Exception exception) {
					exception.HandleException();
					throw;
				}
			}
		}

		/// <summary>Determines if Excel's edit mode is currently enabled.</summary>
		/// <returns>True if edit mode, false otherwise.</returns>
		public bool EditModeEnabled {
			get {
				try {
					var cbr = this.Excel.CommandBars["Worksheet Menu Bar"].FindControl((int) MsoControlType.msoControlButton, 18, Type.Missing, Type.Missing, true);
					if (cbr != null)
						return !cbr.Enabled;

					return false;
				} catch (Exception exception) {
					exception.HandleException();
					throw;
				}
			}
		}

		/// <summary>Direct reference to Excel application</summary>
		internal Excel.Application Excel {
			get {
				return (this.ExcelModel == null) ? null : this.ExcelModel.Excel;
			}
		}

		/// <summary>Internal reference to current Excel model</summary>
		internal ExcelModel ExcelModel {
			get {
				return (ExcelModel) this.officeModelProvider.Peek();
			}
		}

		/// <summary>When true selections are being suspended (counter is greater than 0).</summary>
		private bool IsCellSelectionSuspended {
			get {
				return this.suspendCellSelectionCount > 0;
			}
		}
		#endregion

		/// <summary>
		/// Autosize Columns
		/// </summary>
		public void AutoSizeColumns() {
			try {
				this.ExcelModel.EnableAutoSizeColumns();
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}
		}

		/// <summary>Converts MELMEFEN functions to values based on the provided options.</summary>
		/// <param name="options">Options used to specify which functions are converted</param>		
		public bool ConvertFunctions(ConvertFunctionOptions options) {
			Exception exception = null;
			bool result = false;
			// The Excel calls are made on the main thread; any exception is kept and rethrown
			// after the call returns.
			this.ExcelModel.InvokeOnMainThread(() => {
				try {
					object scope;
					FunctionConversionMode modeEnum;
					this.ResolveConvertOptions(options, out scope, out modeEnum);
					result = this.ExcelModel.ConvertFunctions(modeEnum, scope);
				} catch (Exception ex) {
					exception = ex;
					ex.HandleException();
				}
			});

			if (exception != null) {
				throw exception;
			}

			return result;
		}

		/// <summary>Converts MELMEFEN functions to values based on the provided options.</summary>
		/// <param name="options">Options used to specify which functions are converted</param>	
		public bool MELMEFENConvertFunctions(string options) {
			Exception exception = null;
			bool result = false;
			// The work runs on the main thread; an exception there is logged, kept and rethrown
			// here, because it cannot leave the delegate directly.
			this.ExcelModel.InvokeOnMainThread(() => {
				try {
					object scope;
					ConvertFunctionOptions convertFunctionOptions = JsonUtilities.ParseJson<ConvertFunctionOptions>(options);
					FunctionConversionMode modeEnum;
					this.ResolveConvertOptions(convertFunctionOptions, out scope, out modeEnum);

					// Unlike ConvertFunctions, this path replaces the formulas here rather than
					// calling the model's conversion, and the parsed mode is not used.
					this.FilterMELMEFENFormulas(scope, modeEnum, convertFunctionOptions);

					// The result is true whenever no exception was raised, even if no cell held a
					// "=melmefen" formula.
					result = true;
				} catch (Exception ex) {
					exception = ex;
					ex.HandleException();
				}
			});
			if (exception != null) {
				throw exception;
			}
			return result;
		}

		/// <summary>Replaces MELMEFEN formulas with their values in the active sheet, the workbook or the selection.</summary>
		/// <param name="range">Resolved scope object.</param>
		/// <param name="modeEnum">Resolved conversion mode.</param>
		/// <param name="options">Options holding the requested scope.</param>
		/// <returns>True once the formulas are cleared.</returns>
		private bool FilterMELMEFENFormulas(object range, FunctionConversionMode modeEnum, ConvertFunctionOptions options) {
			//Unlink sheet
			if (string.Equals(options.Scope, FunctionConversionScope.ActiveSheet.ToString(), StringComparison.InvariantCultureIgnoreCase)) {
				Excel.Worksheet activeSheetWorksheet = range as Excel.Worksheet;
				// The range runs from A1 to the last used cell, so a sheet whose used area starts
				// at C5 is still scanned from A1.
				Excel.Range requestSheet = activeSheetWorksheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing);
				this.ClearFormulaContent(activeSheetWorksheet.Range["A1", requestSheet]);
				return true;
			} else if (string.Equals(options.Scope, FunctionConversionScope.Workbook.ToString(), StringComparison.InvariantCultureIgnoreCase)) {
				Excel.Workbook activeWorkBook = range as Excel.Workbook;
				foreach (Excel.Worksheet item in activeWorkBook.Worksheets) {
					Excel.Range requestSheet = item.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing);
					this.ClearFormulaContent(item.Range["A1", requestSheet]);
				}
				return true;
			} else { //Stricktly Selection
				var selectionRange = range as Excel.Range;
				this.ClearFormulaContent(selectionRange);
				return true;
			}
		}

		private void ClearFormulaContent(Excel.Range request) {
			if (request != null) {
				foreach (Excel.Range sheet in request) {
					// Only cells whose formula begins with "=melmefen" (any case) are replaced; every
					// other formula in the range is left as it is.
					if (Convert.ToString(sheet.Formula).StartsWith("=melmefen", StringComparison.InvariantCultureIgnoreCase)) {
						// The value is read before the formula is cleared, because clearing the
						// formula also clears the shown result.
						var value = sheet.Value2;
						sheet.Formula = string.Empty;
						sheet.Value2 = value;
					}
				}
			}

		}

		public IOfficeDocumentUpdateContext CreateUpdateContext() {
			try {
				return ExcelDocumentUpdateContext.CreateUpdateContext(this);
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}
		}

		public bool DeleteWorkbookCache() {
			if (this.ExcelModel.Excel.Sheets != null) {
				foreach (var item in this.ExcelModel.Excel.Sheets) {
					var sheet = item as Excel.Worksheet;
					// Only worksheets named exactly "__snloffice" are deleted; the name comparison
					// is case-sensitive.
					if (sheet != null && sheet.Name.Equals("__snloffice")) {
						// A very hidden sheet is made hidden first before it is deleted.
						if (sheet.Visible == XlSheetVisibility.xlSheetVeryHidden) {
							sheet.Visible = XlSheetVisibility.xlSheetHidden;
						}
						sheet.Delete();
					}
				}
			}
			return true;
		}

		public override void DisposeManaged() {
			// Selection mode is turned off before the base disposal runs.
			this.EnableCellSelectionMode(false, false, false);
			base.DisposeManaged();
		}

		/// <summary>Unmanaged disposal.  Releases unmanaged references safely.</summary>
		public override void DisposeUnmanaged() {

			// The selected range holds a COM reference, so it is released and set to null on
			// disposal.
			if (this.SelectedRange != null) {
				CommonUtilities.SafeReleaseComObject(this.SelectedRange);
				this.SelectedRange = null;
			}

			base.DisposeUnmanaged();
		}

		/// <summary>Attempts to estimate the net cost of calling the convert functions method.</summary>
		/// <param name="options">Options used to calculate the cost</param>
		/// <returns>Cost</returns>
		public int EstimateConvertFunctionsCost(ConvertFunctionOptions options) {
			Exception exception = null;
			int cost = 0;
			this.ExcelModel.InvokeOnMainThread(() => {
				try {
					object scope;
					FunctionConversionMode modeEnum;
					this.ResolveConvertOptions(options, out scope, out modeEnum);
					cost = this.ExcelModel.EstimateConvertFunctionCost(modeEnum, scope);
				} catch (Exception ex) {
					exception = ex;
					ex.HandleException();
				}
			});

			if (exception != null) {
				throw exception;
			}

			return cost;
		}

		/// <summary>Exports data from active range.</summary>
		/// <param name="dataItems">Options used to determine export information including the range</param>	
		/// <returns>Exporting results</returns>		
		public IOfficeDocumentExportResults ExportData(ExportDataItems dataItems) {
			try {
				IOfficeDocumentExportResults results = null;
				Exception exception = null;
				this.ExcelModel.InvokeOnMainThread(() => {
					try {
						Excel.Worksheet activeWorksheet = this.ExcelModel.Excel.ActiveSheet as Excel.Worksheet;
						results = ExcelDocumentExportUtilities.ExportData(activeWorksheet, dataItems);
					} catch (Exception exportException) {
						exception = exportException;
					}
				});
				if (exception != null) {
					throw exception;
				}
				return results;
			} catch (Exception exception) {
				exception.HandleException(true);
				throw;
			}
		}

		/// <summary>Determines if the data export range has any values.</summary>
		/// <param name="dataItems">Options used to determine export information including the range.</param>
		/// <returns>True if range has visible values, false otherwise.</returns>
		public bool ExportDataRangeHasValues(ExportDataItems dataItems) {
			try {
				bool results = false;
				Exception exception = null;
				this.ExcelModel.InvokeOnMainThread(() => {
					try {
						var application = this.ExcelModel.Excel;
						Excel.Worksheet activeWorksheet = application.ActiveSheet as Excel.Worksheet;
						Excel.WorksheetFunction workSheetFunction = application.WorksheetFunction;
						results = ExcelDocumentExportUtilities.ExportDataRangeHasValues(activeWorksheet, workSheetFunction, dataItems);
					} catch (Exception exportException) {
						exception = exportException;
					}
				});

				if (exception != null) {
					throw exception;
				}

				return results;
			} catch (Exception exception) {
				exception.HandleException(true);
				throw;
			}
		}

		/// <summary>Gets the audit data function request descriptor.</summary>
		/// <param name="siteAddress">The audit data function request descriptor.</param>
		/// <returns>Audit data request descriptor.</returns>
		public AuditDataFunctionRequestDescriptor GetAuditDataFunctionRequestDescriptor(string siteAddress) {

			AuditDataFunctionRequestDescriptor descriptor = new AuditDataFunctionRequestDescriptor();

			Exception errorException = null;

			Excel.Range range = this.application.Range[siteAddress];

			this.ExcelModel.GetAuditArguments(range, (object[] auditDataArguments) => {
				try {
					// A null result leaves the descriptor empty, with no parameters and a dispatch
					// id of zero.
					if (auditDataArguments == null) {
						return;
					}

					// The first argument is the function's dispatch id and the rest are its
					// parameters, so a result of four items gives three parameters.
					object[] parameters = new object[auditDataArguments.Length - 1];
					Array.Copy(auditDataArguments, 1, parameters, 0, auditDataArguments.Length - 1);
					descriptor.Parameters = parameters;

					descriptor.FunctionDispId = (int) auditDataArguments[0];
				} catch (Exception exception) {
					errorException = exception;
					exception.HandleException();
				}
			});

			if (errorException != null) {
				throw errorException;
			}

			return descriptor;
		}

		/// <summary>Gets the queries for the document.</summary>
		/// <returns>Document queries.</returns>
		public IOfficeDocumentQueries GetDocumentQueries() {
			try {
				IOfficeDocumentQueries queries = null;
				// The query list is set inside the callback, so null is returned if the callback
				// is never run.
				this.ExcelModel.ScanQueryFunctions((object[] scanResults) => {
					Excel.Application application = this.Excel;
					ProductQueryServiceClientFactory productQueryServiceClientFactory = this.ExcelModel.ProductQueryServiceClientFactory;
					Excel.Workbook activeWorkbook = application.ActiveWorkbook;
					queries = new ExcelDocumentQueries(this.officeModelProvider, productQueryServiceClientFactory, this.onlineStorageClientService, activeWorkbook.FullName, scanResults);

				});
				return queries;
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}
		}

		/// <summary>Gets the embedded query provider for the document.</summary>
		/// <returns>Embedded query provider.</returns>
		public IOfficeDocumentEmbeddedQueryProvider GetEmbeddedQueryProvider() {
			try {
				Excel.Workbook activeWorkbook = this.Excel.ActiveWorkbook;
				return new ExcelDocumentEmbeddedQueryProvider(this.officeModelProvider, activeWorkbook.FullName);
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}
		}

		/// <summary>Validates the supplied cell address using Excel validation logic and then goes to the cell if found valid.</summary>
		/// <param name="cellAddress">Cell address to validate and display if valid.</param>
		/// <returns>True if valid, false otherwise.</returns>
		public bool ValidateAndGoToCell(string cellAddress) {
			try {
				Exception exception = null;
				this.ExcelModel.InvokeOnMainThread(() => {
					try {
						var application = this.ExcelModel.Excel;
						Excel.Range range = null;
						// A comma-separated address is joined into one multi-area range; for
						// "A1,C3" the result is the union of A1 and C3.
						var addresses = cellAddress.Split(',');
						if (addresses.Length == 1) {
							range = application.Range[cellAddress];
						} else {
							range = application.Range[addresses[0]];

							for (int i = 1; i < addresses.Length; i++) {
								Excel.Range areaRange = application.Range[addresses[i]];

								if (areaRange != null) {
									range = application.Union(range, areaRange);
								}
							}
						}

						// If the range is already on screen in the active sheet it is only
						// selected, so the view does not scroll.
						if (range.Worksheet.Index == application.ActiveWindow.VisibleRange.Worksheet.Index
							&& application.Intersect(range, application.ActiveWindow.VisibleRange) != null) {
							range.Select();
						} else {

							// The offsets stop at the first row and column: a cell in row 2 gets a
							// row offset of -1, and a cell in row 10 gets -2.
							int rowOffset = -Math.Min(range.Row - 1, 2);
							int columnOffset = -Math.Min(range.Column - 1, 2);

							// NOTE: The goto positions will be with 2 rows and 2 columns of space 
							// to the top left of the cursor if available (so the user doesn't have to scroll back)...
							application.Goto(range.Offset[rowOffset, columnOffset], true);
							range.Select();
						}
					} catch (Exception validateException) {
						exception = validateException;
					}
				});
				if (exception != null) {
					throw exception;
				}
			} catch (Exception exception) {
				exception.HandleException();
				return false;
			}

			return true;
		}

		/// <summary>Works as GoToCell. You can use it in OfficeWorkbookTransaction's property "after exec" in order to show the results based on the user sheet and some important MELMEFENFormulas of our client's models.</summary>
		/// <param name="cellAddress">Desinated cell</param>
		public void GoToCell(string cellAddress) {
			this.ValidateAndGoToCell(cellAddress);
		}

		/// <summary>Based on empty sheetName, it looks if valid address exists into current sheet.
		/// Else looks into designated sheet if desigated address is valid. If both valid, calls goto function.</summary>
		/// <param name="fullCellAddress">Designated Address, It may contain sheetName!</param>
		public bool ValidateCellAndSheetAndSelectCell(string fullCellAddress) {
			try {
				// The first character is always dropped, so the address is expected to start with
				// a prefix such as "=": "=Sheet1!A1" becomes "Sheet1!A1".
				var localFullCellAddress = fullCellAddress.Substring(1, fullCellAddress.Length - 1);
				var sheetName = "";
				var cellAddress = "";
				var sheetFound = false;

				Exception exception = null;
				if (localFullCellAddress.Contains("!")) {
					sheetName = localFullCellAddress.Split('!')[0];
					if (sheetName.Length > 1 && sheetName.StartsWith("'") && sheetName.EndsWith("'")) {
						sheetName = sheetName.Substring(1, sheetName.Length - 2).Replace("''", "'");
					}
					this.ExcelModel.InvokeOnMainThread(() => {
						try {
							var application = this.ExcelModel.Excel;
							//workaround to handle keyboard not function after edit a cell
							application.Sheets.Select();
							foreach (Excel.Worksheet excelWorksheet in application.Worksheets) {
								// Sheet names are compared without regard to case.
								if (sheetName.ToUpper() == excelWorksheet.Name.ToUpper()) {
									sheetFound = true;
									excelWorksheet.Select();
									cellAddress = localFullCellAddress.Split('!')[1];
									// The result of this call is not checked, so a bad cell
									// address on a sheet that exists still makes this method
									// return true.
									this.ValidateAndGoToCell(cellAddress.ToUpper());
									break;
								}
							}
							if (!sheetFound) {
								// This exception is caught just below and only makes the method
								// return false.
								throw new Exception("No Sheet with searched name found");
							}
						} catch (Exception ex) {
							exception = ex;
						}
					});
				} else {
					cellAddress = localFullCellAddress;
					return this.ValidateAndGoToCell(cellAddress);
				}

				if (exception != null) {
					return false;
				}
			} catch {
				return false;
			}

			return true;
		}

		/// <summary>Inserts a button at the active cell location.</summary>
		/// <param name="buttonOptions">Options specifying the button to be inserted.</param>
		public void InsertButton(ButtonOptions buttonOptions) {

			try {
				if (Excel == null) {
					return;
				}

				Excel.Worksheet activeSheet = Excel.ActiveSheet as Excel.Worksheet;

				Excel.Range activeRange = Excel.ActiveCell;

				if (activeSheet == null || activeRange == null) {
					return;
				}

				dynamic buttons = activeSheet.Buttons();
				// The button is placed at the top-left corner of the active cell, first at the
				// minimum size.
				dynamic button = buttons.Add(activeRange.Left, activeRange.Top, buttonOptions.MinimumWidth, buttonOptions.MinimumHeight);

				button.OnAction = buttonOptions.OnAction;
				button.Text = buttonOptions.Text;

				// AutoSize is turned on to measure the natural size and then off again, so the
				// button can be grown to the minimum width and height without resizing again.
				if (buttonOptions.AutoSize) {
					button.AutoSize = true;
					int width = (int) button.Width;
					int height = (int) button.Height;
					button.AutoSize = false;

					if (width < buttonOptions.MinimumWidth) {
						button.Width = buttonOptions.MinimumWidth;
					}

					if (height < buttonOptions.MinimumHeight) {
						button.Height = buttonOptions.MinimumHeight;
					}
				}
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}
		}

		/// <summary>Merges the supplied results together.</summary>
		/// <param name="resultsEnum">Results to merge.</param>
		/// <param name="joinRanges">True when ranges should be union-ed.</param>
		/// <returns>Merged results.</returns>
		public IOfficeDocumentExportResults MergeResults(IEnumerable<IOfficeDocumentExportResults> resultsEnum, bool joinRanges = false) {
			try {
				var results = new List<ExcelDocumentExportResults>();
				// Results that are not ExcelDocumentExportResults are dropped silently.
				foreach (var item in resultsEnum) {
					var exportResult = item as ExcelDocumentExportResults;
					if (exportResult != null) {
						results.Add(exportResult);
					}
				}

				return new ExcelDocumentExportResults(results, joinRanges);
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}
		}

		/// <summary>Refreshes MELMEFEN functions within the specified refresh scope (usually not committed, "as-is" method.</summary>
		/// <param name="scope">Scope used when refreshing functions</param>	
		public void RefreshFunctions(OfficeScope scope) {

			try {
				this.ExcelModel.RefreshFunctions(scope);
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}

			// Memory is compacted in the background only after a refresh that did not throw.
			Task.Run(() => {
				CommonUtilities.CompactMemory();
			}).HandleExceptions();
		}

		/// <summary>Refreshes MELMEFEN functions within the specified refresh scope (usually committed).</summary>
		/// <param name="scope">Scope used when refreshing functions</param>	
		public void RefreshFunctionsCommitted(OfficeScope scope) {
			try {
				this.ExcelModel.RefreshFunctions2(scope, true);
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}
		}

		/// <summary>Sets range visibility for the specified cell address.</summary>
		/// <param name="cellAddress">Cell address (ex: A1:C1) to set the visibility on.</param>
		/// <param name="visible">True to show the sheet, false to hide it.</param>
		public void SetVisible(string cellAddress, bool visible) {
			try {
				Exception exception = null;
				this.ExcelModel.InvokeOnMainThread(() => {
					try {
						var application = this.ExcelModel.Excel;
						Excel.Range range = null;
						var addresses = cellAddress.Split(',');
						// Only the first address of a comma-separated list is used; the whole
						// worksheet holding it is shown or hidden, not the range.
						if (addresses.Length == 1) {
							range = application.Range[cellAddress];
						} else {
							range = application.Range[addresses[0]];
						}

						range.Worksheet.Visible = visible ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden;
					} catch (Exception validateException) {
						exception = validateException;
					}
				});

				if (exception != null) {
					throw exception;
				}
			} catch (Exception exception) {
				exception.HandleException();
			}
		}

		/// <summary>Copies the active cell's formula to the active cell of a newly added worksheet.</summary>
		/// <returns>The cell that received the formula.</returns>
		public IOfficeDocumentCell CopyFormulaToNewWorkSheet() {

			// The formula is read before the new sheet is added, because adding the sheet changes
			// the active cell.
			var formula = this.ActiveCell.Formula;
			// Reading this property adds a worksheet, which then becomes active.
			_ = this.GetNewWorksheet;
			IOfficeDocumentCell newCell = this.ActiveCell;
			newCell.Formula = formula;
			return newCell;

		}

		public bool IsCIQSCREENFormula(IOfficeDocumentCell _originalCell) {
			var isMelmefenScreenFormula = false;
			try {
				string formula = _originalCell.Formula as string;
				if (!String.IsNullOrEmpty(formula)) {
					isMelmefenScreenFormula = formula.StartsWith("=ciqscreen", StringComparison.InvariantCultureIgnoreCase);
				}
			} catch {
				//Usually cannot be compared for multiple cell selection
			}
			return isMelmefenScreenFormula;
		}

		public void UnlinkMELMEFENFormulas(string type) {
			// The menu id is compared in lower case; an unknown id does nothing.
			switch (type.ToLower()) {
				case ("menuunlinkdatacell"):
					this.UnlinkSelection();
					break;
				case ("menuunlinkdatasheet"):
					this.UnlinkWorksheet();
					break;
				case ("menuunlinkdatawb"):
					this.UnlinkWorkbook();
					break;
				default:
					break;
			}
		}

		private void UnlinkSelection() {
			Excel.Range range = this.Excel.Selection;
			// The scope is given as a quoted sheet-qualified address, and the "$" signs are then
			// removed, so "'Data'!$A$1:$B$2" becomes "'Data'!A1:B2".
			var request = "{\"mode\":\"values\",\"scope\":\"='" + range.Worksheet.Name + "'!" + range.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1] + "\"}";
			request = request.Replace("$", string.Empty);
			this.MELMEFENConvertFunctions(request);
		}

		private void UnlinkWorksheet() {
			var request = "{\"mode\":\"values\",\"scope\":\"activeSheet\"}";
			this.MELMEFENConvertFunctions(request);
		}

		private void UnlinkWorkbook() {
			var request = "{\"mode\":\"values\",\"scope\":\"workbook\"}";
			this.MELMEFENConvertFunctions(request);
		}

		/// <summary>Suspends selection changes until the disposable is disposed.</summary>
		public IDisposable SuspendCellSelections() {

			try {
				return new SuspendCellSelectionDisposable(this);
			} catch (Exception exception) {
				exception.HandleException();
				throw;
			}
		}

		/// <summary>Indictor whether the Cell is visible or not.</summary>
		/// <param name="cellAddress">Address of cell(ex:A1:C1) Comma seperated for multiple cell.</param>
		/// <returns>a boolean value . return true if visible otherwise (sheet is hidden) return false.</returns>
		public bool Visible(string cellAddress) {

			try {
				Exception exception = null;
				Excel.XlSheetVisibility sheetVisible = XlSheetVisibility.xlSheetVisible;
				try {
					var application = this.ExcelModel.Excel;
					Excel.Range range = null;
					var addresses = cellAddress.Split(',');
					if (addresses.Length == 1) {
						range = application.Range[cellAddress];
					} else {
						range = application.Range[addresses[0]];
					}
					sheetVisible = range.Worksheet.Visible;
				} catch (Exception validateException) {
					exception = validateException;
					// An address that cannot be resolved is reported as visible.
					return true;
				}

				if (exception != null) {
					throw exception;
				}
				// A sheet that is hidden or very hidden is reported as not visible.
				return sheetVisible == XlSheetVisibility.xlSheetVisible ? true : false;
			} catch (Exception exception) {
				exception.HandleException();
				return true;
			}
		}

		#region Implementation...

		#region Cell selection functionality...

		/// <summary>Used to disable cell selection notifications; when disposed, selection notifications are enabled again.</summary>
		private partial class SuspendCellSelectionDisposable : IDisposable {

			public SuspendCellSelectionDisposable(ExcelDocumentService service) {
				this.service = service;
				// The counter is raised when the object is made and lowered once on dispose or
				// finalize, so suspensions can be nested.
				this.service.InnerSuspendCellSelectionCount();
			}

			~SuspendCellSelectionDisposable() {
				this.Dispose(false);
			}

			public void Dispose() {
				this.Dispose(true);
			}

			private void Dispose(bool disposing) {
				// The flag keeps a second dispose from lowering the shared counter twice.
				if (this.disposed)
					return;

				this.service.InnerResumeCellSelectionCount();
				if (disposing) {
					GC.SuppressFinalize(this);
				}

				this.disposed = true;
			}
		}

		/// <summary>
		/// Resume cell selection notifications or namely not notify on cell selection state changed.
		/// </summary>
		private void InnerResumeCellSelectionCount() {
			this.suspendCellSelectionCount--;
		}

		/// <summary>
		/// Suspends cell selection notifications or namely not notify on cell selection state changed.
		/// </summary>
		private void InnerSuspendCellSelectionCount() {
			this.suspendCellSelectionCount++;
		}

		/// <summary>Called on a tick at a specified interval so that cell location change alerts don't flood the system.</summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void OnSelectionChangedTick(object sender, EventArgs e) {
			// The timer is stopped on each tick, so each burst of selection changes is published
			// only once.
			this.cellSelectionTimer.Enabled = false;
			// While suspended, the pending selection is not published when the timer fires.
			if (this.selection != null && !this.IsCellSelectionSuspended) {
				this.ExcelModel.OfficeStateFolder["selection"] = JsonUtilities.ToJson(this.selection, true, false);
			}
		}

		/// <summary>Called when the active worksheet is changed.</summary>
		/// <param name="sheet">Activated sheet.</param>
		private void OnSheetActivate(object sheet) {
			this.SetSelectedSite(this.Excel.ActiveCell);
		}

		/// <summary>Called when the cell selection is changed on a sheet within a workbook (all open workbooks).</summary>
		/// <param name="sender">Sheet that changed.</param>
		/// <param name="range">New (current) selection range.</param>
		private void OnSheetSelectionChange(object sender, Excel.Range range) {
			this.SetSelectedSite(range);
		}

		/// <summary>Called when a workbook is opened.</summary>
		/// <param name="Wb">Opened workbook.</param>
		private void OnWorkbookOpen(Excel.Workbook Wb) {
			this.SetSelectedSite(this.Excel.ActiveCell);
		}
		#endregion

		/// <summary>Resolves the scope and mode in convert options to values needed for conversion.</summary>
		/// <param name="options">Options to convert.</param>
		/// <param name="scope">Resolved scope object.</param>
		/// <param name="modeEnum">Resolved mode enum type.</param>
		private void ResolveConvertOptions(ConvertFunctionOptions options, out object scope, out FunctionConversionMode modeEnum) {

			scope = null;

			// Attempt to parse the scope as a known enumeration value
			FunctionConversionScope scopeEnum;
			// Scope names are matched without regard to case; a name that does not match is then
			// treated as a cell address.
			if (Enum.TryParse<FunctionConversionScope>(options.Scope, true, out scopeEnum)) {
				if (scopeEnum == FunctionConversionScope.ActiveSheet) {
					scope = this.ExcelModel.Excel.ActiveSheet;
				} else if (scopeEnum == FunctionConversionScope.Workbook) {
					scope = this.ExcelModel.Excel.ActiveWorkbook;
				} else {
					// Any scope name other than active sheet or workbook is rejected.
					throw new ApplicationException(StringUtilities.Format("Scope is not valid: '{0}'", options.Scope));
				}
			} else {

				// The scope was not referring to an enumeration, so presume it is a specific reference like A1:A7 or Sheet1!A1:A7
				Excel.Range range = this.ExcelModel.Excel.Range[options.Scope];
				if (range == null) {
					throw new ApplicationException(StringUtilities.Format("Scope is not a valid range: '{0}'", options.Scope));
				}

				scope = range;
			}


			// Try to parse the mode enumeration with the supplied value
			if (!Enum.TryParse<FunctionConversionMode>(options.Mode, true, out modeEnum)) {
				throw new ApplicationException(StringUtilities.Format("Mode is not valid: '{0}'", options.Mode));
			}
		}

		/// <summary>Sets the currently selected site (or cell).</summary>
		/// <param name="range">Selected range to use to compute the site.</param>
		/// <returns>Selection (state bag) object.</returns>
		private OfficeSelection SetSelectedSite(Excel.Range range) {
			if (range == null) {
				return null;
			}

			this.selection = new OfficeSelection();
			this.selection.Count = (long) range.CountLarge;
			this.selection.RowCount = range.Rows.Count;
			this.selection.ColumnCount = range.Columns.Count;
			this.selection.Site = range.Address[false, false, XlReferenceStyle.xlA1, true];
			this.selection.SiteAbsolute = range.Address[true, true, XlReferenceStyle.xlA1, true];
			this.selection.SiteColumnAbsolute = range.Address[false, true, XlReferenceStyle.xlA1, true];
			this.selection.SiteRowAbsolute = range.Address[true, false, XlReferenceStyle.xlA1, true];
			// The formula and value are kept only for a single cell, and are null for a larger
			// selection.
			this.selection.Formula = (this.selection.Count == 1) ? range.Formula as string : null;
			this.selection.Value = (this.selection.Count == 1) ? range.Value : null;
			this.SelectedRange = range;

			// The first selection is written at once; later ones restart the timer so that quick
			// changes are published together after the latency.
			if (this.ExcelModel.OfficeStateFolder["selection"] == null) {
				this.ExcelModel.OfficeStateFolder["selection"] = JsonUtilities.ToJson(this.selection, true, false);
			} else {
				if (this.cellSelectionTimer != null) {
					this.cellSelectionTimer.Interval = CellSelectionLatency;
					this.cellSelectionTimer.Enabled = true;
				}
			}

			return this.selection;
		}
		#endregion
	}
}
