/*
 * Pairs a function with its result as one array result item, serialized with Function first and
 * Result second. The constructor takes a LanbeLioFunction, but the property accepts any
 * BaseFunction. ToString prints both parts and names a null Result explicitly. It calls
 * Function.ToString directly, so Function has to be set first.
 */
namespace LanbeLio.OfficeFormulas.Results
{
    using System.Runtime.Serialization;
    using System.Text;
    using System;

    using LanbeLio.OfficeFormulas.Functions;

    [DataContract]
    [Serializable]
    public class FunctionResultPair : BaseArrayResultItem
    {
        public FunctionResultPair()
        {
        
        }
        public FunctionResultPair(LanbeLioFunction f, BaseResult r)
        {
            this.Function = f;
            this.Result = r;
        }
        [DataMember(Order=1)]
        public BaseFunction Function { get; set; }

        [DataMember(Order=2)]
        public BaseResult Result { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Function: ");
            sb.Append(Function.ToString());
            sb.Append(", ");
            sb.Append(Result != null ? Result.ToString() : "Result is null.");
            return sb.ToString();
        }
    }
}
