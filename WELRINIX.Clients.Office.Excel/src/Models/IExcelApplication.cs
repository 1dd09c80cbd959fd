/*
 * Wraps the Excel Application object for COM callers: it exposes the caller, selection, active
 * workbook and sheet as wrapped types, and the switches Calculation, Iteration, Interactive,
 * EnableEvents, DisplayAlerts and ScreenUpdating as read-write properties. Union and Intersect
 * combine wrapped ranges, and Evaluate passes an object through.
 */
using WELRINIX.Clients.Office.Common.Models;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("C23F718C-DB0E-4202-AE02-6A09010B9D9D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IExcelApplication : IOfficeWrapper
    {
        IExcelRange Caller { get; }
        IExcelRange Selection { get; }
        IExcelWorkbook ActiveWorkbook { get; }
        IExcelWorksheet ActiveSheet { get; }
        int Calculation { get; set; }
        bool Iteration { get; set; }
        bool Interactive { get; set; }

        bool EnableEvents { get; set; }

        IExcelRange Union(IExcelRange range1, IExcelRange range2);

        IExcelRange Intersect(IExcelRange range1, IExcelRange range2);

        object Evaluate(object name);

        bool DisplayAlerts { get; set; }

        bool ScreenUpdating { get; set; }

        IExcelWorkbooks Workbooks { get; }

        void DisableCutCopyMode();

        IExcelMultiThreadedCalculation MultiThreadedCalculation { get; }
    }
}
