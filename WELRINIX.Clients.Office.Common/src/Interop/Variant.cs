using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Interop
{
    /// <summary>
    /// This type is the union of the available types stored in a 
    /// COM style variant structure.  The values are arranged in
    /// this type such the variant vt member is the first 2 bytes,
    /// with the union of various types starting at the 8th byte
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Variant
    {
        /// <summary>
        /// The decimal overlays the whole 16-byte variant, so copying it moves vt, the reserved
        /// words and the value together.
        /// </summary>
        [FieldOffset(0)]
        public decimal decimalField;

        /// <summary>
        /// Shares offset 0 with decimalField; vt sits in the first two bytes and decides which
        /// union member is valid.
        /// </summary>
        [FieldOffset(0)]
        public TypeUnion typeUnion;


        /// <summary>
        /// Two pointers wide, the largest union member, which sets the union size on 64-bit.
        /// </summary>
        internal struct Record
        {
            private IntPtr record;
            private IntPtr recordInfo;
        }

        /// <summary>
        /// The union of the known needed types.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal struct UnionTypes
        {
            /// <summary>
            /// VARIANT_BOOL is 16 bits; a 32-bit read also picks up the two bytes after it.
            /// </summary>
            [FieldOffset(0)]
            internal Int32 boolVal;
            [FieldOffset(0)]
            internal IntPtr bstrVal;
            [FieldOffset(0)]
            internal IntPtr byrefVal;
            [FieldOffset(0)]
            internal Int64 cyVal;
            [FieldOffset(0)]
            internal double dateVal;
            [FieldOffset(0)]
            internal IntPtr dispatchVal;
            [FieldOffset(0)]
            internal Int32 errorVal;
            [FieldOffset(0)]
            internal sbyte i1Val;
            [FieldOffset(0)]
            internal Int16 i2Val;
            [FieldOffset(0)]
            internal Int32 i4Val;
            [FieldOffset(0)]
            internal Int64 i8Val;
            [FieldOffset(0)]
            internal IntPtr intVal;
            [FieldOffset(0)]
            internal float r4Val;
            [FieldOffset(0)]
            internal double r8Val;
            [FieldOffset(0)]
            internal Record recordVal;
            [FieldOffset(0)]
            internal byte ui1Val;
            [FieldOffset(0)]
            internal UInt16 ui2Val;
            [FieldOffset(0)]
            internal UInt32 ui4Val;
            [FieldOffset(0)]
            internal UInt64 ui8Val;
            [FieldOffset(0)]
            internal UIntPtr uintVal;
            [FieldOffset(0)]
            internal IntPtr unknownVal;
            /// <summary>
            /// Pointer to a SAFEARRAY when vt carries the array flag.
            /// </summary>
            [FieldOffset(0)]
            internal IntPtr parray;
        }
        /// <summary>
        /// The typing structure for the variant.  The union 
        /// follows the type and reserved members.
        /// </summary>
        internal struct TypeUnion
        {
            /// <summary>
            /// Sequential layout: three reserved words after vt put the union at byte 8, matching
            /// the native VARIANT.
            /// </summary>
            internal UInt16 vt;
            internal UInt16 wReserved1;
            internal UInt16 wReserved2;
            internal UInt16 wReserved3;
            internal UnionTypes unionTypes;
        }


    }
}
