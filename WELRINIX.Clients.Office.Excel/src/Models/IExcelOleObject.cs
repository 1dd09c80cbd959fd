/*
 * Wraps an embedded OLE object: its ProgId, the underlying automation object as IDispatch, and
 * Activate and Delete, which report their outcome as bool.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("00513718-E761-421E-B214-1ECA853F6B10")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelOleObject
    {
        object Object { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        string ProgId { get; }

        bool Activate();

        bool Delete();
    }
}
