/*
 * Wraps an Excel AutoFilter and exposes only the range it covers.
 */
using WELRINIX.Clients.Office.Common.Models;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("EEAC75D0-9E43-4926-B0D6-74617029569B")]
    public interface IExcelAutoFilter : IOfficeWrapper
    {
        IExcelRange Range { get; }
    }
}
