/*
 * A grid of cells in columnar form: ResultTypes, ResultIndices, FormatIndices and HAlignment hold
 * one entry per cell, row by row, and point into the typed pools below, while Strings[0] is kept
 * null to mean no format.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract {
   [DataContract]
   public class CondensedFunctionResponsePayload {
      [DataMember]
      public int ColumnCount;
      [DataMember]
      public int RowCount;
      [DataMember]
      public byte[] ResultTypes;
      [DataMember]
      public uint[] ResultIndices;
      [DataMember]
      public uint[] FormatIndices;
      [DataMember]
      public byte[] HAlignment;

      [DataMember]
      public string[] Strings;
      [DataMember]
      public int[] Ints;
      [DataMember]
      public short[] Shorts;
      [DataMember]
      public double[] Doubles;
      [DataMember]
      public decimal[] Decimals;
      [DataMember]
      public Guid[] Guids;
      [DataMember]
      public DateTime[] Dates;
   }
}
