/*
 * Wraps a cell comment and exposes only its text, read-only.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DCC83B6D-89F9-435D-8262-AF27D47EEBED")]
    [ComVisible(true)]
    public interface IExcelComment
    {
        string Text { get; }
    }
}
