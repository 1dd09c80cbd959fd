/*
 * Declares an exception type that callers can throw or catch when a sheet has no parent workbook.
 */
using System;

namespace FENDALIO.ExcelWrappers
{
    public class NoParentWorkbookException : Exception
    {
        public NoParentWorkbookException()
        {
        }

        public NoParentWorkbookException(string message)
            : base(message)
        {
        }
    }
}
