/*
 * Reads a document property by name and adds new string-valued properties, each returned as an
 * IExcelDocumentProperty wrapper.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("C1EE7F62-F867-428B-8370-8A0BDEC6E274")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IExcelDocumentProperties
    {
        IExcelDocumentProperty GetProperty(string propertyName);

        IExcelDocumentProperty AddStringProperty(string propertyName, string value);
    }
}
