/*
 * Turns a precedents or dependents trace of one source cell into a flat list of TracedParameter
 * entries, and moves the Excel selection to an entry the user picks. The constructor chooses the
 * helper by trace type and takes one snapshot of the source workbook; RunTrace then runs the
 * helper and walks the model it returns, recursing through formula expressions for precedents or
 * reading dependents batch by batch. Each entry is checked against that snapshot to decide whether
 * it is local or remote. Remote entries become RemoteTracedParameter objects that carry a workbook
 * path, and local ones are parsed into interop ranges. GoToSelection rebuilds an address from the
 * path for remote entries, and probes the target range of local ones before asking the helper to
 * select it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using LanbeLio.Excel.Trace;
using FENDALIO.ExcelWrappers;
using FENDALIO.Notification.ToastNotification;
using MITEZA.ExcelWrappers;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using MITEZA.TraceUi;
using TraceHelper = MITEZA.Trace.TraceHelper;
using TraceType = LanbeLio.Excel.Trace.TraceType;

namespace MITEZA.TraceApi
{
    /// <summary>
    /// One instance serves one source cell and one trace direction; both are fixed at construction.
    /// </summary>
    public class MitezaTracePrecedentsDataProvider : ITraceDataProvider
    {
        private readonly TraceType _traceType;
        private readonly Cell _sourceCell;
        /// <summary>
        /// Holds the root returned by the last RunTrace call and stays null until then.
        /// </summary>
        private IExpression _rootModel;
        /// <summary>
        /// Supplies the per-address highlight brushes for precedent entries; dependent entries
        /// always use black instead.
        /// </summary>
        private readonly ColorManager _colorManager;
        /// <summary>
        /// Source workbook snapshot: it fills blank workbook names and paths, serves as the
        /// reference for the remoteness check, and is the base for the display text of each entry.
        /// </summary>
        private ExcelAddressData? _sourceAddressData;
        /// <summary>
        /// Null when reading the full name failed, in which case IsRemoteWorkbook compares workbook
        /// names only.
        /// </summary>
        private string? _sourceWorkbookFullName;
        
        private TraceHelper? _traceHelper;

        /// <summary>
        /// Any trace type other than Precedents gets a TraceDependentsHelper. The shared trace
        /// helpers are initialised from the cell's Application before either helper is created.
        /// </summary>
        public MitezaTracePrecedentsDataProvider(Cell sourceCell, TraceType traceType)
        {
            _sourceCell = sourceCell;
            _traceType = traceType;
            _colorManager = new ColorManager();

            TraceHelper.InitializeTraceHelpers(sourceCell.Application);

            if (traceType == TraceType.Precedents)
            {
                Helper = new TracePrecedentsHelper(false);
            }
            else
            {
                Helper = new TraceDependentsHelper(false);
            }

            // Capture source workbook info for change detection
            _sourceAddressData = CreateSourceAddressData();
            // Only the full-name read is guarded; an exception from CreateSourceAddressData
            // escapes the constructor.
            _sourceWorkbookFullName = TryGetSourceWorkbookFullName();
        }

        /// <summary>
        /// RangeAddress is left unset, so the snapshot describes a sheet, not a cell. The using
        /// blocks dispose the worksheet and workbook wrappers once the names are read.
        /// </summary>
        private ExcelAddressData CreateSourceAddressData()
        {
            using (var ws = _sourceCell.Worksheet)
            using (var wb = ws.Workbook)
            {
                return new ExcelAddressData
                {
                    WorksheetName = ws.Name,
                    WorkbookName = wb.Name,
                    PathName = wb.Path
                };
            }
        }

        /// <summary>
        /// Any exception while reading FullName yields null instead of propagating.
        /// </summary>
        private string? TryGetSourceWorkbookFullName()
        {
            try
            {
                using (var ws = _sourceCell.Worksheet)
                using (var wb = ws.Workbook)
                {
                    return wb.FullName;
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// Null, empty and whitespace-only strings all count as missing.
        /// </summary>
        private static bool IsMissing(string? value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        // Fill missing workbook/path details using the original source cell's workbook
        private ExcelAddressData? EnsureAddressDataComplete(ExcelAddressData? addressData)
        {
            // Mutates the given object in place and returns that same instance. Only the workbook
            // name and path are filled; worksheet and range stay as they were. For example, an
            // entry with a blank WorkbookName and a null PathName takes both values from the
            // source snapshot.
            if (addressData == null) return null;
            if (_sourceAddressData != null)
            {
                if (IsMissing(addressData.WorkbookName)) addressData.WorkbookName = _sourceAddressData!.WorkbookName;
                if (IsMissing(addressData.PathName)) addressData.PathName = _sourceAddressData!.PathName;
            }
            return addressData;
        }

        // Populate missing fields from the parsed range (workbook, sheet, path) without overriding existing values
        private void PopulateAddressDataFromRangeIfMissing(ExcelAddressData addressData, Range range)
        {
            // Never overwrites a value that is already present. RangeAddress comes from the
            // range-only part of the parsed range's address.
            if (addressData == null || range == null) return;
            using (var ws = range.Worksheet)
            using (var wb = ws.Workbook)
            {
                if (IsMissing(addressData.WorkbookName)) addressData.WorkbookName = wb.Name;
                if (IsMissing(addressData.PathName)) addressData.PathName = wb.Path;
                if (IsMissing(addressData.WorksheetName)) addressData.WorksheetName = ws.Name;
                if (IsMissing(addressData.RangeAddress)) addressData.RangeAddress = range.Address.RangePart;
            }
        }

        private static RemoteTracedParameter CreateRemoteTracedParameter(string addr, string workbookPath)
        {
            return new RemoteTracedParameter(addr, workbookPath);
        }

        /// <summary>
        /// Compares full paths, ignoring case, when both are known, so "C:\A\Book1.xlsx" and
        /// "c:\a\book1.xlsx" count as local. An exception while building FullPathName is swallowed
        /// and the check falls back to workbook names. When neither pair is comparable, the entry
        /// is treated as local.
        /// </summary>
        private bool IsRemoteWorkbook(ExcelAddressData? addressData)
        {
            if (addressData == null) return false;
            try
            {
                var fullPath = addressData.FullPathName;
                if (!string.IsNullOrWhiteSpace(_sourceWorkbookFullName) && !string.IsNullOrWhiteSpace(fullPath))
                {
                    return !string.Equals(_sourceWorkbookFullName, fullPath, StringComparison.OrdinalIgnoreCase);
                }
            }
            catch { }
            if (_sourceAddressData != null && !string.IsNullOrWhiteSpace(_sourceAddressData.WorkbookName) && !string.IsNullOrWhiteSpace(addressData.WorkbookName))
            {
                return !string.Equals(_sourceAddressData.WorkbookName, addressData.WorkbookName, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        public TraceType TraceType => _traceType;

        /// <summary>
        /// Publicly settable; RunTrace and the navigation methods call it without a null check, and
        /// only ReHideAll guards against null.
        /// </summary>
        public TraceHelper? Helper
        {
            get => _traceHelper;
            set => _traceHelper = value;
        }

        public IEnumerable<TracedParameter> RunTrace()
        {
            _sourceCell.Select();

            // Each call replaces the stored root. When the helper returns nothing, the result is
            // empty and has no origin entry.
            _rootModel = Helper.RunTraceAsRoot();

            if (_rootModel == null)
                return Enumerable.Empty<TracedParameter>();

            var tracedParameters = new List<TracedParameter>();

            // Add origin as first item
            string cellAddress = _sourceCell.Address.CellPart(true);
            // The origin always comes first, with zero length and a black brush, and it is bound
            // to the source cell itself.
            tracedParameters.Add(new TracedParameter(_sourceCell)
            {
                StartPosition = 0,
                Text = $"Origin ({cellAddress})",
                Length = 0,
                HighlightBrush = Brushes.Black
            });

            // Extract dependents based on trace type
            if (_traceType == TraceType.Precedents)
            {
                // Extract precedents from FormulaCell children
                if (_rootModel is FormulaCell formulaCell && formulaCell.Children != null)
                {
                    // Only a FormulaCell root yields precedents; any other root leaves the origin
                    // as the only entry.
                    foreach (var child in formulaCell.Children)
                    {
                        ExtractPrecedentsFromExpression(child, tracedParameters);
                    }
                }
            }
            else
            {
                // Extract dependents
                if (_rootModel is TraceDependentRootCell dependentRoot && dependentRoot.Dependents != null)
                {
                    // Add first batch of dependents
                    foreach (var dependent in dependentRoot.Dependents)
                    {
                        // Dependents are converted in the order the helper returns them, first
                        // batch before later batches.
                        tracedParameters.Add(ConvertBasicCellToTracedParameter(dependent));
                    }

                    // Load additional batches if available
                    var dependentsHelper = Helper as TraceDependentsHelper;
                    if (dependentsHelper != null)
                    {
                        // The loop ends when HasMoreDependents reports false or a batch comes back
                        // null or empty. Each batch's AdditionalDependents value is written back
                        // onto the root before the flag is checked again.
                        while (dependentRoot.HasMoreDependents)
                        {
                            var moreDependents = dependentsHelper.LoadMoreDependents();
                            if (moreDependents != null && moreDependents.Count > 0)
                            {
                                foreach (var dependent in moreDependents)
                                {
                                    tracedParameters.Add(ConvertBasicCellToTracedParameter(dependent));
                                }
                                dependentRoot.AdditionalDependents = moreDependents.AdditionalDependents;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return tracedParameters;
        }

        private void ExtractPrecedentsFromExpression(IExpression? expression, List<TracedParameter> parameters)
        {
            if (expression == null) return;

            // Leaf operands become entries, while arithmetic and function nodes are walked
            // depth-first so entries keep formula order. Constants written in the formula and a
            // dependents root add nothing.
            switch (expression.TraceType)
            {
                // Leaf kinds are added only if the object is an ExcelSheetObject; otherwise they
                // are silently dropped.
                case TraceObjectType.ConstantCell:
                case TraceObjectType.FormulaCell:
                case TraceObjectType.ListRange:
                case TraceObjectType.TableRange:
                    if (expression is ExcelSheetObject sheetObject)
                    {
                        parameters.Add(ConvertSheetObjectToTracedParameter(sheetObject));
                    }
                    break;

                // Empty operand lists add nothing. Kinds not named in this switch also add
                // nothing.
                case TraceObjectType.ArithmeticExpression:
                    // Recursively extract from arithmetic expressions
                    if (expression is ArithmeticExpression arithExpr && arithExpr.Count > 0)
                    {
                        foreach (var operand in arithExpr)
                        {
                            ExtractPrecedentsFromExpression(operand, parameters);
                        }
                    }
                    break;

                case TraceObjectType.Function:
                    // Recursively extract from function arguments
                    if (expression is Function function && function.Count > 0)
                    {
                        foreach (var argument in function)
                        {
                            ExtractPrecedentsFromExpression(argument, parameters);
                        }
                    }
                    break;

                case TraceObjectType.Literal:
                case TraceObjectType.DependentRootCell:
                    // Ignore these types
                    break;
            }
        }

        /// <summary>
        /// Remoteness and the remote path are worked out from the raw address data before
        /// EnsureAddressDataComplete mutates it, so paths borrowed from the source workbook cannot
        /// affect that decision.
        /// </summary>
        private TracedParameter ConvertSheetObjectToTracedParameter(ExcelSheetObject sheetObject)
        {
            TracedParameter? param;
            string text;
            // Always use full workbook name for display
            bool useFullWorkbookName = true;
            var sourceAddr = _sourceAddressData;
            var addrData = sheetObject.AddressData;
            bool isRemote = IsRemoteWorkbook(addrData);
            string? remoteWorkbookPath = null;
            if (isRemote)
            {
                // A remote entry with a blank PathName gets no path and is then handled by the
                // local parse branch below.
                if (addrData != null && !string.IsNullOrWhiteSpace(addrData.PathName))
                    remoteWorkbookPath = addrData.FullPathName;
            }
            addrData = EnsureAddressDataComplete(addrData);
            if (addrData != null)
            {
                if (!string.IsNullOrEmpty(sheetObject.RangeName))
                {
                    // Named ranges are shown as workbook plus name, for example
                    // "[Book2.xlsx]!Rates".
                    text = $"[{addrData.WorkbookName}]!{sheetObject.RangeName}";
                }
                else
                {
                    text = addrData.ToString(sourceAddr, useFullWorkbookName);
                }
            }
            else
            {
                text = sheetObject.FullAddress;
            }

            Range interopRange = null;
            if (isRemote && !string.IsNullOrEmpty(remoteWorkbookPath))
            {
                param = CreateRemoteTracedParameter(text, remoteWorkbookPath);
            }
            else
            {
                try
                {
                    using (var app = _sourceCell.Application)
                    {
                        // The parse uses the address data's plain ToString, while the display text
                        // above is rendered relative to the source workbook.
                        string? rangeToParse = addrData != null ? addrData.ToString() : sheetObject.FullAddress;
                        if (app.TryParseAsRange(rangeToParse, out interopRange))
                        {
                            param = new TracedParameter(interopRange);
                            // A null addrData is tolerated here because
                            // PopulateAddressDataFromRangeIfMissing returns at once on null.
                            PopulateAddressDataFromRangeIfMissing(addrData!, interopRange);
                        }
                        else
                        {
                            param = new TracedParameter((Range)null)
                            {
                                Text = text
                            };
                        }
                    }
                }
                catch
                {
                    // A failure anywhere in the parse still yields an entry, but it has no range
                    // and carries only the display text.
                    param = new TracedParameter((Range)null)
                    {
                        Text = text
                    };
                }
            }

            param.StartPosition = sheetObject.IndexStart;
            // The length matches the original formula token when it is known. For example,
            // "Sheet2!A1" gives a length of 9; otherwise the display text length is used.
            param.Length = sheetObject.OriginalExpressionString?.Length ?? text.Length;
            // Remote entries always show the built text. Local entries keep any text the range
            // constructor set, and otherwise fall back to the formula token.
            if (isRemote)
            {
                param.Text = text;
            }
            else if (string.IsNullOrEmpty(param.Text))
            {
                param.Text = sheetObject.OriginalExpressionString ?? text;
            }
            // The brush is chosen by the object's full address, not by the display text.
            param.HighlightBrush = GetNextColorBrush(sheetObject.FullAddress);
            return param;
        }

        /// <summary>
        /// Follows the same local and remote split as ConvertSheetObjectToTracedParameter, but
        /// always shows the rendered address, measures Length from that text and uses a black
        /// brush.
        /// </summary>
        private TracedParameter ConvertBasicCellToTracedParameter(BasicCell basicCell)
        {
            TracedParameter? param = null;
            bool useFullWorkbookName = true;
            var sourceAddr = _sourceAddressData;
            var addrData = basicCell.AddressData;
            bool isRemote = IsRemoteWorkbook(addrData);
            string? remoteWorkbookPath = null;
            if (isRemote)
            {
                if (addrData != null && !string.IsNullOrWhiteSpace(addrData.PathName))
                    remoteWorkbookPath = addrData.FullPathName;
            }
            addrData = EnsureAddressDataComplete(addrData);
            string text = addrData != null ? addrData.ToString(sourceAddr, useFullWorkbookName) : basicCell.FullAddress;
            Range range = null;
            if (isRemote && !string.IsNullOrEmpty(remoteWorkbookPath))
            {
                param = CreateRemoteTracedParameter(text, remoteWorkbookPath);
            }
            else
            {
                try
                {
                    using (var app = _sourceCell.Application)
                    {
                        string fullAddr = addrData?.ToString() ?? basicCell.FullAddress;
                        if (app.TryParseAsRange(fullAddr, out range))
                        {
                            param = new TracedParameter(range);
                            PopulateAddressDataFromRangeIfMissing(addrData!, range);
                        }
                    }
                }
                catch
                {
                    // ignore
                }
                // A failed parse and an exception both end with an entry that has no range.
                if (param == null)
                {
                    param = new TracedParameter((Range)null);
                }
            }
            param.Text = text;
            param.StartPosition = basicCell.IndexStart;
            param.Length = text.Length;
            param.HighlightBrush = Brushes.Black;
            return param;
        }

        private Brush GetNextColorBrush(string address)
        {
            return _colorManager.GetColor(address);
        }

        public bool GoToSelection(TracedParameter? selectedParam)
        {
         
            // Remote entries skip the range probe and are resolved from their stored workbook
            // path.
            if (selectedParam is RemoteTracedParameter remoteParam)
            {
                return this.GoToRemoteSelection(remoteParam);
            }

            // Probes once allowing a reopen and, if that fails, probes again without one;
            // navigation stops only when both probes fail.
            if (!AccessRemoteTarget(selectedParam!, true) && !AccessRemoteTarget(selectedParam!, false)) 
                return false;

            // The target workbook is activated before the helper selects, with the address built
            // from the live range's own sheet and workbook.
            if (selectedParam!.TargetRange != null)
            {
                using (var ws = selectedParam!.TargetRange.Worksheet)
                using (var wb = ws.Workbook)
                {
                    var addressData = new ExcelAddressData
                    {
                        WorksheetName = ws.Name,
                        WorkbookName = wb.Name,
                        PathName = wb.Path,
                        RangeAddress = selectedParam!.TargetRange.Address.RangePart
                    };
                    wb.Activate();
                    Helper.SelectRange(addressData, true);
                }
            }
            else
            {
                // Without a range, the entry's text is parsed as an address. An empty text falls
                // through and returns true without moving the selection; a parse or select failure
                // shows an error toast and returns false.
                try
                {
                    // If no target range, try to parse Text as an address and select via helper
                    string? textForParse = selectedParam!.Text;
                    if (!string.IsNullOrEmpty(textForParse))
                    {
                        var parsed = ExcelAddressParser.Parse(textForParse);
                        parsed = EnsureAddressDataComplete(parsed);
                        // Use the helper which resolves local workbook and worksheet context
                        Helper.SelectRange(parsed!, true);
                        return true;
                    }
                }
                catch (Exception)
                {
                    ToastNotificationManager.Instance.Show("An error occured navigating to the target range.", FENDALIO.Interfaces.ToastNotificationType.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the address from the display text and WorkbookPath; if that throws, it falls
        /// back to the parameter's own range.
        /// </summary>
        private bool GoToRemoteSelection(RemoteTracedParameter remoteParam)
        {
            if (remoteParam == null || string.IsNullOrWhiteSpace(remoteParam.WorkbookPath))
                return false;
            // Construct addressData from Text and WorkbookPath
            var addressData = new ExcelAddressData();
            try
            {
                // Use Text as the display address; extract sheet/range if possible
                var text = remoteParam.Text;
                if (!string.IsNullOrEmpty(text))
                {
                    // Try to parse possible patterns like [Book]Sheet!$A$1 or [Book]Name
                    // Take the first and last '!' segments to isolate sheet and range
                    var parts = text.Split('!');
                    if (parts.Length >= 2)
                    {
                        var sheetPart = parts[0];
                        var rangePart = parts[parts.Length - 1];
                        // Remove any leading book token in brackets like [Book.xlsx]Sheet
                        sheetPart = sheetPart.Trim('\'', '"');
                        int idx = sheetPart.LastIndexOf(']');
                        if (idx >= 0)
                        {
                            // Trim everything up to and including ']'
                            if (idx < sheetPart.Length - 1)
                                addressData.WorksheetName = sheetPart.Substring(idx + 1);
                            else
                                addressData.WorksheetName = null;
                        }
                        else
                        {
                            addressData.WorksheetName = sheetPart;
                        }
                        addressData.RangeAddress = rangePart;
                    }
                }

                // Set path/workbook name from workbook path
                string? wbPath = remoteParam.WorkbookPath;

                if (wbPath.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    var uri = new Uri(wbPath);
                    var directoryUri = uri.GetLeftPart(UriPartial.Path);
                    var lastSlash = directoryUri.LastIndexOf('/');
                    var dirPath = lastSlash > 0 ? directoryUri.Substring(0, lastSlash) : directoryUri;
                    addressData.PathName = dirPath;
                }
                else
                {
                    addressData.PathName = Path.GetDirectoryName(wbPath);
                }
                addressData.WorkbookName = Path.GetFileName(wbPath);
            }
            catch
            {
                // Fall back to the parameter's own target range
                if (!AccessRemoteTarget(remoteParam, true) && !AccessRemoteTarget(remoteParam, false))
                    return false;

                if (remoteParam.TargetRange != null)
                {
                    using (var ws = remoteParam.TargetRange.Worksheet)
                    using (var wb = ws.Workbook)
                    {
                        var targetAddressData = new ExcelAddressData
                        {
                            WorksheetName = ws.Name,
                            WorkbookName = wb.Name,
                            PathName = wb.Path,
                            RangeAddress = remoteParam.TargetRange.Address.RangePart
                        };
                        Helper.SelectRange(targetAddressData, true);
                    }
                }
                // Also reached when TargetRange is null, so the fallback reports success even
                // though nothing was selected.
                return true;
            }


            // For dependents in a remote workbook: ensure the workbook is actually open
            if (_traceType == TraceType.Dependents && IsRemoteWorkbook(addressData))
            {
                if (!Helper.IsWorkbookOpen(addressData))
                    return false;
            }


            Helper.SelectRange(addressData, true);
            return true;
        }

        /// <summary>
        /// Returns true when there is no range to probe. Reading MergeCells is the liveness check,
        /// and any failure returns false.
        /// </summary>
        private bool AccessRemoteTarget(TracedParameter p, bool retryOpen)
        {
            var remote = p as RemoteTracedParameter;

            if (p.TargetRange == null)
                return true;

            // MergeCells triggers an actual COM call to the target workbook, bypassing
            // Excel's stale connection cache. Workbook.Worksheets does NOT — it returns
            // stale child objects from the cache that makes communications go OK,
            // even though the source workbook has been closed.
            try
            {
                _ = p.TargetRange.MergeCells;
            }
            catch (Exception ex)
            {
                // For this COM error code, Excel's own message is shown and no reopen is tried.
                if (ex is System.Runtime.InteropServices.COMException comEx && comEx.ErrorCode == unchecked((int)0x800A03EC))
                {
                    ToastNotificationManager.Instance.Show(ex.Message, FENDALIO.Interfaces.ToastNotificationType.Error);
                }
                else
                {
                    // A reopen attempt returns false without a toast, so a following GoToSelection
                    // probe with retryOpen false can check the target again. If RetryOpen throws,
                    // or a reopen is not allowed, the generic error toast is shown.
                    if (retryOpen && remote != null)
                    {
                        try
                        {
                            remote.RetryOpen();
                            return false;
                        }
                        catch { }
                    }
                    ToastNotificationManager.Instance.Show("An error occured navigating to the target range.", FENDALIO.Interfaces.ToastNotificationType.Error);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// The only member that tolerates a null Helper.
        /// </summary>
        public void ReHideAll()
        {
            if (Helper != null)
                Helper.ReHideAll();
        }

        /// <summary>
        /// Returns (null, null) when there is no target range. The precedents part is always empty
        /// and is never loaded here.
        /// </summary>
        public (string formulaText, IEnumerable<TracedParameter> toPrecedence) GetDependentFormulaInfo(TracedParameter? parameter)

        {
            if (parameter?.TargetRange == null)
                return (null, null);

            // Get the formula from the dependent cell
            string? formulaText = parameter.TargetRange.Formula.ToString();
            // Only text that starts with "=" counts as a formula. A constant cell holding 42 has
            // the formula text "42", so it is answered from Value as "42"; an empty cell gives "".
            if (!string.IsNullOrEmpty(formulaText) && formulaText.StartsWith("="))
            {
                // Return empty precedents list since we don't load them on hover
                return (formulaText, Enumerable.Empty<TracedParameter>());
            }

            // If no formula, return the cell value
            var value = parameter.TargetRange.Value?.ToString();
            return (value ?? string.Empty, Enumerable.Empty<TracedParameter>());
        }

        
    }
}
