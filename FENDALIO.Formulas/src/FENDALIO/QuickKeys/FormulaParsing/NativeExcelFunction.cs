/*
 * The concrete function type built by FunctionFactory; parsing is inherited, and cloning copies
 * fields shallowly.
 */
using FENDALIO.Formulas;

namespace FENDALIO.QuickKeys.FormulaParsing
{
    public class NativeExcelFunction : BaseFunction
    {
        public NativeExcelFunction(IFunctionReader reader)
            :base(reader)
        {
        }

        public override BaseFunction Clone()
        {
            return (BaseFunction)MemberwiseClone();
        }
    }
}
