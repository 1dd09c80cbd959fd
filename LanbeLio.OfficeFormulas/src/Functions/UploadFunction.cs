/*
 * Function type marked with the Uploadable feature and built through the base class from a name
 * and parameters, a reader, or a signature. Unlike ScalarFunction it has no parameterless
 * constructor and no data contract attributes.
 */
using LanbeLio.OfficeFormulas.Parameters;
using LanbeLio.OfficeFormulas.Readers;

namespace LanbeLio.OfficeFormulas.Functions
{
    public class UploadFunction : LanbeLioFunction
    {
        public UploadFunction(FunctionName functionName, ParameterSet parameters)
            : base(functionName, parameters)
        {
        }

        public UploadFunction(IFunctionReader reader)
            : base(reader)
        {
        }

        public UploadFunction(IFunctionSignature signature)
            : base(signature)
        {
        }

        public override BaseFunction Clone()
        {
            // The clone is again an UploadFunction, so the Uploadable feature carries over to it.
            return new UploadFunction(FunctionName, Parameters.Clone());
        }

        protected override FunctionFeatures Features
        {
            get { return FunctionFeatures.Uploadable; }
        }
    }
}
