using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// A pair of base functions and results. The results are the function values.
    /// </summary>
    [DataContract, Serializable]
    public class FunctionResultPair : BaseArrayResultItem
    {
        public FunctionResultPair()
        {
        }

        [DataMember(Order = 1)]
        public BaseFunction Function { get; set; }

        /// <summary>
        /// Pairs a function with its computed result as one item in an array result.
        /// </summary>
        [DataMember(Order = 2)]
        public BaseResult Result { get; set; }
    }
}
