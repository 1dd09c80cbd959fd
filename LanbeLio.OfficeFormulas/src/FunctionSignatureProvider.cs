/*
 * Serializable container of function signatures keyed by an int, with no logic of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas
{
    [Serializable]
    [DataContract]
    public class FunctionSignatureProvider
    {
        [DataMember(Order = 1)]
        public Dictionary<int, FunctionSignature> Items { get; set; }
    }
}
