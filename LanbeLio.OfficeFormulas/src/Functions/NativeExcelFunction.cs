/*
 * Wraps a call whose name is not a FunctionName member; it parses through the base reader
 * constructor, and each copy gets its own parameter set.
 */
using LanbeLio.OfficeFormulas.Readers;
using LanbeLio.OfficeFormulas.Results;

namespace LanbeLio.OfficeFormulas.Functions
{
    public partial class NativeExcelFunction : BaseFunction
    {
        public NativeExcelFunction(IFunctionReader reader)
            : base(reader)
        {
        }

        public override BaseFunction Clone()
        {
            var copy = (NativeExcelFunction)MemberwiseClone();
            copy._parameters = _parameters.Clone();
            return copy;
        }
    }
}
