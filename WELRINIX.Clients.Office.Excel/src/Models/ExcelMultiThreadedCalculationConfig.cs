/*
 * COM-visible pair of MultiThreadedCalculationConfig values, Auto and Manual, exposed through its
 * interface and holding no logic of its own.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [ComVisible(true)]
    [Guid("0C3EB89C-BDAB-4448-B48D-760FC74C8259")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ExcelMultiThreadedCalculationConfig : IExcelMultiThreadedCalculationConfig
    {
        public MultiThreadedCalculationConfig Auto { get; set; }
        public MultiThreadedCalculationConfig Manual { get; set; }
    }
}
