/*
 * Builds a NativeExcelFunction from the reader, returning null when no function name can be read.
 */
using FENDALIO.QuickKeys.FormulaParsing;

namespace FENDALIO.Formulas
{
    public class FunctionFactory
    {
        public static BaseFunction CreateFunctionFromReader(IFunctionReader reader)
        {
            if (!reader.ReadFunctionName())
            {
                return null;
            }

            return new NativeExcelFunction(reader);
        }
    }
}
