/*
 * Pairs two MultiThreadedCalculationConfig values, named Auto and Manual, each read-write.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("22B618FD-4E1C-42D8-9590-765E9B01B241")]
    [ComVisible(true)]
    public interface IExcelMultiThreadedCalculationConfig
    {
        MultiThreadedCalculationConfig Auto { get; set; }

        MultiThreadedCalculationConfig Manual { get; set; }
    }
}
