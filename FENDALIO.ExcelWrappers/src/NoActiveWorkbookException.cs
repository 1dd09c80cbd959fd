/*
 * Exception type adding no members; the parameterless constructor leaves Exception's default
 * message in place.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    public class NoActiveWorkbookException : Exception
    {
        public NoActiveWorkbookException()
        { }

        public NoActiveWorkbookException(string message)
            : base(message)
        { }
    }
}
