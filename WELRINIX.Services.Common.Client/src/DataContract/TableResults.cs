using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    /// <summary>
    /// Column-oriented table. Each cell's value sits in one typed array, found through Offsets.
    /// </summary>
    [DataContract]
    public class TableResults
    {
        /// <summary>
        /// Offsets presumably has ColumnCount * RowCount entries. The code does not check this.
        /// </summary>
        [DataMember] public int ColumnCount;

        [DataMember] public int RowCount;

        [DataMember] public bool FormatColumns;

        [DataMember] public string[] NumberFormats;

        [DataMember] public byte[] HAlignments;

        /// <summary>
        /// Data types by column. Does not include separate types for Null values, but the
        /// nulls indicator in the Shorts array will still indicate Null values.
        /// </summary>
        [DataMember] public byte[] Types;

        /// <summary>
        /// Index into the typed array representing the respective member for a column and row.
        /// </summary>
        [DataMember] public uint[] Offsets;

        [DataMember] public string[] Strings;

        [DataMember] public int[] Ints;

        [DataMember] public short[] Shorts;

        [DataMember] public double[] Doubles;

        [DataMember] public decimal[] Decimals;

        [DataMember] public DateTime[] Dates;

        [DataMember] public byte[] Bytes;

        [DataMember] public long[] Longs;

        [DataMember] public float[] Floats;
    }
}
