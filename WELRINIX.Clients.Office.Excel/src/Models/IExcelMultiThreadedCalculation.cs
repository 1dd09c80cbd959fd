/*
 * Wraps Excel's multithreaded calculation settings: whether it is on, the thread count and the
 * thread mode, all read-write.
 */
using WELRINIX.Clients.Office.Common.Models;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("EDD0EC1C-F5C7-4FBB-8678-3EF5079C1F3C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IExcelMultiThreadedCalculation : IOfficeWrapper
    {
        bool Enabled { get; set; }

        int ThreadCount { get; set; }

        int ThreadMode { get; set; }
    }
}
