/*
 * The wire form of a FunctionResponse on the condensed compression path. It has the same members,
 * and its known types let the object-typed Result carry condensed grids, raw grids, compressed
 * tables and object arrays.
 */
using WELRINIX.Services.Common.Client.DataContract.Exceptions;
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract {
   [DataContract]
    [KnownType(typeof(CondensedFunctionResponsePayload))]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(DataFormatStructure[][]))]
    [KnownType(typeof(CompressedTableResults))]
   [KnownType(typeof(WELRINIXCustomException))]
    //whoever is getting this result should also expect a query information type             
   [KnownType(typeof(QueryInformation))]
   [KnownType(typeof(QueryInformation[]))]
    public class CondensedFunctionResponse {
      [DataMember]
      public long Id;
      [DataMember]
      public int DispId;
      [DataMember]
      public object[] Parameters;

      [DataMember]
      public object Result;
      [DataMember]
      public object Error;
      [DataMember]
      public Exception ResponseException;

      /// <summary>
      /// EmitDefaultValue false leaves this member out of the output when QueryInformation is null.
      /// </summary>
      [DataMember(Name = "queryInformation", EmitDefaultValue = false)]
      public QueryInformation[] QueryInformation;
   }
}
