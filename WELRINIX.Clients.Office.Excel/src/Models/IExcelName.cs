/*
 * Wraps an Excel defined name: its text, its RefersTo formula, the range it points to through two
 * accessors, and deletion.
 */
using WELRINIX.Clients.Office.Common.Models;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("1BBF5529-3D53-4F27-A766-BE391CC894DA")]
    public interface IExcelName : IOfficeWrapper
    {
        IExcelRange RefersToRange { get; }

        IExcelRange RefersToRange_NoError { get; }

        string Name { get; }

        string RefersTo { get; set; }

        void Delete();
    }
}
