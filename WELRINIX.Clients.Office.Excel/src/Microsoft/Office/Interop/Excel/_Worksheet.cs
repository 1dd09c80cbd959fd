/*
 * Declares a type-equivalent subset of Excel's _Worksheet COM interface: TypeIdentifier with the
 * Guid lets the runtime treat it as the same type as the full interop interface, so only the
 * members this add-in calls are listed. Each DispId picks the Excel member invoked, and
 * InternalCall marks bodies that the runtime's COM bridge supplies.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier]
    [Guid("000208D8-0000-0000-C000-000000000046")]
    [ComImport]
    public interface _Worksheet
    {
        /// <summary>
        /// LCIDConversion(0) makes the marshaler pass the current locale id as the first unmanaged
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [LCIDConversion(0)]
        [DispId(117)]
        void Delete();

        [DispId(486)]
        int Index
        {
            [LCIDConversion(0)]
            [DispId(486)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Strings cross to and from COM as BSTRs; setting the value renames the sheet.
        /// </summary>
        [DispId(110)]
        string Name
        {
            [DispId(110)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(110)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// LCIDConversion(1) places the locale id after Replace, which callers may omit.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(235)]
        [LCIDConversion(1)]
        void Select([In] [MarshalAs(UnmanagedType.Struct)] [Optional] object Replace);

        /// <summary>
        /// XlSheetVisibility lets a sheet be visible, hidden or very hidden.
        /// </summary>
        [DispId(558)]
        XlSheetVisibility Visible
        {
            [LCIDConversion(0)]
            [DispId(558)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [DispId(558)]
            [LCIDConversion(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Returns a raw IDispatch typed as object, so callers bind late or cast it.
        /// </summary>
        [LCIDConversion(1)]
        [DispId(557)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Buttons([In] [MarshalAs(UnmanagedType.Struct)] [Optional] object Index);

        [DispId(238)]
        Range Cells
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(238)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Name and result both travel as VARIANTs, so the result may be a scalar or an array.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [LCIDConversion(1)]
        object Evaluate([In] [MarshalAs(UnmanagedType.Struct)] object Name);

        /// <summary>
        /// IndexerName("Range") names this indexer Range to COM and other languages, matching
        /// Worksheet.Range(Cell1, Cell2); Cell2 is optional.
        /// </summary>
        [DispId(197)]
        [IndexerName("Range")]
        Range this[[In] [MarshalAs(UnmanagedType.Struct)] object Cell1, [In] [MarshalAs(UnmanagedType.Struct)] [Optional] object Cell2] { [DispId(197)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(258)]
        Range Rows
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(258)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(412)]
        Range UsedRange
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(412)]
            [LCIDConversion(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
