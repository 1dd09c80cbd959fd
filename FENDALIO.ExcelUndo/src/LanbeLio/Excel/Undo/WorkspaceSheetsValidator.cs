/*
 * Takes a snapshot of every open workbook and the names of its worksheets. Later it checks whether
 * those sheets still exist. Validate fails only when a captured workbook is still open but lacks
 * one of the captured sheet names. A closed workbook, or sheets added since the snapshot, do not
 * cause a failure. Every worksheet and workbook wrapper that is enumerated is disposed as soon as
 * its name has been read.
 */
using FENDALIO.ExcelWrappers;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace LanbeLio.Excel.Undo
{
    internal class WorkspaceSheetsValidator
    {
        /// <summary>
        /// Validate only acts on SheetsMissing; WorkbookClosed is returned so callers can tell it
        /// apart from Success.
        /// </summary>
        enum ValidateSheetsResult
        {
            Success,
            WorkbookClosed,
            SheetsMissing
        }

        private class WorkbookSheetsState
        {
            string _workbookName;
            List<string> _worksheetNames;

            internal WorkbookSheetsState(Workbook workbook)
            {
                // The workbook name is the only key used later to find this workbook again among
                // the open ones.
                _workbookName = workbook.Name;
                _worksheetNames = new List<string>();
                using (var worksheets = workbook.Worksheets)
                {
                    // Each enumerated worksheet is wrapped in using, so its wrapper is released
                    // right after its name is read.
                    foreach (Worksheet worksheet in worksheets)
                    {
                        using (worksheet)
                        {
                            _worksheetNames.Add(worksheet.Name);
                        }
                    }
                }
            }

            internal ValidateSheetsResult ValidateSheets(Application application)
            {
                using (var workbooks = application.Workbooks)
                {
                    Workbook workbook;
                    // If no open workbook has the stored name, the sheet check stops here.
                    if (!(workbooks.TryGetWorkbook(_workbookName, out workbook)))
                        return ValidateSheetsResult.WorkbookClosed;

                    using (var worksheets = workbook.Worksheets)
                    {
                        // The current names go into a set, so each captured name is looked up once
                        // and not searched for in a list.
                        HashSet<string> foundNames = new HashSet<string>();
                        foreach (Worksheet worksheet in worksheets)
                        {
                            using (worksheet)
                            {
                                foundNames.Add(worksheet.Name);
                            }
                        }
                        // A renamed or deleted captured sheet counts as missing; extra new sheets
                        // are ignored.
                        foreach (string name in _worksheetNames)
                        {
                            if (!foundNames.Contains(name))
                                return ValidateSheetsResult.SheetsMissing;
                        }
                        return ValidateSheetsResult.Success;
                    }
                }
            }
        }

        List<WorkbookSheetsState> _workbooks;

        /// <summary>
        /// Construction is private, so a snapshot is only made through this method, at the moment
        /// it is called.
        /// </summary>
        internal static WorkspaceSheetsValidator CaptureState(Application application)
        {
            return new WorkspaceSheetsValidator(application);
        }

        private WorkspaceSheetsValidator(Application application)
        {
            _workbooks = new List<WorkbookSheetsState>();
            using (var workbooks = application.Workbooks)
            {
                foreach (Workbook workbook in workbooks)
                {
                    using (workbook)
                    {
                        _workbooks.Add(new WorkbookSheetsState(workbook));

                    }
                }
            }
        }

        internal bool Validate(Application application)
        {
            foreach (var workbook in _workbooks)
            {
                // WorkbookClosed falls through as a pass, so closing a workbook never makes
                // validation fail.
                if (workbook.ValidateSheets(application) == ValidateSheetsResult.SheetsMissing)
                {
                    return false;
                }
            }
            return true;
        }

    }
}
