/*
 * A document property's name and value; Value is object, so it can hold non-string data.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9E594385-DFB5-409C-9B11-9B743401E7C8")]
    [ComVisible(true)]
    public interface IExcelDocumentProperty
    {
        string Name { get; set; }

        object Value { get; set; }
    }
}
