/*
 * Lets a function converter give an integer cost estimate and, as a separate call, produce its
 * converted result as an untyped COM value.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A4B95D34-EE60-4EE4-9027-B06F65FB29C4")]
    public interface IFunctionConversionRenderer
    {
        int EstimateCost();
        object ConvertFunction();
    }


}
