/*
 * Resolves a defined name, as written in a formula, to the Excel range it refers to, starting from
 * the workbook and sheet of a reference range. TryGetRange splits the text with ParseExcelAddress
 * into workbook, sheet and base name. It then either searches one named external workbook or walks
 * a fallback chain through the source sheet, the other sheets and the other open workbooks. Every
 * lookup passes the found Name to TryGetRefersToRange, which disposes it and reports failure
 * instead of throwing. The Names collections and the source workbook are held in fields until
 * Dispose releases them.
 */
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.ComWrappers;
using MITEZA.ExcelWrappers;
using System;
using System.Linq;

namespace MITEZA.Trace
{
    internal class NamedRangeEvaluator : IDisposable
    {
        readonly Application _application;
        Names _workbookNames;
        Names _worksheetNames;
        string _worksheetName;
        /// <summary>
        /// This wrapper stays open past the constructor and is released in Dispose.
        /// </summary>
        readonly Workbook _sourceWorkbook;
        readonly string _sourceWorkbookName;
        /// <summary>
        /// This is null when FullName could not be read; IsSourceWorkbook then matches no workbook,
        /// so the source workbook is also searched again as an "other" workbook.
        /// </summary>
        readonly string _sourceWorkbookFullName;

        public NamedRangeEvaluator(Range referenceRange)
        {
            // Only the worksheet wrapper is released at the end of this block; the workbook and
            // both Names collections live on in fields.
            using (var worksheet = referenceRange.Worksheet)
            {
                var workbook = worksheet.Workbook;

                _application = referenceRange.Application;
                _sourceWorkbook = workbook;
                _sourceWorkbookName = workbook.Name;

                try { _sourceWorkbookFullName = workbook.FullName; } catch { _sourceWorkbookFullName = null; }

                _workbookNames = workbook.Names;
                _worksheetNames = worksheet.Names;
                // The trailing "!" lets sheet-scoped names be looked up by simple concatenation,
                // e.g. "Sheet1!" + "Rate"; a name that needs quotes is quoted, as "'My Sheet'!".
                _worksheetName = Address_Extender.FormatToLocalAddress(worksheet.Name, "");
            }
        }

        /// <summary>
        /// Lookup order: an explicitly named external workbook only; otherwise the sheet-qualified
        /// name, then current-sheet or workbook scope, then other sheets, then other open
        /// workbooks. The first hit wins.
        /// </summary>
        public bool TryGetRange(string name, out Range range)
        {
            range = null;

            // Null, empty or whitespace names resolve to nothing.
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            ParseExcelAddress(name, out var workbookPath, out var workbookName, out var sheetName, out var baseName, out var isExternalWorkbook);

            // A qualifier naming a different workbook limits the search to that workbook, and none
            // of the local fallbacks below are tried.
            if (isExternalWorkbook)
            {
                return TryGetNameFromSpecificExternalWorkbook(workbookName, sheetName, baseName, out range);
            }

            if (!string.IsNullOrEmpty(sheetName))
            {
                // An explicit sheet is looked up in the workbook Names collection under its quoted
                // form, e.g. "'Sheet1'!Rate", before any unqualified scope is tried.
                var sheetQualifiedName = $"'{sheetName}'!{baseName}";
                if (_workbookNames != null && _workbookNames.TryGetName(sheetQualifiedName, out var sheetNamed))
                {
                    if (TryGetRefersToRange(sheetNamed, out range))
                    {
                        sheetNamed?.Dispose();
                        return true;
                    }
                }
            }

            // Control reaches this point when no sheet was given or when the sheet-qualified name
            // did not resolve.
            if (TryGetNameFromScope(baseName, out range))
                return true;

            if (TryGetNameFromOtherWorksheets(baseName, out range))
                return true;

            if (TryGetNameFromOtherWorkbooks(baseName, out range))
                return true;

            return false;
        }

