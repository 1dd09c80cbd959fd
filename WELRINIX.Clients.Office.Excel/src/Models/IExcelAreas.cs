/*
 * Wraps the areas of a range that may hold several blocks, giving their count and each block as a
 * range by index.
 */
using WELRINIX.Clients.Office.Common.Models;
using Microsoft.Office.Interop.Excel;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("793FCC21-CB34-4E9C-892E-4660BEE3030D")]
    public interface IExcelAreas : IOfficeWrapper
    {
        int Count { get; }

        IExcelRange this[int index] { get; }
    }
}
