/*
 * Dual COM view of an array, read through Length and Item; Dispose is redeclared because COM
 * clients do not see inherited interface members.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Interop
{
    [ComVisible(true)]
    [Guid("10B64966-78FE-485B-8CD9-DE7E80A9306E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWrappedArray : IDisposable
    {
        int Length { get; }
        object Item(int index);
        void Dispose();
    }
}