        /// <summary>
        /// Splits a name reference into its parts without calling Excel. "[Book2.xlsx]Sheet1!Rate"
        /// gives workbook Book2.xlsx, sheet Sheet1 and base Rate. "'My Sheet'!Rate" gives sheet My
        /// Sheet and base Rate. "Rate" leaves every part except baseName null. isExternalWorkbook
        /// is true only when a bracketed workbook name differs from the source workbook's name,
        /// ignoring case.
        /// </summary>
        private void ParseExcelAddress(string address, out string workbookPath, out string workbookName, out string sheetName, out string baseName, out bool isExternalWorkbook)
        {
            workbookPath = null;
            workbookName = null;
            sheetName = null;
            baseName = address;
            isExternalWorkbook = false;

            if (string.IsNullOrWhiteSpace(address))
                return;

            // The last '[' and the first ']' after it delimit the workbook part. With no '[' the
            // IndexOf search starts at 0, and the bracket branch is skipped.
            int lastOpenBracket = address.LastIndexOf('[');
            int firstCloseBracket = address.IndexOf(']', lastOpenBracket + 1);

            if (lastOpenBracket >= 0 && firstCloseBracket > lastOpenBracket)
            {
                var bracketContent = address.Substring(lastOpenBracket + 1, firstCloseBracket - lastOpenBracket - 1);
                // A drive colon or a leading UNC double backslash marks a full path. Only the text
                // after the last '\' or '/' is kept as the workbook name, so
                // "[C:\Data\Book2.xlsx]Rate" gives Book2.xlsx.
                if (bracketContent.Contains(":") || bracketContent.StartsWith("\\\\"))
                {
                    workbookPath = bracketContent;
                    int lastPathSep = Math.Max(bracketContent.LastIndexOf('\\'), bracketContent.LastIndexOf('/'));
                    workbookName = lastPathSep >= 0 ? bracketContent.Substring(lastPathSep + 1) : bracketContent;
                    isExternalWorkbook = !string.Equals(workbookName, _sourceWorkbookName, StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    workbookName = bracketContent;
                    isExternalWorkbook = !string.Equals(workbookName, _sourceWorkbookName, StringComparison.OrdinalIgnoreCase);
                }

                int lastExclamation = address.LastIndexOf('!');
                // Only a '!' after the closing bracket separates the sheet from the name. Without
                // one, everything after ']' is the base name, as in "[Book2.xlsx]Rate".
                if (lastExclamation > firstCloseBracket)
                {
                    var sheetPart = address.Substring(firstCloseBracket + 1, lastExclamation - firstCloseBracket - 1);
                    sheetName = sheetPart.Trim('\'', ' ', '\t');
                    // A blank sheet part, as in "[Book2.xlsx]!Rate", leaves sheetName null.
                    if (string.IsNullOrEmpty(sheetName)) sheetName = null;
                    baseName = address.Substring(lastExclamation + 1);
                }
                else
                {
                    baseName = address.Substring(firstCloseBracket + 1).Trim('\'', ' ', '\t');
                }

                return;
            }

            // With no brackets, the last '!' splits the sheet from the name, and one pair of
            // surrounding single quotes is removed, so "'My Sheet'!Rate" gives My Sheet and Rate.
            int lastExcl = address.LastIndexOf('!');
            if (lastExcl >= 0)
            {
                var sheetPart = address.Substring(0, lastExcl);
                if (sheetPart.StartsWith("'") && sheetPart.EndsWith("'"))
                    sheetPart = sheetPart.Substring(1, sheetPart.Length - 2);
                sheetName = sheetPart;
                baseName = address.Substring(lastExcl + 1);
                return;
            }

            baseName = address;
        }

        private bool TryGetNameFromScope(string name, out Range range)
        {
            range = null;

            if (_workbookNames == null && _worksheetNames == null)
                return false;

            Name named = null;

            // The current sheet's local name is tried before workbook scope, so a local name
            // shadows a global one with the same base name, as in Excel.
            if ((_worksheetNames != null && _worksheetNames.TryGetName(_worksheetName + name, out named)) ||
                (_workbookNames != null && _workbookNames.TryGetName(name, out named)))
            {
                // Only the first name found is tested. If a local name exists but does not refer
                // to a range, the workbook-scope name is never tried and the result is false.
                return TryGetRefersToRange(named, out range);
            }

            return false;
        }

        /// <summary>
        /// Tries the source workbook's Names under each other sheet's prefix, e.g. "Sheet2!Rate",
        /// in sheet order. The source sheet is skipped because TryGetNameFromScope already covered
        /// it.
        /// </summary>
        private bool TryGetNameFromOtherWorksheets(string name, out Range range)
        {
            range = null;

            // Any Excel failure during enumeration ends the search with false rather than
            // propagating.
            try
            {
                using (var worksheets = _sourceWorkbook.Worksheets)
                {
                    foreach (Worksheet sheet in worksheets)
                    {
                        // Each enumerated sheet wrapper is disposed on every iteration, including
                        // on an early return.
                        using (sheet)
                        {
                            var sheetPrefix = Address_Extender.FormatToLocalAddress(sheet.Name, "");
                            if (sheetPrefix == _worksheetName)
                                continue;

                            var qualifiedName = sheetPrefix + name;

                            if (_workbookNames.TryGetName(qualifiedName, out var namedObject))
                            {
                                if (TryGetRefersToRange(namedObject, out range))
                                {
                                    namedObject?.Dispose();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        private bool TryGetNameFromOtherWorkbooks(string name, out Range range)
        {
            // Every other open workbook is searched in full, workbook scope first and then each
            // sheet's scope. The source workbook is excluded by its full path.
            return TryGetNameFromWorkbooks(name, out range, wb => !IsSourceWorkbook(wb));
        }

        /// <summary>
        /// Stops at the first open workbook whose file name matches, ignoring case. If neither its
        /// sheet-qualified name nor its global name resolves, the result is false and later
        /// workbooks are not checked.
        /// </summary>
        private bool TryGetNameFromSpecificExternalWorkbook(string workbookName, string sheetName, string baseName, out Range range)
        {
            range = null;

            try
            {
                using (var workbooks = _application.Workbooks)
                {
                    foreach (Workbook workbook in workbooks)
                    {
                        using (workbook)
                        {
                            if (!IsWorkbookMatch(workbook, workbookName))
                                continue;

                            using (var names = workbook.Names)
                            {
                                if (!string.IsNullOrEmpty(sheetName))
                                {
                                    var localQualified = $"'{sheetName}'!{baseName}";
                                    if (names.TryGetName(localQualified, out var local))
                                    {
                                        if (TryGetRefersToRange(local, out range))
                                        {
                                            local?.Dispose();
                                            return true;
                                        }
                                    }
                                }

                                // Workbook scope is the fallback here, and it is the only lookup
                                // when no sheet was given.
                                if (names.TryGetName(baseName, out var global))
                                {
                                    if (TryGetRefersToRange(global, out range))
                                    {
                                        global?.Dispose();
                                        return true;
                                    }
                                }
                            }

                            return false;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Shared walk for the cross-workbook searches. The filter decides which open workbooks
        /// take part, and the first range found wins.
        /// </summary>
        private bool TryGetNameFromWorkbooks(string name, out Range range, Func<Workbook, bool> filter)
        {
            range = null;

            try
            {
                using (var workbooks = _application.Workbooks)
                {
                    foreach (Workbook workbook in workbooks)
                    {
                        using (workbook)
                        {
                            if (!filter(workbook))
                                continue;

                            if (TryGetNameFromWorkbook(workbook, name, out range))
                                return true;

                            if (TryGetNameFromWorksheetsInWorkbook(workbook, name, out range))
                                return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Compares bare workbook names; a failing Name read counts as no match.
        /// </summary>
        private bool IsWorkbookMatch(Workbook workbook, string workbookName)
        {
            try
            {
                return string.Equals(workbook.Name, workbookName, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Matching is by full path, so an open workbook with the same file name in another folder
        /// is not treated as the source.
        /// </summary>
        private bool IsSourceWorkbook(Workbook workbook)
        {
            try
            {
                return !string.IsNullOrEmpty(_sourceWorkbookFullName) && string.Equals(workbook.FullName, _sourceWorkbookFullName, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        private bool TryGetNameFromWorkbook(Workbook workbook, string name, out Range range)
        {
            range = null;

            try
            {
                using (var wbNames = workbook.Names)
                {
                    if (wbNames.TryGetName(name, out var n))
                    {
                        return TryGetRefersToRange(n, out range);
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        private bool TryGetNameFromWorksheetsInWorkbook(Workbook workbook, string name, out Range range)
        {
            range = null;

            try
            {
                using (var wbNames = workbook.Names)
                using (var sheets = workbook.Worksheets)
                {
                    foreach (Worksheet sheet in sheets)
                    {
                        using (sheet)
                        {
                            // The sheet-qualified key is built the same way as the constructor's
                            // sheet prefix, with the name appended.
                            var qualified = Address_Extender.FormatToLocalAddress(sheet.Name, name);
                            if (wbNames.TryGetName(qualified, out var sheetName))
                            {
                                if (TryGetRefersToRange(sheetName, out range))
                                {
                                    sheetName?.Dispose();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Takes ownership of namedObject and disposes it whether or not it resolves. Any exception
        /// from RefersToRange, of any type, yields false with range left null.
        /// </summary>
        private static bool TryGetRefersToRange(Name namedObject, out Range range)
        {
            range = null;
            if (namedObject == null)
                return false;

            using (namedObject)
            {
                try
                {
                    range = namedObject.RefersToRange;
                    return range != null;
                }
                catch (NotNamedRangeException)
                {
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The worksheet wrapper was already released in the constructor, so this releases the two
        /// Names collections and the source workbook. The Names fields are nulled so that a
        /// repeated call skips them.
        /// </summary>
        public void Dispose()
        {
            _worksheetNames?.Dispose();
            _worksheetNames = null;
            _workbookNames?.Dispose();
            _workbookNames = null;
            _sourceWorkbook?.Dispose();
        }
    }
}
