/*
 * Function type whose only own behavior is reporting the Refreshable feature and cloning itself.
 * Construction is handed to the base class from a name and parameter set, a reader, a signature,
 * or with no arguments.
 */
using System;
using LanbeLio.OfficeFormulas.Readers;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormulas.Parameters;
namespace LanbeLio.OfficeFormulas.Functions
{
    [Serializable, DataContract]
    public class ScalarFunction : LanbeLioFunction
    {
        public ScalarFunction(FunctionName functionName, ParameterSet parameters)
            : base(functionName, parameters)
        {
        }

        public ScalarFunction(IFunctionReader reader)
            : base(reader)
        {
        }

        public ScalarFunction(IFunctionSignature signature)
            : base(signature)
        {
        }

        public ScalarFunction()
        {
        }

        public override BaseFunction Clone()
        {
            // Clone builds a new ScalarFunction from the same name and a Parameters.Clone()
            // result, so the copy keeps the Refreshable feature.
            return new ScalarFunction(FunctionName, Parameters.Clone());
        }

        protected override FunctionFeatures Features
        {
            get { return FunctionFeatures.Refreshable; }
        }
    }
}
