/*
 * COM-visible holder for one thread count with no logic; ExcelMultiThreadedCalculationConfig keeps
 * one for Auto and one for Manual.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [ComVisible(true)]
    [Guid("A7C77188-78FB-4CC3-B87A-8F775B0FC79D")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MultiThreadedCalculationConfig : IMultiThreadedCalculationConfig
    {
        public int ThreadCount { get; set; }
    }
}
